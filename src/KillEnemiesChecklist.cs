using UnityEngine;

/// <summary>
/// The on-screen list of the training zone's dummies, each crossed out once it is down.
/// </summary>
public class KillEnemiesChecklist : MonoBehaviour
{
    private static KillEnemiesChecklist _instance;
    public static KillEnemiesChecklist Instance { get { return _instance; } }

    [SerializeField]
    private GameObject _checklistRoot;
    [SerializeField]
    private tk2dSprite[] _enemySprites;

    private void Awake()
    {
        _instance = this;
    }

    public void UpdateEnemySprites(string[] enemyEmojiNames)
    {
        ShowEnemySprites(_enemySprites, enemyEmojiNames);
    }

    public void HideChecklist()
    {
        _checklistRoot.SetActive(false);
    }

    /// <summary>
    /// Shows each slot's sprite by the dummy's emoji name, and hides the slots with no dummy.
    /// </summary>
    public static void ShowEnemySprites(tk2dSprite[] sprites, string[] enemyEmojiNames)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            bool hasEnemy = i < enemyEmojiNames.Length && !string.IsNullOrEmpty(enemyEmojiNames[i]);
            sprites[i].gameObject.SetActive(hasEnemy);
            if (hasEnemy)
            {
                sprites[i].SetSprite(enemyEmojiNames[i]);
            }
        }
    }
}
