using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Holds the game's dialogue (each key to its phrases) and emoji (each name to its sprite code and
/// sprite), read from dialogue.json and emoji.json under Resources.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    private static DialogueManager _instance;
    public static DialogueManager Instance { get { return _instance; } }

    private readonly Dictionary<string, List<DialogueData>> _dialogue = new Dictionary<string, List<DialogueData>>();
    private readonly Dictionary<string, string> _emojiCodes = new Dictionary<string, string>();
    private readonly Dictionary<string, Sprite> _emojiSprites = new Dictionary<string, Sprite>();

    private void Awake()
    {
        _instance = this;
        LoadDialogue(Resources.Load<TextAsset>("dialogue"));
        LoadEmoji(Resources.Load<TextAsset>("emoji"));
    }

    private void LoadDialogue(TextAsset file)
    {
        var keys = Json.Deserialize(file.text) as Dictionary<string, object>;
        foreach (var pair in keys)
        {
            List<DialogueData> phrases = new List<DialogueData>();
            foreach (object entry in (List<object>)pair.Value)
            {
                var phrase = (Dictionary<string, object>)entry;
                phrases.Add(new DialogueData { _phrase = (string)phrase["_phrase"], _altText = (string)phrase["_altText"] });
            }
            _dialogue[pair.Key] = phrases;
        }
    }

    /// <summary>
    /// The sprite art is not shipped: each sprite is a blank placeholder under its name.
    /// </summary>
    private void LoadEmoji(TextAsset file)
    {
        var names = Json.Deserialize(file.text) as Dictionary<string, object>;
        foreach (var pair in names)
        {
            var emoji = (Dictionary<string, object>)pair.Value;
            object code;
            if (emoji.TryGetValue("code", out code))
            {
                _emojiCodes[pair.Key] = (string)code;
            }
            object sprite;
            if (emoji.TryGetValue("sprite", out sprite))
            {
                _emojiSprites[pair.Key] = new Sprite { name = (string)sprite };
            }
        }
    }

    public bool IsDialogueKeyRegistered(string key)
    {
        return _dialogue.ContainsKey(key);
    }

    /// <summary>
    /// A copy of the key's phrases, so filling their places leaves the stored phrases as they are.
    /// </summary>
    public List<DialogueData> GetDialogueData(string key)
    {
        return new List<DialogueData>(_dialogue[key]);
    }

    public bool IsEmojiRegistered(string emoji)
    {
        return _emojiCodes.ContainsKey(emoji);
    }

    public string GetEmojiUTF8Code(string emoji)
    {
        return _emojiCodes[emoji];
    }

    public bool IsEmojiSpriteRegistered(string emoji)
    {
        return _emojiSprites.ContainsKey(emoji);
    }

    public Sprite GetEmojiSprite(string emoji)
    {
        return _emojiSprites[emoji];
    }

    /// <summary>
    /// Places a conversation for the key at the position, under the parent, spoken by the speaker
    /// with its bubble raised by the offset; the ball starts it from within the radius.
    /// </summary>
    public static InteractiveDialoguePrompt GenerateInteractiveDialogue(string key, Vector3 position, float radius, Transform parent, Transform speaker, Vector3 offset)
    {
        GameObject promptObj = new GameObject("InteractiveDialogue_" + key);
        promptObj.transform.SetParent(parent);
        promptObj.transform.position = position;
        InteractiveDialoguePrompt prompt = promptObj.AddComponent<InteractiveDialoguePrompt>();
        prompt.Init(key, radius);
        prompt._speechOrigin = speaker;
        prompt._positionOffset = offset;
        return prompt;
    }
}
