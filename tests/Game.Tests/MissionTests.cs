/*
 * Walks the mission manager through its states using the saved current mission number and state.
 * Engaging shows the accepted panel, progress updates the (n/3) string, and reaching the goal
 * completes the mission, saves it and shows the complete panel. Advancing then moves to the next
 * mission's prompt. The other tests cover teleporter unlocks per camp biome, the hole room door,
 * and a cave-exit spring that counts toward mission 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class MissionTests : EngineTest
    {
        /// <summary>
        /// The number is set before the state, so the state applies to that mission.
        /// </summary>
        private static MissionManager MissionAt(int number, MissionState state)
        {
            PersistentGameManager.Instance.SaveDataVersioned._currentMissionNumber = number;
            MissionManager.Instance.MissionStateForCurrentMission = state;
            return MissionManager.Instance;
        }

        /// <summary>
        /// Panels are found as named children of the title screen.
        /// </summary>
        private static bool PanelShown(string name) => Object.FindObjectOfType<TitleScreen>().transform.Find(name).gameObject.activeSelf;

        [Fact]
        public void AMissionIsEngagedProgressedCompletedAndAdvanced()
        {
            Boot();
            Assert.DoesNotContain(Log, l => l.type == LogType.Error);
            MissionManager missions = MissionAt(0, MissionState.Engaged);
            Assert.True(PanelShown("MissionAcceptedPanel"));
            Assert.Equal("(0/3)", missions.MissionProgressStringForCurrentMission());

            // Mission 0 counts KillNumEnemies toward a goal of 3. Minerals are ignored, 2 kills
            // give (2/3), and 2 more complete it with the count shown capped at 3.
            missions.IncrementMissionProgressForMission(Mission.GetNumMinerals, 2);
            missions.IncrementMissionProgressForMission(Mission.KillNumEnemies, 2);
            Assert.Equal("(2/3)", missions.MissionProgressStringForCurrentMission());
            Assert.False(PanelShown("MissionCompletePanel"));
            missions.IncrementMissionProgressForMission(Mission.KillNumEnemies, 2);
            Assert.Equal(MissionState.Completed, missions.MissionStateForCurrentMission);
            Assert.True(PanelShown("MissionCompletePanel"));
            Assert.Equal("(3/3)", missions.MissionProgressStringForCurrentMission());
            Assert.Equal("KillNumEnemies", VerticalWorldState.instance._currentRunStats.CompletedMissionThisRunString);
            // Completion is written to the save file straight away. Read back as a version 7
            // record, it shows Completed.
            Assert.Equal(MissionState.Completed, ((SaveDataV7)TSSaveDataVersioned.Deserialize(System.IO.File.ReadAllBytes(SaveFile)))._currentMissionState);
            Frames(1);
            // One frame later the first child of MissionMans is active.
            Assert.True(Object.FindObjectOfType<MissionMans>().transform.GetChild(0).gameObject.activeSelf);

            // Progress added after completion leaves the string at (3/3).
            missions.IncrementMissionProgressForMission(Mission.KillNumEnemies, 1);
            Assert.Equal("(3/3)", missions.MissionProgressStringForCurrentMission());
            // Advancing from a completed mission goes to mission 1 in Prompt and plays the
            // discovery sound. Advancing again from Prompt leaves the number at 1.
            missions.AdvanceToNextMission();
            Assert.Equal((1, MissionState.Prompt), (PersistentGameManager.Instance.GetCurrentMissionNumber(), missions.MissionStateForCurrentMission));
            Assert.Equal(1, Played("Discovery"));
            Assert.Equal("Mission_GetCrystalRoomSuit_Engaged", missions.DialogueKeyForCurrentMissionForState(MissionState.Engaged));
            missions.AdvanceToNextMission();
            Assert.Equal(1, PersistentGameManager.Instance.GetCurrentMissionNumber());

            // Advancing from mission 21 lands on FinalQuest.
            MissionAt(21, MissionState.Completed).AdvanceToNextMission();
            Assert.Equal(Mission.FinalQuest, (Mission)PersistentGameManager.Instance.GetCurrentMissionNumber());
        }

        [Fact]
        public void TeleportersUnlockWithTheirCampsMissionAndTheSixthMissionOpensTheHoleRoom()
        {
            Boot();
            InsideMountainRoomHole holeRoom = Object.FindObjectOfType<InsideMountainRoomHole>();
            MissionManager missions = MissionAt(6, MissionState.Engaged);
            // At mission 6 the hole room's door is unlocked.
            Assert.True(holeRoom.IsDoorUnlocked);
            Assert.False(missions.HasUnlockedTeleporterForCampBiome(Biome.PostForestCamp));
            // Delivering the forest orb unlocks the post-forest camp. The post-jungle camp is
            // locked at mission 6 but unlocked at 15, even in Prompt.
            missions.UpdateMissionProgressForMission(Mission.DeliverForestTeleporterOrb, 1);
            Assert.True(missions.HasUnlockedTeleporterForCampBiome(Biome.PostForestCamp));
            Assert.False(missions.HasUnlockedTeleporterForCampBiome(Biome.PostJungleCamp));
            Assert.True(MissionAt(15, MissionState.Prompt).HasUnlockedTeleporterForCampBiome(Biome.PostJungleCamp));
            Assert.False(missions.HasUnlockedTeleporterForCampBiome(Biome.PostDesertCamp));
            // Forest is not a camp biome, so the call logs an error ending in its name and still
            // returns the forest orb mission.
            Assert.Equal(Mission.DeliverForestTeleporterOrb, missions.TeleporterMissionForCampBiome(Biome.Forest));
            Assert.Contains(Log, l => l.type == LogType.Error && l.message.EndsWith("camp biome: Forest"));
        }

        [Fact]
        public void SpringsLaunchTheBallKnockCreaturesUpAndTheCaveExitCountsForItsMission()
        {
            Boot();
            MissionManager missions = MissionAt(20, MissionState.Engaged);
            // A switch node at y 500 holds a planted cave-exit spring. A creature dropped onto it
            // is knocked up at 600 and leaves the mission Engaged.
            GameObject node = Make("node", null, typeof(BoxCollider2D), typeof(PlantSwitch));
            node.GetComponent<BoxCollider2D>().isTrigger = true;
            node.transform.position = new Vector3(0f, 500f, 0f);
            node.GetComponent<PlantSwitch>().Plant(Activate(Make("spring", node.transform, typeof(ExitCaveJumpingSpring))).GetComponent<BaseSpring>());
            Activate(node);
            GameObject creature = Make("creature", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Creature));
            Set(creature.GetComponent<Creature>(), "_rigidbody2D", creature.GetComponent<Rigidbody2D>());
            creature.transform.position = new Vector3(0f, 500f, 0f);
            Activate(creature);
            Frames(1);
            Assert.Equal(600f, creature.GetComponent<Rigidbody2D>().velocity.y);
            Assert.Equal(MissionState.Engaged, missions.MissionStateForCurrentMission);

            // The ball on the spring starts flying and completes mission 20. By 1.6 s it has risen
            // about 3000 and come to rest.
            Ball.instance.transform.position = new Vector3(0f, 500f, 0f);
            Frames(1);
            Assert.True(Ball.instance.IsFlying);
            Assert.Equal(MissionState.Completed, missions.MissionStateForCurrentMission);
            Assert.True(node.GetComponent<PlantSwitch>().IsPlanted);
            Seconds(1.6f);
            Assert.InRange(Ball.instance.transform.position.y, 500f + 2900f, 500f + 3100f);
            Assert.Equal(Vector2.zero, Ball.instance._rigidbody2D.velocity);
        }
    }
}
