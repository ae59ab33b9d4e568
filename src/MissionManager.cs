/*
 * MissionManager tracks progress toward the current story mission and moves it through its states,
 * while PersistentGameManager stores the mission number and state. Gameplay code reports progress
 * through IncrementMissionProgressForMission or UpdateMissionProgressForMission. Once progress
 * reaches the goal from the lookup table, the state setter marks the mission Completed, shows UI
 * and saves. AdvanceToNextMission then moves on to the next mission in Prompt state. Setting the
 * state to Engaged reloads the goal and resets progress, and the UI helpers build progress strings
 * and dialogue keys from the current mission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// An instantiated object on a GameObject in a scene.
public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Progress is held only in memory, so it is not saved. It is set back to 0 whenever the
    /// current mission is engaged.
    /// </summary>
    private int _missionProgress;
    /// <summary>
    /// This stays 0 until ResetCurrentMissionProgress runs, and UpdateMissionProgressForMission
    /// ignores all progress while it is 0.
    /// </summary>
    private int _missionGoal;
    private static MissionManager _instance;
    
    // Mission goal lookup
    private readonly Dictionary<Mission, int> _missionGoalDict = new Dictionary<Mission, int> {
        {Mission.KillNumEnemies, 3},
        {Mission.GetCrystalRoomSuit, 1},
        {Mission.GetNumMinerals, 15},
        {Mission.GetNumThorns, 5},
        {Mission.GetNumHearts, 5},
        {Mission.ReachPostForestCamp, 1},
        {Mission.DeliverForestTeleporterOrb, 1},
        {Mission.TryAura, 1},
        {Mission.CampNoDamage, 1},
        {Mission.BuyShopItem, 1},
        {Mission.CampSpeedRun, 1},
        {Mission.SharpshooterChallenge, 1},
        {Mission.BuyOutShop, 1},
        {Mission.PlantNonDefaultSuits, 15},
        {Mission.DeliverJungleTeleporterOrb, 1},
        {Mission.TrySacrifice, 1},
        {Mission.NoPlanting, 1},
        {Mission.RaceChallenge, 1},
        {Mission.CurePoison, 1},
        {Mission.DeliverDesertTeleporterOrb, 1},
        {Mission.GetNumSuits, 10},
        {Mission.CompleteCaveJumping, 1},
        {Mission.FinalQuest, 1}
    };
    
    public static MissionManager Instance
    {
        get
        {
            // The lookup runs on first access and the result is cached. If no MissionManager is in
            // the scene, FindObjectOfType returns null, so the search repeats on every access.
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType<MissionManager>();
            }
            return _instance;
        }
    }

    public MissionState MissionStateForCurrentMission {
        get
        {
            return PersistentGameManager.Instance.GetCurrentMissionState();
        }
        set
        {
            // Setting the state it already has returns early, so the UI, the progress reset and
            // the door unlock do not fire twice.
            if (value == PersistentGameManager.Instance.GetCurrentMissionState()) {return;}
            PersistentGameManager.Instance.SetCurrentMissionState(value);
            
            // Reactions to state setting
            if (value == MissionState.Engaged) 
            {
                // Reset current mission progress to 0
                ResetCurrentMissionProgress();
                MissionAcceptedUI.Instance.ShowMissionAcceptedUI();
                // Engaging the forest teleporter orb mission also unlocks the door of the hole
                // room in the base camp.
                if (PersistentGameManager.Instance.GetCurrentMissionNumber() == (int) Mission.DeliverForestTeleporterOrb)
                {
                    InsideMountainRoomHole insideMountainRoomHole = WorldSpawner.Instance._baseCamp.GetComponentInChildren<InsideMountainRoomHole>();
                    insideMountainRoomHole.UnlockDoor();
                }
            }
            if (value == MissionState.Completed) {
                MissionCompleteUI.Instance.ShowMissionCompleteUI();
                // The current mission number has not changed yet, so the completed mission's name
                // is the one recorded for this run.
                VerticalWorldState.instance._currentRunStats.CompletedMissionThisRunString = MissionNameForCurrentMission();
                MissionMans._forceToCompletedStateNextUpdate = true;
            }
        }
    }
   
    
    void Start()
    {
        // Log out any missions in the enum that don't have goals or description text, as this could cause a silent error
        Mission[] missions = (Mission[]) Enum.GetValues(typeof(Mission));
        foreach (Mission mission in missions)
        {
            if (!_missionGoalDict.ContainsKey(mission))
            {
                Debug.LogError("Don't have mission goal for mission: " + mission + ". This will cause serious issues!");
            }
            // FinalQuest is the only mission exempt from the description check. Both checks log
            // errors instead of throwing, so startup carries on.
            if (mission != Mission.FinalQuest && string.IsNullOrEmpty(MissionDescriptionManager.Instance.DescriptionForMission((int) mission)))
            {
                Debug.LogError("Don't have mission description for " + mission + ". This will cause serious issues!");
            }
        }
        
    }

	public void IncrementMissionProgressForMission(Mission mission, int incrementQuantity)
	{
        // The increment is added to the stored progress whichever mission is passed in. The guard
        // in UpdateMissionProgressForMission then drops it if that mission is not the current,
        // engaged one.
        UpdateMissionProgressForMission(mission, _missionProgress + incrementQuantity);
	}
    
    public void UpdateMissionProgressForMission(Mission mission, int newMissionProgress)
    {
        if (_missionGoal == 0 || PersistentGameManager.Instance.GetCurrentMissionNumber() != (int) mission || MissionStateForCurrentMission != MissionState.Engaged) {return;}
        _missionProgress = newMissionProgress;
        // Complete mission if goal is met
        if (_missionProgress >= _missionGoal) {
            MissionStateForCurrentMission = MissionState.Completed;
            PersistentGameManager.Instance.Save();
        }
    }
    
    public Mission TeleporterMissionForCampBiome(Biome biome)
    {
        Mission mission;
        if (biome == Biome.PostForestCamp)
        {
            mission = Mission.DeliverForestTeleporterOrb;
        }
        else if (biome == Biome.PostJungleCamp)
        {
            mission = Mission.DeliverJungleTeleporterOrb;
        }
        else if (biome == Biome.PostDesertCamp)
        {
            mission = Mission.DeliverDesertTeleporterOrb;
        }
        else
        {
            // Any other biome logs an error and falls back to the forest orb mission, so callers
            // always receive a valid mission.
            Debug.LogError("Don't have teleporter mission for camp biome: " + biome);
            mission = Mission.DeliverForestTeleporterOrb;
        }
        return mission;
    }
    
    // Checks the current missions
    public bool HasUnlockedTeleporterForCampBiome(Biome campBiome)
    {
        Mission teleporterMissionForCamp = TeleporterMissionForCampBiome(campBiome);
        // Missions are numbered in story order, so a teleporter mission whose number is lower than
        // the current one has already been passed.
        bool missionStateGreaterThanCurrentMission = (int) teleporterMissionForCamp < PersistentGameManager.Instance.GetCurrentMissionNumber();
        bool missionStateEqualToCurrentMissionButCompleted =
            (int) teleporterMissionForCamp == PersistentGameManager.Instance.GetCurrentMissionNumber() &&
            PersistentGameManager.Instance.GetCurrentMissionState() == MissionState.Completed;
        bool unlockedTeleporterMission = missionStateGreaterThanCurrentMission || missionStateEqualToCurrentMissionButCompleted;
        return unlockedTeleporterMission;
    }
    
    public void ResetCurrentMissionProgress()
    {
        _missionProgress = 0;
        // Set goal for current mission
        Mission currentMission = (Mission) PersistentGameManager.Instance.GetCurrentMissionNumber();
        // This throws KeyNotFoundException if the mission has no entry in the goal table, which is
        // the case the check in Start reports.
        _missionGoal = _missionGoalDict[currentMission];
    }
    
    public void AdvanceToNextMission()
    {
        // Nothing happens unless the current mission is Completed. This keeps a mission from being
        // skipped while it is still in progress.
        if (MissionStateForCurrentMission == MissionState.Completed)
        {
            // The number has to advance before the state is set to Prompt, so that the new state
            // applies to the next mission.
            PersistentGameManager.Instance.IncrementCurrentMissionNumber();
            MissionStateForCurrentMission = MissionState.Prompt;
            Mission currentMission = (Mission) PersistentGameManager.Instance.GetCurrentMissionNumber();
            if (currentMission == Mission.FinalQuest)
            {
                CrossPlatform.Platform.TriggerAchievement(TSPlatformConfig.TumbleSeedAchievements.Odysseed);
            }
            
            SFXManager.Instance.PlayDiscovery();
            PersistentGameManager.Instance.Save();
        }
    }
    
     #region UIRepresentation
    public string DialogueKeyForCurrentMissionForState(MissionState missionState) {
        // For example, GetNumMinerals in the Engaged state gives "Mission_GetNumMinerals_Engaged".
        string missionDialogueKey = "Mission_" + MissionNameForCurrentMission() + "_" + missionState;
        
        return missionDialogueKey;
    }

    public string MissionProgressStringForCurrentMission() {
        String progressString = String.Empty;
        if (MissionStateForCurrentMission == MissionState.Completed) {
            // Once the mission is completed, the goal is shown on both sides, e.g. "(15/15)", even
            // if progress went past it to 17.
            progressString = "("+ _missionGoal + "/" + _missionGoal + ")";
        } else {
            progressString = "(" + _missionProgress + "/" + _missionGoal + ")";
        }
        return progressString;
    }

    private string MissionNameForCurrentMission() {
        // The stored number is cast back to the Mission enum, and its enum member name is
        // returned.
        return (( Mission) PersistentGameManager.Instance.GetCurrentMissionNumber()).ToString();
    }
    #endregion
}
