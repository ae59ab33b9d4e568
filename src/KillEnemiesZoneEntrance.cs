using UnityEngine;

/// <summary>
/// The way into the training zone, where its guard stands and a board shows the dummies. The ball
/// passing through starts the zone's timer for the helper arrows.
/// </summary>
public class KillEnemiesZoneEntrance : MonoBehaviour
{
    public GameObject _guard;

    [SerializeField]
    private tk2dSprite[] _enemySprites;

    public void UpdateEnemySpritesToMatch(string[] enemyEmojiNames)
    {
        KillEnemiesChecklist.ShowEnemySprites(_enemySprites, enemyEmojiNames);
    }

    /// <summary>
    /// Crosses out the dummies that are down; the others stay as they are.
    /// </summary>
    public void UpdateEnemyKilledSpritesToMatch(string[] enemyEmojiNames)
    {
        for (int i = 0; i < _enemySprites.Length && i < enemyEmojiNames.Length; i++)
        {
            if (enemyEmojiNames[i].EndsWith("_x"))
            {
                _enemySprites[i].SetSprite(enemyEmojiNames[i]);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Ball>() != null)
        {
            FindObjectOfType<KillEnemiesZoneExit>().StartArrowTimer();
        }
    }
}
