/*
 * Shows a speech bubble that plays a loaded list of phrases one at a time, either typing text
 * character by character or popping in a row of emoji sprites. ShowNextPhrase drives everything:
 * the first call fixes the bubble's orientation, scales it in and starts the first phrase after
 * the scale time, calls while a phrase is playing make it finish at once, later calls play the
 * next phrase, and a call after the last phrase shrinks and destroys the bubble. Init sizes the
 * bubble for the current phrase before each display coroutine starts. Update mirrors the bubble
 * and text every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogueMapper : IMapDialogue
{
    [SerializeField] private Image _bubbleSprite;
    [SerializeField] private Text _dialogueText;
    [SerializeField] private float _scaleTime;
    [SerializeField] private float _typingSpeed;
    [SerializeField] private GameObject _inputPromptContainer;
    [SerializeField] private RectTransform _inputPromptParent;
    [SerializeField] private RectTransform _emojiRoot;

    private Coroutine _currentDisplayRoutine;

	/// <summary>
	/// LEFT_FLIP is the world-space x threshold InitOrientation compares against; BASE_EMOJI_WIDTH
	/// is the emoji bubble width before 64 is added per emoji.
	/// </summary>
	private const float LEFT_FLIP = -853.3333f, TEXT_WIDTH = 380f, BASE_EMOJI_WIDTH = 56f;

    /// <summary>
    /// Index of the next phrase to show; it is incremented only when a phrase finishes, so it
    /// equals _phrases.Count once the last one has played.
    /// </summary>
    private int _phraseIndex;
    /// <summary>
    /// True from the start of the display coroutine, including its initial delay, until the last
    /// character or emoji is shown.
    /// </summary>
    private bool _isMidStatement;
    /// <summary>
    /// _alive is set when the Expand tween completes and cleared by Shrink, and gates the per-frame
    /// flip in Update; _showPressButton is raised half a second after a phrase finishes.
    /// </summary>
    private bool _alive, _forceSkipPhrase, _showPressButton;
    private GameObject _inputPromptObj;
    /// <summary>
    /// Holds the phrase being typed, with explicit line breaks added by Init at each wrap point.
    /// </summary>
    private string _currentDialogueText = string.Empty;
    private List<Image> _emojiList = new List<Image>();
    private bool _useText = true;
    private bool _completed = false;
    private bool _forceHideButtonPressPrompt = false;
    private bool _left;

    [System.NonSerialized]
    public DialoguePrompt _promptOwner;

    private List<DialogueData> _phrases = new List<DialogueData>();

    public override bool IsComplete
    {
        get { return _completed; }
    }

    public bool ForceHideButtonPressPrompt
    {
        get { return _forceHideButtonPressPrompt; }
        set { _forceHideButtonPressPrompt = value; }
    }

    public bool HasBegun
    {
        // True once any phrase has finished or one is currently playing or waiting on its delay.
        get { return _phraseIndex > 0 || _isMidStatement; }
    }

    private bool ShowLeft
    {
        get { return _left; }
    }
    public override float LocalXOffset { get; set; }

    /// <summary>
    /// Starts at zero scale so Expand can grow it in, and builds the animated input prompt under
    /// its parent at half size.
    /// </summary>
    void Awake()
    {
        transform.localScale = Vector3.zero;
        _inputPromptObj = Instantiate(PrefabManager.instance._animatingInputButtonCanvas);
        _inputPromptObj.transform.SetParent(_inputPromptParent.transform);
        _inputPromptObj.transform.localPosition = Vector3.zero;
        _inputPromptObj.transform.localScale = Vector3.one * 0.5f;
        _inputPromptParent.localPosition = new Vector3(0f, 32f, 0f);

        PlatformAgnosticAnimatingButtonCanvas parentCanvas = _inputPromptObj.GetComponent<PlatformAgnosticAnimatingButtonCanvas>();
        parentCanvas._animate = true;
    }

    private void InitOrientation()
    {
        // Evaluated only from ShowNextPhrase on the first phrase, so the orientation stays fixed
        // for the rest of the dialogue.
        _left = transform.position.x > LEFT_FLIP;
    }

    void Init()
    {
        // Destroy any preexisting imges
        for (int i = 0; i < _emojiList.Count; i++)
        {
            Image img = _emojiList[i];
            if (img != null)
            {
                DestroyImmediate(img.gameObject);
            }
        }
        _emojiList.Clear();

        // A phrase with no _altText is shown as emoji built from _phrase; otherwise _altText is
        // typed as text.
        bool textIsEmoji = string.IsNullOrEmpty(_phrases[_phraseIndex]._altText);
        _dialogueText.text = string.Empty;
        _useText = !textIsEmoji;
        _inputPromptContainer.gameObject.SetActive(false);

        if (_useText)
        {
            string dialogueText = _phrases[_phraseIndex]._altText;
            if (!string.IsNullOrEmpty(dialogueText))
            {
                textIsEmoji = false;
                _currentDialogueText = dialogueText;
            }

            // The full text is set with vertical overflow and rebuilt immediately so the cached
            // generator reports every wrapped line, not just those that fit the current rect.
            var tgen = _dialogueText.cachedTextGenerator;
            _dialogueText.verticalOverflow = VerticalWrapMode.Overflow;
            _dialogueText.text = _currentDialogueText;
            _dialogueText.Rebuild(CanvasUpdate.PreRender);

            UILineInfo[] lines = tgen.GetLinesArray();
            UICharInfo[] characters = tgen.GetCharactersArray();

            float maxWidth = 0f;
            for (int i = 0; i < lines.Length; i++)
            {
                int lineStart = lines[i].startCharIdx;
                // A line ends where the next begins; the last line ends at the end of the string.
                int lineEnd = i == lines.Length - 1 ? _currentDialogueText.Length : lines[i + 1].startCharIdx;
                maxWidth = Mathf.Max(maxWidth, GetWidthOfCharacters(characters, lineStart, lineEnd));
            }

            int lineCount = lines.Length;
            if (lineCount > 1)
            {
                for (int i = 1; i < lineCount; i++)
                {
                    UILineInfo line = lines[i];
                    // Each earlier insertion shifts later indices by one, hence the i - 1 offset:
                    // with lines starting at 0, 20 and 41, breaks go in at 20 and then 42. The
                    // partly typed text then breaks at the same places as the full text.
                    _currentDialogueText = _currentDialogueText.Insert(line.startCharIdx + (i - 1), "\n");
                }
            }
            // Adds 40 of padding: a widest line of 300 across 3 lines gives a 340 by 240 bubble
            // and a 320 by 180 text rect.
            maxWidth += 40f;
            // Truncation is restored and the text cleared so the coroutine types into an empty
            // field.
            _dialogueText.verticalOverflow = VerticalWrapMode.Truncate;
            _dialogueText.text = string.Empty;

            _bubbleSprite.rectTransform.sizeDelta = new Vector2(maxWidth, (lineCount + 1) * 60f);
            _dialogueText.rectTransform.sizeDelta = new Vector2(maxWidth - 20, lineCount * 60f);
        }

        if (textIsEmoji)
        {
            string dialogueText = _phrases[_phraseIndex]._phrase;
            List<string> emojiStrings = EmojiMapper.EmojiStringsForPhrase(dialogueText);
            int emojiCount = emojiStrings.Count;

            for (int i = 0; i < emojiStrings.Count; i++)
            {
                string emoji = emojiStrings[i];
                if (string.IsNullOrEmpty(emoji))
                {
                    // Empty entries are removed from the width count, while names without a
                    // registered sprite are skipped but stay counted.
                    emojiCount--;
                    continue;
                }

                if (!DialogueManager.Instance.IsEmojiSpriteRegistered(emoji))
                {
                    Debug.LogWarning("WARNING: emoji.json is missing or has incorrect data for emoji name: " + emoji, gameObject);
                    continue;
                }

                GameObject currentEmojiCanvasObj = Instantiate(PrefabManager.instance._emojiSpriteCanvas);
                Image emojiImage = currentEmojiCanvasObj.GetComponent<Image>();
                emojiImage.sprite = DialogueManager.Instance.GetEmojiSprite(emoji);
                currentEmojiCanvasObj.transform.SetParent(_emojiRoot);
                // Kept inactive until the coroutine reveals it.
                currentEmojiCanvasObj.SetActive(false);
                _emojiList.Add(emojiImage);
            }

            // Width grows by 64 per non-empty emoji string, so three give 56 + 192 = 248.
            _bubbleSprite.rectTransform.sizeDelta = new Vector2(BASE_EMOJI_WIDTH + (64f * emojiCount), 180f);

        }

        // Puts the input prompt at the bubble's right edge, using the width just computed.
        _inputPromptContainer.transform.SetLocalPosX(_bubbleSprite.rectTransform.sizeDelta.x);
    }

    /// <summary>
    /// Sums charWidth over the half-open range [startIndex, endIndex).
    /// </summary>
    private float GetWidthOfCharacters(UICharInfo[] characters, int startIndex, int endIndex)
    {
        float width = 0f;
        for (int i = startIndex; i < endIndex; i++)
        {
            width += characters[i].charWidth;
        }
        return width;
    }

    void Update()
    {
        if (!_forceHideButtonPressPrompt && _showPressButton)
        {
            _inputPromptContainer.gameObject.SetActive(true);
        }
        else
        {
            _inputPromptContainer.gameObject.SetActive(false);
        }

        if (_alive)
        {
            // Applied only while alive so it does not override the Expand and Shrink scale tweens.
            transform.SetLocalScaleX(ShowLeft ? -1f : 1f);
        }

        transform.SetLocalPosX(ShowLeft ? -LocalXOffset : LocalXOffset);

        // When the bubble is mirrored, the text gets a right pivot and its own -1 x scale, which
        // undoes the parent's flip so it still reads left to right.
        Vector2 offset = new Vector2(15f, 40f);
        if (ShowLeft)
        {
            offset.x -= 10;
        }
        _dialogueText.rectTransform.anchoredPosition = offset;
        _dialogueText.rectTransform.pivot = new Vector2(ShowLeft ? 1f : 0f, 0f);
        _dialogueText.transform.SetLocalScaleX(ShowLeft ? -1f : 1f);


    }

    private void DisplayCharacters(float delay)
    {
        // Init lays out _phrases[_phraseIndex] first; any running routine is stopped so two
        // routines never write into the same Text.
        Init();
        if (_currentDisplayRoutine != null)
        {
            StopCoroutine(_currentDisplayRoutine);
        }
        _currentDisplayRoutine = StartCoroutine(DisplayCharactersRoutine(delay));
    }

    IEnumerator DisplayCharactersRoutine(float delay)
    {
        _showPressButton = false;
        _isMidStatement = true;

        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        // Cleared only after the delay, so a skip requested during the initial wait is discarded.
        _forceSkipPhrase = false;

        if (_useText)
        {
            for (int i = 0; i < _currentDialogueText.Length; )
            {
                // Once skipping, the waits are dropped and the remaining characters appear within
                // the same frame, each still playing the sound.
                if (!_forceSkipPhrase)
                {
                    yield return new WaitForSeconds(_typingSpeed);
                }
                SFXManager.Instance.PlayEmoji();
                _dialogueText.text = _currentDialogueText.Substring(0, i + 1);
                i++;
            }
        }
        else
        {
            for (int i = 0; i < _emojiList.Count; )
            {
                if (!_forceSkipPhrase)
                {
                    yield return new WaitForSeconds(_typingSpeed);
                }
                SFXManager.Instance.PlayEmoji();

                Image spriteEmoji = _emojiList[i];
                spriteEmoji.gameObject.SetActive(true);
                spriteEmoji.transform.localScale = Vector3.zero;
                spriteEmoji.transform.DOScale(Vector3.one, _scaleTime).SetEase(Ease.OutBack);

                i++;
            }
        }
        _isMidStatement = false;
        // The index advances before the half-second pause, so the next ShowNextPhrase during that
        // pause already targets the next phrase.
        _phraseIndex++;
        yield return new WaitForSeconds(.5f);

        _showPressButton = true;
    }


    public override void SetPhrase(string dialogueKey)
    {
        if (DialogueManager.Instance.IsDialogueKeyRegistered(dialogueKey))
        {
            // Resets progress for the new list; an unregistered key only logs and leaves the
            // previous list in place.
            _phrases = DialogueManager.Instance.GetDialogueData(dialogueKey);
            _phraseIndex = 0;
            _forceSkipPhrase = false;
            _completed = false;
        }
        else
        {
            Debug.LogWarning("WARNING: dialogue.json is missing or has incorrect data for key: " + dialogueKey, gameObject);
        }
    }

    public override void SetParams(params string[] parms)
    {
        for (int i = 0; i < _phrases.Count; i++)
        {
            DialogueData newData = _phrases[i];
            // Both strings go through string.Format with the given arguments, rewriting the loaded
            // list in place, so this must follow SetPhrase and a second call formats already
            // formatted text.
            newData._phrase = string.Format(_phrases[i]._phrase, parms);
            newData._altText = string.Format(_phrases[i]._altText, parms);
            _phrases[i] = newData;
        }
    }

    public override void ShowNextPhrase()
    {
        if (_isMidStatement)
        {
            ForceSkipPhrase();
        }
        else if (_phraseIndex == 0)
        {
            InitOrientation();

            Expand(false);

            DisplayCharacters(_scaleTime);
        }
        else if (_phraseIndex >= _phrases.Count)
        {
            Shrink(false);
        }
        else
        {
            DisplayCharacters(0f);
        }
    }

    public void ForceSkipPhrase()
    {
        _forceSkipPhrase = true;
    }

    /// <summary>
    /// Skips InitOrientation, so it uses whatever _left already holds, and shows the current phrase
    /// with no scale-in or delay.
    /// </summary>
    public void ForceShowFirstPhrase()
    {
        Expand(true);
        DisplayCharacters(0f);
    }

    public void Expand(bool immediate)
    {
        float scaleTime = immediate ? 0f : _scaleTime;
        // Target x scale is -1 when mirrored so the tween ends already flipped; _alive turns on
        // only when it completes.
        Vector3 scale = new Vector3(ShowLeft ? -1f : 1f, 1f, 1f);
        transform.DOScale(scale, scaleTime).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _alive = true;
        });
    }

    public void Shrink(bool immediate)
    {
        _alive = false;
        float scaleTime = immediate ? 0f : _scaleTime;
        transform.DOScale(Vector3.zero, scaleTime).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
        // Marked complete immediately, before the shrink tween finishes and the object is
        // destroyed.
        _completed = true;
    }
}
