/*
 * Tracks the training zone's target dummies until all are destroyed or the player runs out of ways
 * to continue, then plays the matching cinematic. Update does nothing until Init has run; Init
 * snapshots the zone's dummies, builds the guard prompts and fills a per-slot array of sprite
 * names. Each frame Update marks destroyed dummies in that array and pushes it to the prompts, the
 * entrance and the checklist when the kill count or controller changes. It also spawns helper
 * arrows once, and starts either the completion routine or, after a short delayed check, the
 * failure routine. The failure routine respawns the zone, rebuilds the state Init built, then
 * clears the flag that pauses Update.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class KillEnemiesZoneExit : MonoBehaviour
{
	/// <summary>
	/// Seconds counted from StartArrowTimer before arrows appear even if several dummies remain.
	/// </summary>
	private const float TIME_BEFORE_SHOWING_ARROWS = 60f;

	[SerializeField] KillEnemiesFenceGate _exitGate;
	[SerializeField] GameObject _guard;

	KillEnemiesZone _containerZone;
	/// <summary>
	/// Either flag makes Update return early; the fail flag is cleared again at the end of the
	/// failure routine, while the success flag is never cleared in this class.
	/// </summary>
	bool _killedAllEnemiesInBiome;
	bool _failedToKillAllEnemiesInBiome;

	private List<Vector3> _enemyPositions;
	private List<EnemyType> _enemyTypes;
	private KillEnemiesZoneEntrance _killEnemiesZoneEntrance;

    InteractiveDialoguePrompt _enemiesRemainingPrompt;
    InteractiveDialoguePrompt _enemiesCompletePrompt;
    InteractiveDialoguePrompt _enemiesFailedPrompt;

	[SerializeField] GameObject _crystalMans;
	[SerializeField] GameObject _thornMans;
	InteractiveDialoguePrompt _guardThornsPrompt;
	InteractiveDialoguePrompt _guardCrystalsPrompt;

	/// <summary>
	/// One slot per dummy, index-matched to TargetDummiesInZone: a sprite name for a live dummy,
	/// the same name with _x once destroyed, and empty for unused slots.
	/// </summary>
	string[] _enemyConversationParams;
	int _previousNumEnemiesKilled;
	private ControllerUIProfile _previousControllerForConversation;
	bool _arrowTimerStarted;
	float _arrowTimer;
	bool _activatedHelperArrows;
	bool _acknowledgedFailure;

	/// <summary>
	/// Copy of the parameters with the current controller's emoji name inserted at index 0, so the
	/// five-slot array becomes six entries and every dummy shifts up by one; only the
	/// remaining-enemies prompt receives this form.
	/// </summary>
	string[] EnemyConversationParamsWithInput
	{
		get
		{
			string[] newParams = new string[_enemyConversationParams.Length+1];
			string input = BFInputManager.EmojiNameForCurrentController();
			newParams[0] = input;
			for(int i = 1; i < newParams.Length; i ++)
			{
				newParams[i] = _enemyConversationParams[i-1];
			}
			return newParams;
		}
	}

	/// <summary>
	/// Keeps Update from starting a second delayed check while one is still waiting.
	/// </summary>
	bool _doingDelayedThornCheck;

	[System.NonSerialized] public bool _initialized;
    /// <summary>
    /// Update stays inert until this has run. The thorn and crystal guard prompts are built only if
    /// missing, while the guard's three prompts are generated anew on every call. Each prompt sits
    /// at its speaker's position minus (-30, 40, 0), that is 30 units right of it and 40 below it.
    /// </summary>
    public void Init()
    {
		_initialized = true;
		_containerZone = GetComponentInParent<KillEnemiesZone>();
		_enemyPositions = new List<Vector3>();
		_enemyTypes = new List<EnemyType>();
		// Positions and types are recorded in dummy order; nothing else in this class reads them.
		for(int i = 0; i < _containerZone.TargetDummiesInZone.Count; i ++)
		{
			var dummy = _containerZone.TargetDummiesInZone[i];
			_enemyPositions.Add(dummy.transform.position);
			if(dummy is CircularPacer)
			{
				_enemyTypes.Add(EnemyType.DummyCircleCopter);
			}
			else
			{
				_enemyTypes.Add(EnemyType.DummyTarget);
			}
		}

		if(_guardThornsPrompt == null)
		{
			_guardThornsPrompt = DialogueManager.GenerateInteractiveDialogue("Guard_ThornTalk", _thornMans.transform.position - new Vector3(-30f,40f,0f), 20f, this.transform, _thornMans.transform, new Vector3(40f,30f,0f));
			_guardThornsPrompt._useText = true;
		}
		if(_guardCrystalsPrompt == null)
		{
			_guardCrystalsPrompt = DialogueManager.GenerateInteractiveDialogue("Guard_CrystalSuitTalk", _crystalMans.transform.position - new Vector3(-30f,40f,0f), 20f, this.transform, _crystalMans.transform, new Vector3(40f,30f,0f));
			_guardCrystalsPrompt._useText = true;
		}

		_enemiesCompletePrompt = DialogueManager.GenerateInteractiveDialogue("Tutorial_KillAllEnemies_ClearedToLeave", _guard.transform.position - new Vector3(-30f,40f,0f), 20f, this.transform, _guard.transform, new Vector3(40f,30f,0f));
		_enemiesCompletePrompt.gameObject.SetActive(false);
		_enemiesRemainingPrompt = DialogueManager.GenerateInteractiveDialogue("Tutorial_KillAllEnemies_Tip", _guard.transform.position - new Vector3(-30f,40f,0f), 20f, this.transform, _guard.transform, new Vector3(40f,30f,0f));
		_enemiesRemainingPrompt._useText = true;
		_enemiesFailedPrompt = DialogueManager.GenerateInteractiveDialogue("Tutorial_FailedToKillEnemies", _guard.transform.position - new Vector3(-30f,40f,0f), 20f, this.transform, _guard.transform, new Vector3(40f,30f,0f));
		_enemiesFailedPrompt._useText = true;
		_enemiesFailedPrompt.gameObject.SetActive(false);

		// Five slots; only the first TargetDummiesInZone.Count are filled and the rest stay empty.
		_enemyConversationParams = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
		for(int i = 0; i < _containerZone.TargetDummiesInZone.Count; i ++)
		{
			var dummy = _containerZone.TargetDummiesInZone[i];
			if(dummy is CircularPacer)
			{
				_enemyConversationParams[i] = "dummy_flying";
			}
			else
			{
				_enemyConversationParams[i] = "dummy_target";
			}
		}
		// The remaining prompt gets the input-prefixed array while the failed prompt gets the
		// plain one.
		_enemiesRemainingPrompt.SetParams(EnemyConversationParamsWithInput);
		_enemiesFailedPrompt.SetParams(_enemyConversationParams);

		// The entrance is optional; every use of it below is null-checked.
		_killEnemiesZoneEntrance = FindObjectOfType<KillEnemiesZoneEntrance>();
		if(_killEnemiesZoneEntrance != null)
		{
			_killEnemiesZoneEntrance.UpdateEnemySpritesToMatch(_enemyConversationParams);
		}

		KillEnemiesChecklist.Instance.UpdateEnemySprites(_enemyConversationParams);
    }

    private void Update()
    {
		if(!_initialized)
		{
			return;
		}
		if(_killedAllEnemiesInBiome)
        {
            return;
        }
		if(_failedToKillAllEnemiesInBiome)
		{
			return;
		}
        // A slot counts as killed when its dummy reference is now null and the slot is not empty.
        // The rename to _x repeats harmlessly: dummy_flying_x still contains dummy_flying, so
        // later frames rewrite the same value and keep counting it.
        int numEnemiesKilled = 0;
		int numDummies = _containerZone.TargetDummiesInZone.Count;
		for (int i = 0; i < numDummies; i++)
		{
            if (_containerZone.TargetDummiesInZone[i] == null && _enemyConversationParams[i] != string.Empty)
            {
				numEnemiesKilled ++;
				if(_enemyConversationParams[i].Contains("dummy_flying"))
				{
					_enemyConversationParams[i] = "dummy_flying_x";
				}
				else if(_enemyConversationParams[i].Contains("dummy_target"))
				{
					_enemyConversationParams[i] = "dummy_target_x";
				}
            }
		}

		// Pushing parameters only on change keeps prompt, entrance and checklist updates off the
		// per-frame path; a controller switch also re-pushes because the input name sits at index
		// 0.
		if(_previousNumEnemiesKilled != numEnemiesKilled
		|| _previousControllerForConversation != BFInputManager.ControllerProfile)
		{
			_previousNumEnemiesKilled = numEnemiesKilled;
			_previousControllerForConversation = BFInputManager.ControllerProfile;
			_enemiesRemainingPrompt.SetParams(EnemyConversationParamsWithInput);
			_enemiesFailedPrompt.SetParams(_enemyConversationParams);
			if(_killEnemiesZoneEntrance != null)
			{
				_killEnemiesZoneEntrance.UpdateEnemyKilledSpritesToMatch(_enemyConversationParams);
			}
			KillEnemiesChecklist.Instance.UpdateEnemySprites(_enemyConversationParams);
		}

		int numEnemiesRemaining = numDummies - numEnemiesKilled;

		if(!_activatedHelperArrows && _arrowTimerStarted)
		{
			_arrowTimer += Time.deltaTime;
		}
		if(!_activatedHelperArrows)
		{
			// Example: three dummies with one killed leaves two, which triggers the arrows; zero
			// remaining does not, since the zone is then complete. Arrows spawn once, one per
			// dummy still alive at that moment.
			bool aboutToFinishZone = (numEnemiesRemaining <= 2 && numEnemiesRemaining > 0);
			bool helpFindingZone = _arrowTimer > TIME_BEFORE_SHOWING_ARROWS;
			bool showHelperArrows = aboutToFinishZone || helpFindingZone;
			if(showHelperArrows)
			{
				_activatedHelperArrows = true;
				for (int i = 0; i < _containerZone.TargetDummiesInZone.Count; i++)
				{
					var dummy = _containerZone.TargetDummiesInZone[i];
					if (dummy != null)
					{
						GameObject targetArrow = Instantiate(PrefabManager.instance._killEnemiesZoneHelperArrow);
						KillEnemiesZoneHelperArrow arrowComponent = targetArrow.GetComponent<KillEnemiesZoneHelperArrow>();
						arrowComponent.AttachedDummy = dummy.transform;
					}
				}
			}
		}

        // With no dummies at all this is true on the first initialized frame.
        if (numEnemiesRemaining == 0)
        {
            _killedAllEnemiesInBiome = true;
            StartCoroutine(CompleteKillingEnemiesCinematicRoutine());
        }

		if(!_killedAllEnemiesInBiome)
        {
			// Failure is only considered when every node in the zone is planted.
			bool hasPlantableNodes = false;
			var nodes = _containerZone.Nodes;
			for(int i = 0; i < nodes.Count; i ++)
			{
				var node = nodes[i];
				if(!node.IsPlanted)
				{
					hasPlantableNodes = true;
					break;
				}
			}

			if(!hasPlantableNodes)
			{
				if(!_doingDelayedThornCheck)
				{
					_doingDelayedThornCheck = true;
					StartCoroutine(DelayedThornCheckRoutine());
				}
			}
        }
    }

	/// <summary>
	/// After the wait, fails the zone only if it was not completed meanwhile and no orbitals
	/// remain; otherwise Update may start another check on a later frame while all nodes stay
	/// planted.
	/// </summary>
	IEnumerator DelayedThornCheckRoutine()
	{
		yield return new WaitForSeconds(0.1f);
		if(_killedAllEnemiesInBiome)
		{
			// we beat the final enemy during our delay.  The player won.
			_doingDelayedThornCheck = false;
			yield break;
		}

		if (OrbitalContainer.Instance.OrbitalCount == 0)
        {
            _failedToKillAllEnemiesInBiome = true;
            StartCoroutine(FailKillingEnemiesCinematicRoutine());
        }
		_doingDelayedThornCheck = false;
	}

	/// <summary>
	/// Runs while the fail flag pauses Update. Freezing the camera size, hiding the ball and bar
	/// and raising the loadout semaphore are each undone later in this routine, so the increment
	/// here is matched by the decrement below.
	/// </summary>
	IEnumerator FailKillingEnemiesCinematicRoutine()
	{
		ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate = true;
		PlayerState.instance.DeactivateBallAndBar();
		LoadoutUI.Instance.IncrementDisableSemaphore();
		
		var failCinematic = VerticalWorldState.instance._failKillEnemiesCinematic;
		// The first cinematic target is moved onto this exit, and the wait matches that target's
		// ease-in so the prompt appears once the pan arrives.
		failCinematic.CinematicTargets[0].TargetTransform.position = transform.position;
		failCinematic.Play();
		float panUpTime = failCinematic.CinematicTargets[0].EaseInDuration;
		yield return new WaitForSeconds(panUpTime);

		_enemiesFailedPrompt.gameObject.SetActive(true);
		_acknowledgedFailure = false;
		// Removing before adding keeps exactly one subscription across repeated failures, so one
		// acknowledgement sets the flag once.
		_enemiesFailedPrompt.OnConversationComplete -= AcknowledgedFailure;
		_enemiesFailedPrompt.OnConversationComplete += AcknowledgedFailure;
		_enemiesFailedPrompt.StartDialogue();
		while(!_acknowledgedFailure)
		{
			yield return null;
		}

		float fadeTime = 1f;
		FadeImage.instance.FadeOut(fadeTime);
		yield return new WaitForSeconds(fadeTime);

		failCinematic.Stop();
		ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate = false;

		// Without an entrance the ball and bar stay where the failure left them.
		if(_killEnemiesZoneEntrance != null)
		{
			float retryY = _killEnemiesZoneEntrance.transform.position.y - 300f;
			FullWidthBarController.instance.ResetBar(retryY);
			Ball.instance.transform.SetPosX(_killEnemiesZoneEntrance._guard.transform.position.x);
			Ball.instance.transform.SetPosY(_killEnemiesZoneEntrance._guard.transform.position.y-100f);
		}
		// The cull distance is raised for the respawn and restored afterwards; the respawn
		// enumerator is drained synchronously within this one frame rather than yielded.
		float defaultCullDistance = WorldSpawner.Instance._environmentCullDistance;
		WorldSpawner.Instance._environmentCullDistance = 3240f;
		yield return null;
		var waitForRespawn = _containerZone.RespawnContents();
		while(waitForRespawn.MoveNext()){};
		
		WorldSpawner.Instance._environmentCullDistance = defaultCullDistance;
		yield return null;

		//Reset all values in the respawned content.
		_previousNumEnemiesKilled = 0;
		// Every Mineral under the zone is destroyed.
		var previousMinerals = _containerZone.GetComponentsInChildren<Mineral>();
		for(int i = 0; i < previousMinerals.Length; i ++)
		{
			Destroy(previousMinerals[i].gameObject);
		}
		// Rebuilds the slot array from the respawned dummies exactly as Init does; with
		// _previousNumEnemiesKilled back at 0, the next kill re-pushes the parameters.
		_enemyConversationParams = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
		for(int i = 0; i < _containerZone.TargetDummiesInZone.Count; i ++)
		{
			var dummy = _containerZone.TargetDummiesInZone[i];
			if(dummy is CircularPacer)
			{
				_enemyConversationParams[i] = "dummy_flying";
			}
			else
			{
				_enemyConversationParams[i] = "dummy_target";
			}
		}
		_enemiesRemainingPrompt.SetParams(EnemyConversationParamsWithInput);
		_enemiesFailedPrompt.SetParams(_enemyConversationParams);
		if(_killEnemiesZoneEntrance != null)
		{
			_killEnemiesZoneEntrance.UpdateEnemySpritesToMatch(_enemyConversationParams);
		}
		KillEnemiesChecklist.Instance.UpdateEnemySprites(_enemyConversationParams);

		// The player restarts with three hearts and a score of 1.
		HeartManager.instance.ResetNumHearts(3);	
		MineralScoreManager.Instance.ResetScore(1);
		yield return new WaitForSeconds(1f);
		LoadoutUI.Instance.DecrementDisableSemaphore();
		FadeImage.instance.FadeIn(fadeTime);

		yield return new WaitForSeconds(fadeTime);
		PlayerState.instance.ActivateBallAndBar();
		// Clearing the flag last lets Update resume counting only after the player is active
		// again.
		_failedToKillAllEnemiesInBiome = false;
		_enemiesFailedPrompt.gameObject.SetActive(false);
	}

	void AcknowledgedFailure()
	{
		_acknowledgedFailure = true;
	}

    /// <summary>
    /// Progress is recorded and saved before any of the cinematic plays.
    /// </summary>
    IEnumerator CompleteKillingEnemiesCinematicRoutine()
    {
		VerticalWorldState.instance._currentRunStats.CompletedTrainingCampThisRun = true;
		VerticalWorldState.instance._currentRunStats.CurrentRunData.HasClearedEnemyKillSection = true;
		PersistentGameManager.Instance.SetHasClearedKillEnemiesZone(true);
		PersistentGameManager.Instance.Save();

		ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate = true;
		PlayerState.instance.DeactivateBallAndBar();
		LoadoutUI.Instance.IncrementDisableSemaphore();
		
		_enemiesCompletePrompt.gameObject.SetActive(true);
		_enemiesRemainingPrompt.gameObject.SetActive(false);


		var completeCinematic = VerticalWorldState.instance._showKillEnemiesCompleteCinematic;
		completeCinematic.CinematicTargets[0].TargetTransform.position = transform.position;
		completeCinematic.Play();

		// Sum of ease-in plus hold over all targets; for two targets of (1, 2) and (1, 0.5)
		// seconds this is 4.5. The gate opens after a fixed 2 seconds and the routine then waits
		// the full sum, so control returns after 2 + sum seconds, 6.5 in that example.
		float cinematicDuration = 0f;
		for(int i = 0; i < completeCinematic.CinematicTargets.Count; i ++)
		{
			CinematicTarget target = completeCinematic.CinematicTargets[i];
			cinematicDuration += target.EaseInDuration;
			cinematicDuration += target.HoldDuration;
		}

		yield return new WaitForSeconds(2f);
		KillEnemiesChecklist.Instance.HideChecklist();
		SFXManager.Instance.PlayDiscovery();
		_exitGate.OpenGate();

		yield return new WaitForSeconds(cinematicDuration);

		ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate = false;
		PlayerState.instance.ActivateBallAndBar();
		LoadoutUI.Instance.DecrementDisableSemaphore();
	}

	/// <summary>
	/// Starts the 60-second count in Update; until this is called only the near-finished rule can
	/// show arrows.
	/// </summary>
	public void StartArrowTimer()
	{
		_arrowTimerStarted = true;
	}
}
