/*
 * Builds a training zone by hand, then plays it to success, to failure, to a late win and through
 * the helper-arrow timer. The zone has an optional entrance, three dummy spawns, two planting
 * nodes, a mineral, and an exit with a gate and three attendants. The entrance and the checklist
 * both mirror dummy state as sprite names, read through Sprites. A crossed-out name marks a
 * knocked-down dummy and null marks an inactive slot. Failure comes from planting every node with
 * few hearts and minerals. The tests then page through the failure dialogue with Press and check
 * that the zone has respawned.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class TrainingZoneTests : EngineTest
    {
        /// <summary>
        /// Parts of the built zone kept for assertions. The entrance stays null when the zone is
        /// built without one.
        /// </summary>
        private KillEnemiesZone _zone;
        private KillEnemiesZoneEntrance _entrance;
        private KillEnemiesFenceGate _gate;

        /// <summary>Boots and builds a training zone of two standing dummies and a flying one, with two nodes.</summary>
        private void BuildZone(bool withEntrance = true)
        {
            Boot();
            if (withEntrance)
            {
                // The entrance is a trigger placed below the zone. It has five sprite slots, two
                // more than there are dummies, so the last two read as null.
                GameObject entrance = Make("Entrance", null, typeof(BoxCollider2D), typeof(KillEnemiesZoneEntrance));
                entrance.GetComponent<BoxCollider2D>().isTrigger = true;
                entrance.transform.position = new Vector3(0f, 600f, 0f);
                _entrance = entrance.GetComponent<KillEnemiesZoneEntrance>();
                _entrance._guard = Activate(Make("EntranceGuard", entrance.transform));
                Set(_entrance, "_enemySprites", Enumerable.Range(0, 5).Select(i => Activate(Make("Enemy" + i, entrance.transform, typeof(tk2dSprite))).GetComponent<tk2dSprite>()).ToArray());
                Activate(entrance);
            }

            // The holder is never passed to Activate, only its children are. The zone lists them
            // in spawn order: two standing dummies, then the flying one.
            GameObject prefabs = Make("DummyPrefabs", null);
            GameObject standing = Activate(Make("TargetDummy", prefabs.transform, typeof(Creature)));
            GameObject flying = Activate(Make("FlyingDummy", prefabs.transform, typeof(CircularPacer)));
            GameObject zone = Make("TrainingZone", null, typeof(KillEnemiesZone));
            zone.transform.position = new Vector3(0f, 1000f, 0f);
            _zone = zone.GetComponent<KillEnemiesZone>();
            Set(_zone, "_dummyPrefabs", new[] { standing, standing, flying });
            // Spawn points sit at x −300, 0 and 300 at the zone's height of 1000, paired by index
            // with the prefabs.
            Set(_zone, "_dummySpawnPoints", new[] { -300f, 0f, 300f }.Select(x => Spawn(zone.transform, x)).ToArray());
            for (int i = 0; i < 2; i++)
                Activate(Make("Node", zone.transform, typeof(PlantSwitch)));
            Activate(Make("Mineral", zone.transform, typeof(Mineral)));
            GameObject exit = Make("Exit", zone.transform, typeof(KillEnemiesZoneExit));
            GameObject gate = Activate(Make("Gate", null, typeof(BoxCollider2D), typeof(KillEnemiesFenceGate)));
            // The gate's own collider becomes its blocker. Set returns the component, which is
            // kept for the open check.
            _gate = Set(gate.GetComponent<KillEnemiesFenceGate>(), "_blocker", gate.GetComponent<BoxCollider2D>());
            KillEnemiesZoneExit zoneExit = exit.GetComponent<KillEnemiesZoneExit>();
            Set(zoneExit, "_exitGate", _gate);
            // Each of the exit's three attendant fields gets a fresh active child.
            foreach (string person in new[] { "_guard", "_crystalMans", "_thornMans" })
                Set(zoneExit, person, Activate(Make(person, exit.transform)));
            Activate(exit);
            // The zone is activated last, after its children and the exit exist. One frame later
            // its dummies are in TargetDummiesInZone.
            Activate(zone);
            Frames(1);
        }

        private static Transform Spawn(Transform zone, float x)
        {
            Transform point = Activate(Make("Spawn", zone)).transform;
            point.position = new Vector3(x, 1000f, 0f);
            return point;
        }

        private void PlantEveryNode()
        {
            foreach (PlantSwitch node in _zone.Nodes)
                node.Plant(Activate(Make("Spring", node.transform, typeof(ReturnToWorldSpring))).GetComponent<BaseSpring>());
        }

        /// <summary>
        /// Prompts are searched among inactive children as well. Single throws unless exactly one
        /// prompt matches the key.
        /// </summary>
        private GameObject Prompt(string key) => _zone.GetComponentsInChildren<InteractiveDialoguePrompt>(true).Single(p => p.name == "InteractiveDialogue_" + key).gameObject;

        /// <summary>
        /// Inactive sprites map to null, so a slot's visibility and its name are compared in one
        /// array.
        /// </summary>
        private string[] Sprites(string field, object owner) => ((tk2dSprite[])Get(owner, field)).Select(s => s.gameObject.activeSelf ? s.CurrentSpriteName : null).ToArray();

        [Fact]
        public void KnockingDownEveryDummyOpensTheGate()
        {
            BuildZone();
            Assert.Equal(new[] { "dummy_target", "dummy_target", "dummy_flying", null, null }, Sprites("_enemySprites", _entrance));
            Assert.Equal(new[] { "dummy_target", "dummy_target", "dummy_flying", null, null }, Sprites("_enemySprites", KillEnemiesChecklist.Instance));
            // Destroying a dummy counts as knocking it down. Two frames later the first slot is
            // crossed out in both mirrors, and each remaining dummy has a helper arrow.
            Object.Destroy(_zone.TargetDummiesInZone[0].gameObject);
            Frames(2);
            Assert.Equal("dummy_target_x", Sprites("_enemySprites", _entrance)[0]);
            Assert.Equal("dummy_target_x", Sprites("_enemySprites", KillEnemiesChecklist.Instance)[0]);
            var arrows = Object.FindObjectsOfType<KillEnemiesZoneHelperArrow>();
            Assert.Equal(new[] { _zone.TargetDummiesInZone[1].transform, _zone.TargetDummiesInZone[2].transform }, arrows.Select(a => a.AttachedDummy));

            Object.Destroy(_zone.TargetDummiesInZone[1].gameObject);
            Object.Destroy(_zone.TargetDummiesInZone[2].gameObject);
            Frames(2);
            Assert.Empty(Object.FindObjectsOfType<KillEnemiesZoneHelperArrow>());
            // Clearing the last dummies records the clear in persistent and run data and hides the
            // seed. It also locks the loadout and the camera size, swaps the tip prompt for the
            // cleared prompt, and starts the completion cinematic. The gate stays shut until then.
            Assert.True(PersistentGameManager.Instance.HasClearedKillEnemiesZone());
            Assert.True(VerticalWorldState.instance._currentRunStats.CompletedTrainingCampThisRun && VerticalWorldState.instance._currentRunStats.CurrentRunData.HasClearedEnemyKillSection);
            Assert.False(Ball.instance.gameObject.activeSelf);
            Assert.True(LoadoutUI.Instance.IsDisabled && ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate);
            Assert.True(Prompt("Tutorial_KillAllEnemies_ClearedToLeave").activeSelf);
            Assert.False(Prompt("Tutorial_KillAllEnemies_Tip").activeSelf);
            Assert.True(VerticalWorldState.instance._showKillEnemiesCompleteCinematic.IsPlaying);
            Assert.False(_gate.IsOpen);

            // The gate opens about two seconds in and the checklist hides. Two seconds later the
            // seed, the bar and the loadout are all back.
            Seconds(2.1f);
            Assert.True(_gate.IsOpen);
            Assert.False(((GameObject)Get(KillEnemiesChecklist.Instance, "_checklistRoot")).activeSelf);
            Seconds(2f);
            Assert.True(Ball.instance.gameObject.activeSelf && FullWidthBarController.instance.gameObject.activeSelf);
            Assert.False(LoadoutUI.Instance.IsDisabled || ResolutionAdjuster.Instance._freezeGameCameraSizeUpdate);
        }

        [Fact]
        public void RunningOutOfNodesAndSeedsFailsTheZoneAndRespawnsIt()
        {
            BuildZone();
            Creature[] first = _zone.TargetDummiesInZone.ToArray();
            // One heart and 6 minerals are set so that planting every node fails: the fail
            // cinematic starts within eight frames and hides the seed.
            HeartManager.instance.ResetNumHearts(1);
            MineralScoreManager.Instance.ResetScore(6);
            PlantEveryNode();
            Frames(8);
            Assert.False(Ball.instance.gameObject.activeSelf);
            Assert.True(VerticalWorldState.instance._failKillEnemiesCinematic.IsPlaying);
            Seconds(1f);
            InteractiveDialoguePrompt failed = Prompt("Tutorial_FailedToKillEnemies").GetComponent<InteractiveDialoguePrompt>();
            Assert.True(failed.InConversation);

            Seconds(1f);
            // Two presses, two seconds apart, page through the failure dialogue and end the
            // conversation.
            Press();
            Seconds(2f);
            Press();
            Assert.False(failed.InConversation);
            Seconds(2.1f);
            // The respawn replaces all three dummies with new objects, clears the planted nodes
            // and the mineral, and resets the count to 3 hearts and 1 mineral.
            Assert.Equal(3, _zone.TargetDummiesInZone.Count(d => d != null));
            Assert.DoesNotContain(_zone.TargetDummiesInZone, first.Contains);
            Assert.DoesNotContain(_zone.Nodes, n => n.IsPlanted);
            Assert.Empty(_zone.GetComponentsInChildren<Mineral>());
            Assert.Equal((3, 1), (HeartManager.instance.NumHearts, MineralScoreManager.Instance.MineralScore));
            // The seed returns to the entrance guard's x, and the bar to 300 below the entrance's
            // height of 600.
            Assert.Equal(_entrance._guard.transform.position.x, Ball.instance.transform.position.x);
            Assert.Equal(600f - 300f, FullWidthBarController.instance.transform.position.y);
            Seconds(2f);
            Assert.True(Ball.instance.gameObject.activeSelf);
            Assert.False(failed.gameObject.activeSelf || LoadoutUI.Instance.IsDisabled);
        }

        [Fact]
        public void WithoutAnEntranceTheZoneStillCountsKillsAndRespawns()
        {
            // Without an entrance only the checklist mirrors kills, and the whole fail-and-respawn
            // run must complete without logging an exception.
            BuildZone(withEntrance: false);
            Object.Destroy(_zone.TargetDummiesInZone[0].gameObject);
            Frames(2);
            Assert.Equal("dummy_target_x", Sprites("_enemySprites", KillEnemiesChecklist.Instance)[0]);

            PlantEveryNode();
            Frames(8);
            Seconds(2f);
            Press();
            Seconds(2f);
            Press();
            // Waiting 4.1 s after the last press matches the 2.1 s plus 2 s that the entrance case
            // waits for the respawn and the seed's return.
            Seconds(4.1f);
            Assert.Equal(3, _zone.TargetDummiesInZone.Count(d => d != null));
            Assert.True(Ball.instance.gameObject.activeSelf);
            Assert.DoesNotContain(Log, l => l.type == LogType.Exception);
        }

        [Fact]
        public void AKnockDownWithinTheLastTenthOfASecondStillWins()
        {
            BuildZone();
            Object.Destroy(_zone.TargetDummiesInZone[0].gameObject);
            Object.Destroy(_zone.TargetDummiesInZone[1].gameObject);
            PlantEveryNode();
            Frames(2);
            // The third dummy falls two frames after every node is planted. The zone still records
            // a clear and never starts the fail cinematic.
            Object.Destroy(_zone.TargetDummiesInZone[2].gameObject);
            Seconds(0.5f);
            Assert.True(PersistentGameManager.Instance.HasClearedKillEnemiesZone());
            Assert.False(VerticalWorldState.instance._failKillEnemiesCinematic.IsPlaying);
        }

        [Fact]
        public void HelperArrowsShowAMinuteAfterTheBallEnters()
        {
            BuildZone();
            // Placing the seed on the entrance trigger starts the timer. There are no arrows at 59
            // s, and one per dummy by 60.5 s.
            Ball.instance.transform.position = _entrance.transform.position;
            Seconds(59f);
            Assert.Empty(Object.FindObjectsOfType<KillEnemiesZoneHelperArrow>());
            Seconds(1.5f);
            Assert.Equal(3, Object.FindObjectsOfType<KillEnemiesZoneHelperArrow>().Length);
        }
    }
}
