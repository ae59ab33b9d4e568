/*
 * Builds the credits text at Start from strings and lists that CreditsManager supplies. Each
 * developer and audio-assistant entry gets a name Text and a role Text under separate roots, and
 * each thanks section becomes one centered Text block under its own scene-assigned root.
 * Afterwards the same root content rect is scrolled in one of two ways: ScrollCredits tweens it
 * with DOTween and sets DoneScrolling when the tween finishes, and MoveCredits, GetCreditsOffset
 * and SetRootPosition move, read or place it by hand. SetSpacingIfInTitleScreen switches the
 * developer column spacing and the team block height between a title-screen layout and an end-game
 * layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CreditsScroller : MonoBehaviour 
{
    /// <summary>
    /// Shared font given to every Text that CreateTextObject builds.
    /// </summary>
    [SerializeField] private Font _font;

		[SerializeField]
	private RectTransform _rootContentRect;

		[SerializeField]
	private RectTransform _teamContentRoot;

		[SerializeField]
	private RectTransform _developerNameRoot;

		[SerializeField]
	private RectTransform _developerRoleRoot;

		[SerializeField]
	private RectTransform _specialThanksGroup;
		
		[SerializeField]
	private RectTransform _specialThanksRoot;

		[SerializeField]
	private RectTransform _verySpecialThanksRoot;

		[Header("Audio Assistants")]
		[SerializeField]		
	private RectTransform _audioAssistantsNameRoot;

		[SerializeField]
	private RectTransform _audioAssistantsRoleRoot;

		[Header("Translation Assistance")]
		[SerializeField]
	private RectTransform _translationRoot;

		[Header("In Person Test")]
		[SerializeField]
	private RectTransform _inPersonRoot;

		[Header("Alpha Community")]
		[SerializeField]
	private RectTransform _alphaRoot;

		[Header("Personal Thanks")]
		[SerializeField]
	private RectTransform _personalRoot;
		 
		[Header("Attributions")]
		[SerializeField]
	private RectTransform _attributionsRoot;

		[SerializeField]
	private Text _emojiOneAttribution;


    /// <summary>
    /// Set only by the completion callback in ScrollCredits and never cleared here, so once a
    /// scroll has finished it stays true for this component's lifetime.
    /// </summary>
    private bool _doneScrolling;

		[Header("Spacing")]
		[SerializeField]
	private float _titleSpacing;

		[SerializeField]
	private float _endgameSpacing;

	public bool DoneScrolling
	{
		get { return _doneScrolling; }
	}

    private void Start()
    {
		List<DeveloperCredit> credits = CreditsManager.Instance.GetDeveloperCredits();

		// Each developer name cell and role cell is a 500 by 75 box.
		Vector2 textSpaceLength = new Vector2(500, 75);

		int defaultFontSize = 42;

        for (int i = 0; i < credits.Count; i++)
        {
			DeveloperCredit credit = credits[i];
			// The name is right-aligned and the role left-aligned, and each goes under its own
			// root, so one credit is split across two columns.
			Text nameText = CreateTextObject(credit.name, textSpaceLength, defaultFontSize, TextAnchor.MiddleRight);
			Text roleText = CreateTextObject(credit.role, textSpaceLength, defaultFontSize, TextAnchor.MiddleLeft);

			// set parent
			nameText.rectTransform.SetParent(_developerNameRoot);
			// SetParent keeps the world transform by default, which can leave a stray local Z and
			// scale, so both are reset to keep the text flat and unscaled under its root.
			nameText.rectTransform.SetLocalPosZ(0);
			nameText.rectTransform.localScale = Vector3.one;
			// Row i is placed at local Y = i * 1500, for example the third entry (i = 2) at 3000,
			// matching the role cell's Y below.
			nameText.rectTransform.SetLocalPosY(i * 1500);

			roleText.rectTransform.SetParent(_developerRoleRoot);
			roleText.rectTransform.SetLocalPosZ(0);
			roleText.rectTransform.localScale = Vector3.one;
			roleText.rectTransform.SetLocalPosY(i * 1500);
        }

        float thanksHeight = 100;
        string valveThanks = CreditsManager.Instance.GetValveThanks();
        // The first thanks block is 600 wide by 100 high.
        GenerateThanksList(valveThanks, new Vector2(600, thanksHeight), 40, _specialThanksRoot);

		// very special thanks
		GenerateThanksList(CreditsManager.Instance.GetSpecialThanksSegments(), new Vector2(600, 900), 40, _verySpecialThanksRoot);

        // not actually a developer, not a dev assistant (lol) but an assistant to the specific skill of
        // audio development
        List<DeveloperCredit> audioAssistants = CreditsManager.Instance.GetAudioAssistants();

        // Audio-assistant cells are wider than developer cells (700 against 500) but use the same
        // row height and spacing.
        Vector2 audioAssistantTextSpaceLength = new Vector2(700, 75);

        for (int i = 0; i < audioAssistants.Count; i++)
        {
            DeveloperCredit audioAssistant = audioAssistants[i];
            Text nameText = CreateTextObject(audioAssistant.name, audioAssistantTextSpaceLength, defaultFontSize, TextAnchor.MiddleRight);
            Text roleText = CreateTextObject(audioAssistant.role, audioAssistantTextSpaceLength, defaultFontSize, TextAnchor.MiddleLeft);

            // set parent
            nameText.rectTransform.SetParent(_audioAssistantsNameRoot);
            nameText.rectTransform.SetLocalPosZ(0);
            nameText.rectTransform.localScale = Vector3.one;
            nameText.rectTransform.SetLocalPosY(i * 1500);

            roleText.rectTransform.SetParent(_audioAssistantsRoleRoot);
            roleText.rectTransform.SetLocalPosZ(0);
            roleText.rectTransform.localScale = Vector3.one;
            roleText.rectTransform.SetLocalPosY(i * 1500);
        }

		//translation thanks
		GenerateThanksList(CreditsManager.Instance.GetTranslationThanks(), new Vector2(600, 400), 40, _translationRoot);

		//In Person Thanks
		GenerateThanksList(CreditsManager.Instance.GetInPersonThanks(), new Vector2(600, 1500), 40, _inPersonRoot);

		//Alpha Thanks
		GenerateThanksList(CreditsManager.Instance.GetAlphaThanks(), new Vector2(600, 1200), 40, _alphaRoot);

		//Personal Thanks
		GenerateThanksList(CreditsManager.Instance.GetPersonalThanks(), new Vector2(900, 4000), 40, _personalRoot);


		// The attribution goes into a Text already in the scene rather than into a generated
		// object.
		_emojiOneAttribution.text = CreditsManager.Instance.GetEmojiOneAttribution();
    }

    /// <summary>
    /// Puts the whole thanks string into one centered Text, so regionSize has to fit the entire
    /// section; callers pass heights from 100 up to 4000 for the personal thanks.
    /// </summary>
    private void GenerateThanksList(string thanks, Vector2 regionSize, int fontSize, RectTransform root)
    {
        Text specialThanks = CreateTextObject(thanks, regionSize, fontSize, TextAnchor.MiddleCenter);

        // parent
        specialThanks.rectTransform.SetParent(root);
        specialThanks.rectTransform.SetLocalPosZ(0);
        specialThanks.rectTransform.localScale = Vector3.one;
    }

    private Text CreateTextObject(string str, Vector2 size, int fontSize, TextAnchor alignment)
    {
        // The object starts at the scene root and has no parent, so callers must parent it and
        // reset its Z and scale.
        GameObject gameObject = new GameObject("Text", typeof(RectTransform), typeof(Text));
        
        Text txt = gameObject.GetComponent<Text>();
        txt.text = str;
        txt.alignment = alignment;
        txt.font = _font;
        txt.fontSize = fontSize;
        // A new RectTransform has centered anchors, so sizeDelta here equals the box's width and
        // height.
        txt.rectTransform.sizeDelta = size; 
        return txt;
    }

    public void ScrollCredits()
    {
        // Covering 14000 units in 90 seconds is about 155.6 units per second with linear easing.
        float scrollTargetY = 14000;

        // Moves localPosition Y, not anchoredPosition, to 14000. Each call starts a separate tween
        // on the same rect.
        _rootContentRect.DOLocalMoveY(scrollTargetY, 90).SetEase(Ease.Linear)
            .OnComplete(() => 
            {
                _doneScrolling = true;
            });
    }

    public void SetRootPosition(Vector2 anchoredPos, Vector2 sizeDelta)
    {
        // Sets both position and size in one step, so both values have to be given together.
        _rootContentRect.anchoredPosition = anchoredPos;
        _rootContentRect.sizeDelta = sizeDelta;
    }

    public void MoveCredits(float amt, float minClamp, float maxClamp)
    {
        // Only Y changes, and it is clamped; for example, y = 200, amt = 50, min = 0, max = 220
        // gives 220, not 250.
        _rootContentRect.anchoredPosition = new Vector2(_rootContentRect.anchoredPosition.x, Mathf.Clamp(_rootContentRect.anchoredPosition.y + amt, minClamp, maxClamp));
    }

    public float GetCreditsOffset()
    {
        // Reads anchoredPosition, the same value MoveCredits clamps, so it can be fed back into
        // MoveCredits limits.
        return _rootContentRect.anchoredPosition.y;
    }

	public void SetSpacingIfInTitleScreen(bool isInTitle)
	{
		// The title screen uses _titleSpacing and a 1000-high team block; the end-game screen uses
		// _endgameSpacing and a 2000-high block.
		if (isInTitle)
		{
			_developerNameRoot.GetComponent<VerticalLayoutGroup>().spacing = _titleSpacing;
			_developerRoleRoot.GetComponent<VerticalLayoutGroup>().spacing = _titleSpacing;
			_teamContentRoot.sizeDelta = new Vector2(_teamContentRoot.sizeDelta.x, 1000);
		}
		else
		{
			_developerNameRoot.GetComponent<VerticalLayoutGroup>().spacing = _endgameSpacing;
			_developerRoleRoot.GetComponent<VerticalLayoutGroup>().spacing = _endgameSpacing;
			_teamContentRoot.sizeDelta = new Vector2(_teamContentRoot.sizeDelta.x, 2000);
		}

		// trigger child enable. because vertical layout groups and // content size filters are the devil
		gameObject.SetActive(false);
		// Turning the object off and on runs OnDisable and OnEnable on it and its children, which
		// marks the layout components for a rebuild using the new spacing.
		gameObject.SetActive(true);
	}
}
