/*
 * Shows a speech bubble that either types out a phrase's alternate text one character at a time or
 * pops in a row of emoji sprites named between colons. SetPhrase loads a list of DialogueData from
 * DialogueManager. Each ShowNextPhrase call then does one of four things: it skips the running
 * reveal, expands the bubble and starts the first phrase, shows the next phrase, or shrinks and
 * destroys the bubble after the last one. DisplayCharacters rebuilds the content through Init and
 * runs a coroutine that reveals it and then advances the phrase index. Update keeps the bubble
 * placed at its DialoguePrompt owner, flips it left or right, and sizes it from a hidden text
 * mesh.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// _promptOwner must be assigned before the first Update, because Update reads it on every frame
/// until the bubble is complete.
/// </summary>
public class EmojiMapper : IMapDialogue {

    #region Unity Inspector Fields

    [SerializeField] private tk2dSlicedSprite _talkBubble;
    [SerializeField] private Transform _emojiRoot;
    [SerializeField] private float _scaleTime;
    [SerializeField] private float _typingSpeed;
    [SerializeField] private GameObject _inputPromptContainer;

    #endregion

    #region Private Variables

    /// <summary>
    /// Phrases for the current dialogue key, read at _emojiPhraseIndex, which counts the phrases
    /// fully revealed so far.
    /// </summary>
    private List<DialogueData> _emojiPhrases = new List<DialogueData>();
    private int _emojiPhraseIndex;
    /// <summary>
    /// Set during a reveal to stop the waits between characters or emojis, so the rest appear in
    /// one frame. It is cleared once a reveal's start delay has passed.
    /// </summary>
    private bool _forceSkipPhrase;
    /// <summary>
    /// Becomes true half a second after a reveal ends, and Update shows the input prompt only while
    /// it is set.
    /// </summary>
    private bool _showPressButton;
    private bool _isMidStatement;

    /// <summary>
    /// Kept so that starting a new reveal stops the running one.
    /// </summary>
    private Coroutine _currentDisplayRoutine;

    /// <summary>
    /// Sprites for the current emoji phrase, destroyed and rebuilt by Init for every phrase.
    /// </summary>
    private List<tk2dSprite> _emojiList = new List<tk2dSprite>();

    private const float HORIZ_SPACE = 80.0f;
    private const float VERT_SPACE = 48.0f;
    private const float SIDE_BUFFER = 16.0f;
    /// <summary>
    /// Owner world x above which a text bubble flips to the left side.
    /// </summary>
    private const float LEFT_FLIP = -853.3333f;

    #endregion

    #region Public Variables

    [SerializeField] private TextMesh _textMesh;
    /// <summary>
    /// Holds the full phrase while _textMesh is still typing, so its renderer bounds give the final
    /// width up front.
    /// </summary>
    [SerializeField] private TextMesh _hiddenText;

    private string _currentDialogueText;
    /// <summary>
    /// False when the phrase has no alternate text and is drawn as emojis, and Update never flips
    /// such a bubble left.
    /// </summary>
    private bool _useText = true;

    private MeshRenderer _hiddenTextTextMeshRenderer;
    private GameObject _inputPromptObj;

    /// <summary>
    /// Recomputed each Update, and when true the bubble, text and owner are mirrored horizontally.
    /// </summary>
    public bool _left;

    [System.NonSerialized] public DialoguePrompt _promptOwner;

    public override float LocalXOffset { get; set; }

    private bool _completed;
    public override bool IsComplete { get { return _completed; } }

    private bool _forceHideButtonPressPrompt;

    public bool ForceHideButtonPressPrompt
    {
        get { return _forceHideButtonPressPrompt; }
        set { _forceHideButtonPressPrompt = value; }
    }

    /// <summary>
    /// True while a phrase is being revealed or once at least one has finished.
    /// </summary>
    public bool HasBegun { get { return _emojiPhraseIndex > 0 || _isMidStatement; } }

    #endregion

    #region MonoBehaviour Functions

    private void Awake () {
        // Starts at zero scale so Expand can grow it into view.
        transform.localScale = Vector3.zero;

        _inputPromptObj = Instantiate( PrefabManager.instance._animatingInputButton );
        ( _inputPromptObj.transform ).parent = _inputPromptContainer.transform;
        _inputPromptObj.transform.localPosition = Vector3.zero;
        _inputPromptObj.transform.localScale = Vector3.one * 0.5f;
        // Puts the half-size input button at z -1 inside its container.
        _inputPromptObj.transform.SetLocalPosZ( -1.0f );

        _hiddenTextTextMeshRenderer = _hiddenText.GetComponent<MeshRenderer>();
    }

    private void Update () {
        if ( IsComplete ) return;

        // For example, an owner at x 0 is right of -853.3333, so a text bubble opens on the left
        // unless the owner forces the right side.
        _left = _promptOwner.transform.position.x > LEFT_FLIP && _useText;

        if ( _promptOwner._forceRightSideBubble ) {
            _left = false;
        }

        if ( !_forceHideButtonPressPrompt && _showPressButton ) {
            _inputPromptContainer.transform.SetLocalPosX( _talkBubble.dimensions.x - SIDE_BUFFER );
            _inputPromptContainer.gameObject.SetActive( true );
        } else {
            _inputPromptContainer.gameObject.SetActive( false );
        }

        _inputPromptContainer.transform.SetLocalScaleX( _left ? -1.0f : 1.0f );

        // The bubble is 80 units wider than the full hidden text. Its height is 60 per line plus
        // 60, with a floor of 146, so one line gives 146 and two lines give 180.
        if( _useText && !string.IsNullOrEmpty( _hiddenText.text ) ) {
            float hiddenTextWidth = _hiddenTextTextMeshRenderer.bounds.size.x;
            float dimX = hiddenTextWidth + HORIZ_SPACE;

            int numLines = 1;
            string txt = _hiddenText.text;
            for ( int i = 0; i < txt.Length; ++i ) {
                if ( txt[i] == '\n' ) ++numLines;
            }

            float desiredHeight = 60.0f + numLines * 60.0f;
            float dimY = 146.0f;
            if ( dimY < desiredHeight ) {
                dimY = desiredHeight;
            }

            _talkBubble.dimensions = new Vector2( dimX, dimY );

            // Text sits 30 units in from the bubble's edge, at dimX - 30 when mirrored.
            _textMesh.transform.SetLocalPosX( _left ? dimX - 30.0f : 30.0f );
            _textMesh.transform.SetLocalPosY( 60.0f + numLines * 50.0f );
        }

        // The x offset changes sign on the left side, so the bubble stays on the outer side of the
        // speech origin.
        Vector3 targetPosition = _promptOwner._speechOrigin.position + new Vector3( _left ? -LocalXOffset : LocalXOffset, _promptOwner._positionOffset.y, 0 );
        transform.SetPosXY( targetPosition );

        // The text mesh's base scale of 10 flips sign together with the owner's transform.
        _textMesh.transform.SetLocalScaleX( _left ? -10.0f : 10.0f );
        _promptOwner.transform.SetLocalScaleX( _left ? -1.0f : 1.0f );
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Needs _emojiPhraseIndex to be inside _emojiPhrases and chooses text or emoji mode for that
    /// phrase.
    /// </summary>
    private void Init () {
        for ( int i = 0; i < _emojiList.Count; ++i ) {
            tk2dSprite emoji = _emojiList[i];
            if ( emoji != null ) {
                DestroyImmediate( emoji.gameObject );
            }
        }
        _emojiList.Clear();

        bool drawEmoji = false;

        _textMesh.text = string.Empty;
        // Emojis are drawn only when the phrase has no alternate text.
        drawEmoji = string.IsNullOrEmpty( _emojiPhrases[ _emojiPhraseIndex ]._altText );

        _useText = !drawEmoji;
        if ( _useText ) {
            string altText = _emojiPhrases[_emojiPhraseIndex]._altText;

            if ( !string.IsNullOrEmpty( altText ) ) {
                drawEmoji = false;
                _currentDialogueText = altText;
                _hiddenText.text = _currentDialogueText;
            }
        }

        if ( drawEmoji == true ) {
            //  if no text, gen the emoji shite
            string currentString = _emojiPhrases[_emojiPhraseIndex]._phrase;
            List<string> emojiStrs = EmojiStringsForPhrase( currentString );

            Vector3 spawnPos = new Vector2( 64.0f, 36.0f );   //   local space pos

            int numEmojis = emojiStrs.Count;
            for ( int i = 0; i < emojiStrs.Count; ++i ) {
                string thisEmojiStr = emojiStrs[i];
                // Empty names, as from "::", are skipped and left out of the bubble width.
                if ( string.IsNullOrEmpty( thisEmojiStr ) ) {
                    numEmojis--;
                    continue;
                }

                // Names unknown to DialogueManager are logged and get no sprite.
                if ( DialogueManager.Instance.IsEmojiRegistered( thisEmojiStr ) == false ) {
                    Debug.LogWarning( "WARNING: emoji.json is missing or has incorrect data for emoji name: " + thisEmojiStr, this.gameObject );
                    continue;
                }

                GameObject obj = Instantiate( PrefabManager.instance._emojiSprite );
                tk2dSprite sprite = obj.GetComponent<tk2dSprite>();

                string spriteName = DialogueManager.Instance.GetEmojiUTF8Code( thisEmojiStr );

                sprite.SetSprite( PrefabManager.instance._emojiCollection, spriteName );

                obj.transform.SetParent( _emojiRoot );
                obj.transform.localPosition = spawnPos;
                spawnPos += Vector3.right * HORIZ_SPACE;
                // Stays hidden until the reveal coroutine activates it and scales it in.
                obj.SetActive( false );

                _emojiList.Add( sprite );
            }

            // Width is 48 plus 80 per counted emoji, so three emojis give 288, while sprites start
            // at x 64 and step 80.
            float dimX = ( VERT_SPACE + ( numEmojis * HORIZ_SPACE ) );
            float dimY = 140.0f;
            _talkBubble.dimensions = new Vector2( dimX, dimY );

            _emojiRoot.localPosition = new Vector3( 0, VERT_SPACE, 0 );
        }
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// A true immediate tweens with zero duration. The target x scale is -1 when _left, and the
    /// Update call places and sizes the bubble in the same frame.
    /// </summary>
    public void Expand ( bool immediate ) {
        float scaleTime = immediate ? 0.0f : _scaleTime;

        Vector3 tgtScale = new Vector3( _left ? -1.0f : 1.0f, 1.0f, 1.0f );
        transform.DOScale( tgtScale, scaleTime ).SetEase( Ease.OutBack );

        Update();
    }

    /// <summary>
    /// Marks the bubble complete at once, which stops Update, and the object is destroyed when the
    /// shrink tween ends.
    /// </summary>
    public void Shrink ( bool immediate ) {
        float scaleTime = immediate ? 0.0f : _scaleTime;

        transform.DOScale( Vector3.zero, scaleTime ).SetEase( Ease.InBack ).OnComplete( () => {
            Destroy( gameObject );
        } );

        _completed = true;
    }

    public void ForceSkipPhrase () {
        _forceSkipPhrase = true;
    }

    /// <summary>
    /// An unknown key is logged and leaves the loaded phrases and index unchanged.
    /// </summary>
    public override void SetPhrase ( string dialogueKey ) {
        if ( DialogueManager.Instance.IsDialogueKeyRegistered( dialogueKey ) ) {
            _emojiPhrases = DialogueManager.Instance.GetDialogueData( dialogueKey );
            _emojiPhraseIndex = 0;
            _forceSkipPhrase = false;
            _completed = false;
        } else {
            Debug.LogWarning( "WARNING: dialogue.json is missing or has incorrect data for key: " + dialogueKey, this.gameObject );
        }
    }

    /// <summary>
    /// Opens the bubble without animation and starts the first phrase with no delay, though typing
    /// still waits _typingSpeed per step.
    /// </summary>
    public void ForceShowFirstPhrase () {
        Expand( true );
        DisplayCharacters( 0.0f );
    }

    /// <summary>
    /// Order matters: a running reveal is skipped first. Index 0 expands and delays the reveal by
    /// _scaleTime, and once the index reaches the phrase count the bubble shrinks.
    /// </summary>
    public override void ShowNextPhrase () {
        if ( _isMidStatement ) {
            ForceSkipPhrase();
        } else if ( _emojiPhraseIndex == 0 ) {
            Expand( false );
            DisplayCharacters( _scaleTime );
        } else if ( _emojiPhraseIndex >= _emojiPhrases.Count ) {
            Shrink( false );
        } else {
            DisplayCharacters( 0.0f );
        }
    }

    /// <summary>
    /// Fills string.Format placeholders in the phrase and alternate text of every loaded phrase. A
    /// later SetPhrase replaces the list, so this must be called after it.
    /// </summary>
    public override void SetParams ( params string[] parms ) {
        for ( int i = 0; i < _emojiPhrases.Count; ++i ) {
            DialogueData d = _emojiPhrases[i];
            d._phrase = string.Format( _emojiPhrases[i]._phrase, parms );
            d._altText = string.Format( _emojiPhrases[i]._altText, parms );
            _emojiPhrases[i] = d;
        }
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Init builds content for the current index before the old coroutine is stopped and the new
    /// one started.
    /// </summary>
    void DisplayCharacters ( float delay ) {
        Init();

        if ( _currentDisplayRoutine != null ) StopCoroutine( _currentDisplayRoutine );
        _currentDisplayRoutine = StartCoroutine( DisplayCharactersRoutine( delay ) );
    }

    IEnumerator DisplayCharactersRoutine ( float delay ) {
        _showPressButton = false;
        _isMidStatement = true;
        if ( delay > 0.0f ) {
            yield return new WaitForSeconds( delay );
        }

        // Reset after the delay, so a skip requested during the expand delay has no effect.
        _forceSkipPhrase = false;

        if ( _useText ) {
            for ( int i = 0; i < _currentDialogueText.Length; ++i ) {
                // After a skip, the remaining characters appear without waiting, each still
                // playing the sound.
                if ( !_forceSkipPhrase ) {
                    yield return new WaitForSeconds( _typingSpeed );
                }

                SFXManager.Instance.PlayEmoji();
                _textMesh.text = _currentDialogueText.Substring( 0, i + 1 );
            }
        } else {
            SFXManager.Instance.PlayEmojiBubble();
            for ( int i = 0; i < _emojiList.Count; ++i ) {
                if ( !_forceSkipPhrase ) {
                    yield return new WaitForSeconds( _typingSpeed );
                }

                var emoji = _emojiList[i];
                emoji.gameObject.SetActive( true );
                emoji.transform.localScale = Vector3.zero;
                emoji.transform.DOScale( Vector3.one, _scaleTime ).SetEase( Ease.OutBack );
            }
        }

        _isMidStatement = false;
        // The index advances only after the full reveal, so a ShowNextPhrase call during a reveal
        // skips instead of advancing.
        ++_emojiPhraseIndex;

        yield return new WaitForSeconds( 0.50f ); // 500 milliseconds between dialogues
        _showPressButton = true;
    }

    /// <summary>
    /// Collects text between pairs of colons and drops text outside them and any unclosed name. For
    /// example, ":a: x :b:" gives a and b, while "::" gives one empty string.
    /// </summary>
    public static List<string> EmojiStringsForPhrase ( string phrase ) {
        List<string> strings = new List<string>();

        string currentString = string.Empty;
        bool isString = false;

        for ( int i = 0; i < phrase.Length; ++i ) {
            if ( phrase[i] == ':' ) {
                if ( isString ) {
                    isString = false;
                    strings.Add( currentString );
                    currentString = string.Empty;
                } else {
                    isString = true;
                }
            } else {
                if ( isString ) currentString = currentString + phrase[i];
            }
        }

        return strings;
    }

    #endregion
}
