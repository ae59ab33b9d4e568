/*
 * Drives the basecamp NPC, which starts asleep unless the basecamp is already cleared in the
 * current run. Init, given a seeded random source, builds a random basecamp line that is shown
 * only once cleared; otherwise it builds a startled conversation whose start wakes the NPC and
 * whose completion runs the gift sequence. That sequence refills hearts, hands over a heart
 * fragment, strips orbitals, minerals and investments, and finally records the basecamp as cleared
 * and saves.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Sherpa : MonoBehaviour
{
	[Header("Objects")]
	[SerializeField] tk2dSprite _bodySprite;
	[SerializeField] ParticleSystem _sleepingParticles;
	[SerializeField] VerticalZPositionModifier _tentZPositionModifier;

	[Header("Conversation")]
	[SerializeField] Transform _promptTransform;
	[SerializeField] string _startledConversationKey;
	[SerializeField] string _sorryConversationKey;

	[Header("Mineral Suit Gift Positions")]
	[SerializeField] Transform _heartSuitSpawnTransform;
	[SerializeField] Transform _heartSuitPauseTransform;
	[SerializeField] tk2dSprite _sherpaBackpack;

	InteractiveDialoguePrompt _randomBasecampDialogue;
	InteractiveDialoguePrompt _startledConversation;
	
	bool _sleeping;

	public bool Sleeping { get { return _sleeping; } }
    /// <summary>
    /// Chooses asleep or awake from the current run's cleared flag; both prompts are parented to
    /// this object's parent and anchored to this object with the same offset.
    /// </summary>
    public void Init(TSRandom rng)
    {
		bool clearedBasecamp = VerticalWorldState.instance._currentRunStats.CurrentRunData.HasClearedBasecamp;

		string randomConversationKey = RandomDialogue.GetRandomBasecampSherpaDialogueKey(rng);
		Vector3 promptOffset = new Vector3(40f, 30f, 0f);
		_randomBasecampDialogue = DialogueManager.GenerateInteractiveDialogue(randomConversationKey, _promptTransform.position, 20f, this.transform.parent, this.transform, promptOffset);
		_randomBasecampDialogue.gameObject.SetActive(clearedBasecamp);

		if(!clearedBasecamp)
		{
			_startledConversation = DialogueManager.GenerateInteractiveDialogue(_startledConversationKey, _promptTransform.position, 20f, this.transform.parent, this.transform, promptOffset);
			_startledConversation.OnConversationStart += WakeUp;
			_startledConversation.OnConversationComplete += FinishDialogue;
			_sherpaBackpack.SetSprite(PrefabManager.instance._worldObjectsCollectionCamp, "environment_camp_backpackWithMineralSuit");
			_bodySprite.SetSprite(PrefabManager.instance._worldObjectsCollection, "npc_sherpa_sleeping");
			_sleeping = true;
		}
		else
		{
			_sherpaBackpack.SetSprite(PrefabManager.instance._worldObjectsCollectionCamp, "environment_camp_backpack");
			_bodySprite.SetSprite(PrefabManager.instance._worldObjectsCollection, "npc_sherpa");
			_sleeping = false;
			
			_sleepingParticles.Stop();
		}
    }

	/// <summary>
	/// Restarts the sleep particles whenever they stop while asleep.
	/// </summary>
	private void Update()
	{
		if(_sleeping && !_sleepingParticles.isPlaying)
		{
			_sleepingParticles.Play();
		}
	}

	/// <summary>
	/// Raises the loadout semaphore, which stays raised until the end of FinishDialogueRoutine
	/// lowers it.
	/// </summary>
	void WakeUp()
	{
		_sleeping = false;
		LoadoutUI.Instance.IncrementDisableSemaphore();
		_bodySprite.SetSprite(PrefabManager.instance._worldObjectsCollection, "npc_sherpa");

		_sleepingParticles.Stop();
	}

	void FinishDialogue()
	{
		StartCoroutine(FinishDialogueRoutine());
	}

	IEnumerator FinishDialogueRoutine()
	{
		_startledConversation.gameObject.SetActive(false);

		PlayerState.instance.DeactivateBallAndBar();

		SFXManager.Instance.PlayHeartPickup();
		HeartManager.instance.ResetNumHearts(3);
		GameObject heartFX = Instantiate(PrefabManager.instance._heartPickupFX);
		heartFX.transform.position = Ball.instance.transform.position;
		Destroy(heartFX, 1.5f);
		
		yield return new WaitForSeconds(1.5f);

		// The heart fragment pickup spawns at the backpack with its collider off for 0.5 seconds,
		// then is enabled and tweened onto the ball.
		GameObject heartUpgradeObj = Instantiate(PrefabManager.instance._upgradePickup);
		UpgradePickup heartUpgradePickup = heartUpgradeObj.GetComponent<UpgradePickup>();
		ActiveUpgrade au = new ActiveUpgrade(UpgradeType.HeartFragment, -1);
		heartUpgradePickup.AssociatedUpgrade = au;
		heartUpgradePickup._playShortFanfare = true;
		heartUpgradePickup.transform.parent = this.transform;
		heartUpgradePickup.transform.position = _heartSuitSpawnTransform.position;
		heartUpgradePickup.GetComponent<Collider2D>().enabled = false;
		tk2dSprite backpackSprite = _heartSuitSpawnTransform.GetComponent<tk2dSprite>();
		backpackSprite.SetSprite("environment_camp_backpack");

		yield return new WaitForSeconds(0.5f);

		heartUpgradePickup.GetComponent<Collider2D>().enabled = true;
		heartUpgradePickup.transform.DOMove(Ball.instance.transform.position,0.5f);

		// Spawns MineralScore - 1 spent minerals, so with a score of 5 four fly out and the score
		// is then reset to 1. Each travels 540 to 720 units at an angle between -90 and +90
		// degrees, the right-hand half, easing out and fading over one second.
		OrbitalContainer.Instance.LoseAllOrbitals();
		Vector3 lostMineralStartPoint = FullWidthBarController.instance._mineralTallyContainerHUD.transform.position;
		for(int i = 0; i < MineralScoreManager.Instance.MineralScore - 1; i ++)
		{
			GameObject lostMineralObj = Instantiate(PrefabManager.instance._spentMineral);
			lostMineralObj.transform.position = lostMineralStartPoint;
			float magnitude = Random.Range(540f,720f);
			float angle = Random.Range(-Mathf.PI * 0.5f, Mathf.PI * 0.5f);
			float xPart = Mathf.Cos(angle) * magnitude;
			float yPart = Mathf.Sin(angle) * magnitude;
			Vector3 lostMineralEndPoint = new Vector3(lostMineralObj.transform.position.x + xPart, lostMineralObj.transform.position.y + yPart, 0f);
			lostMineralObj.transform.DOMove(lostMineralEndPoint,1f).SetEase(Ease.OutCubic);
			lostMineralObj.GetComponentInChildren<tk2dSprite>().DOFade(0,1f);
		}

		MineralScoreManager.Instance.ResetScore(1);
		InvestmentSuitManager.Instance.ResetInvestments();

		yield return new WaitForSeconds(0.75f);

		PlayerState.instance.ActivateBallAndBar();
		
		// The cleared flag is written to run data and saved only after the ball and bar return.
		VerticalWorldState.instance._currentRunStats.CurrentRunData.HasClearedBasecamp = true;
		PersistentGameManager.Instance.SetHasClearedBasecamp(true);
		PersistentGameManager.Instance.Save();

		yield return new WaitForSeconds(1f);
		LoadoutUI.Instance.DecrementDisableSemaphore();
	}
}
