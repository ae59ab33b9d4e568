/*
 * Waits until _timeoutDuration seconds of unscaled time have passed while this component updates.
 * It then clears the save data, silences music, ambience and two intro sounds, reloads the
 * VerticalWorld scene and starts game initialization again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IdleResetDemo : MonoBehaviour
{
    [SerializeField] private float _timeoutDuration;
    private float timer;
    private bool _triggeredReset;

    void Update()
    {
        timer += Time.unscaledDeltaTime;
        if (timer >= _timeoutDuration)
        {
            StartCoroutine(ResetRoutine());
            // Disabling the component stops Update, so the reset coroutine is started only once.
            this.enabled = false;
        }
    }

    private IEnumerator ResetRoutine()
    {
        // Reset save data
        PersistentGameManager.Instance.ResetSaveData();

        // Reset Music, maintain time
        MusicManager.Instance.ChangeBiome(Biome.None, true, false, false);
        MusicManager.Instance.FadeOutRoom(false);
        MusicManager.Instance.FadeCurrentLayer();

        // Reset Ambience
        AmbienceMixerManager.Instance.ChangeBiome(Biome.None);

        // Reset Intro SFX
        SFXManager.Instance._introCorruptionVector.StopSFX(0f);
        SFXManager.Instance._seedFreakoutVector.StopSFX(0f);

        // Reload the scene
        SceneManager.LoadScene("VerticalWorld");
        // Scene loading completes on a later frame, so this wait comes before the game is
        // initialized.
        yield return null;

        // Initialize your game as usual
        PersistentGameManager.Instance.StartCoroutine(VerticalWorldState.instance.InitializeGame());
    }
}
