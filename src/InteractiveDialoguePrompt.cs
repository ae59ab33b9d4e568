using System;
using InControl;
using UnityEngine;

/// <summary>
/// A conversation in the world. The ball within its radius and a press of the action button, or a
/// call to StartDialogue, opens a bubble for its key; each further press shows the next phrase
/// until the bubble closes.
/// </summary>
public class InteractiveDialoguePrompt : DialoguePrompt
{
    [SerializeField]
    private string _dialogueKey;
    [SerializeField]
    private float _radius;

    /// <summary>
    /// Picks the text bubble over the emoji bubble.
    /// </summary>
    public bool _useText;

    public event Action OnConversationStart = delegate { };
    public event Action OnConversationComplete = delegate { };

    private string[] _params;
    private IMapDialogue _bubble;

    public bool InConversation { get { return _bubble != null; } }

    public void Init(string dialogueKey, float radius)
    {
        _dialogueKey = dialogueKey;
        _radius = radius;
    }

    /// <summary>
    /// Fills the phrases' places for the next conversation.
    /// </summary>
    public void SetParams(params string[] parms)
    {
        _params = parms;
    }

    private void Update()
    {
        bool pressed = InputManager.ActiveDevice.Action1.WasPressed;
        if (_bubble == null)
        {
            if (pressed && BallInRange())
            {
                StartDialogue();
            }
            return;
        }

        if (pressed)
        {
            _bubble.ShowNextPhrase();
        }
        if (_bubble.IsComplete)
        {
            _bubble = null;
            OnConversationComplete();
        }
    }

    private bool BallInRange()
    {
        return Ball.instance != null && Ball.instance.gameObject.activeInHierarchy
            && Vector2.Distance(Ball.instance.transform.position, transform.position) <= _radius;
    }

    public void StartDialogue()
    {
        GameObject bubbleObj = Instantiate(_useText ? PrefabManager.instance._textDialogueBubble : PrefabManager.instance._emojiDialogueBubble);
        bubbleObj.transform.SetParent(transform);
        bubbleObj.transform.position = _speechOrigin.position + _positionOffset;

        DialogueMapper textBubble = bubbleObj.GetComponent<DialogueMapper>();
        if (textBubble != null)
        {
            textBubble._promptOwner = this;
        }
        EmojiMapper emojiBubble = bubbleObj.GetComponent<EmojiMapper>();
        if (emojiBubble != null)
        {
            emojiBubble._promptOwner = this;
        }

        _bubble = bubbleObj.GetComponent<IMapDialogue>();
        _bubble.LocalXOffset = _positionOffset.x;
        _bubble.SetPhrase(_dialogueKey);
        if (_params != null)
        {
            _bubble.SetParams(_params);
        }
        OnConversationStart();
        _bubble.ShowNextPhrase();
    }
}
