/*
 * Checks the camp guide in both camp states. Uncleared, it sleeps beside its gift with a startled
 * prompt, and talking to it wakes it, hands over a heart fragment and spends the climber's
 * minerals. Cleared, it is awake with small talk after a reboot. Guide, Prompt and Sprite look
 * objects up fresh on every call, so they follow objects created or destroyed during a test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class CampGuideTests : EngineTest
    {
        private static Sherpa Guide => Object.FindObjectOfType<Sherpa>();

        private static InteractiveDialoguePrompt Prompt(string key) =>
            Guide.transform.parent.GetComponentsInChildren<InteractiveDialoguePrompt>(true).SingleOrDefault(p => p.name == "InteractiveDialogue_" + key);

        /// <summary>
        /// Reads a private tk2dSprite field of the guide by name and returns its current sprite
        /// name.
        /// </summary>
        private static string Sprite(string field) => ((tk2dSprite)Get(Guide, field)).CurrentSpriteName;

        [Fact]
        public void BeforeTheCampIsClearedTheGuideSleepsBesideItsGift()
        {
            Boot();
            Assert.True(Guide.Sleeping);
            Assert.Equal(("npc_sherpa_sleeping", "environment_camp_backpackWithMineralSuit"), (Sprite("_bodySprite"), Sprite("_sherpaBackpack")));
            Assert.True(Prompt("Sherpa_Startled").gameObject.activeSelf);
            Assert.Equal(Guide.transform.position, Prompt("Sherpa_Startled").transform.position);
            Assert.DoesNotContain(Object.FindObjectsOfType<InteractiveDialoguePrompt>(), p => p.name.StartsWith("InteractiveDialogue_Basecamp"));
            ParticleSystem particles = (ParticleSystem)Get(Guide, "_sleepingParticles");
            // While the guide sleeps its particles come back: stopped here, they are playing again
            // one frame later.
            particles.Stop();
            Frames(1);
            Assert.True(particles.isPlaying);
        }

        [Fact]
        public void TalkingToTheGuideWakesItAndResetsTheClimber()
        {
            Boot();
            // The climber starts with one heart, four minerals, three orbitals and nine invested
            // minerals, and stands on the startled prompt so that Press starts the talk.
            HeartManager.instance.ResetNumHearts(1);
            MineralScoreManager.Instance.ResetScore(4);
            Set(OrbitalContainer.Instance, "_orbitalCount", 3);
            Set(InvestmentSuitManager.Instance, "_investedMinerals", 9);
            Ball.instance.transform.position = Prompt("Sherpa_Startled").transform.position;
            Press();
            Assert.False(Guide.Sleeping);
            Assert.Equal("npc_sherpa", Sprite("_bodySprite"));
            Assert.False(((ParticleSystem)Get(Guide, "_sleepingParticles")).isPlaying);
            Assert.True(LoadoutUI.Instance.IsDisabled);

            // Three more presses, three seconds apart, run the conversation to its end.
            for (int i = 0; i < 3; i++)
            {
                Seconds(3f);
                Press();
            }
            Frames(1);
            Assert.False(Prompt("Sherpa_Startled").gameObject.activeSelf || Ball.instance.gameObject.activeSelf);
            // The talk ends with the ball and prompt hidden and hearts raised from 1 to 3, with
            // one HeartPickup sound and a particle effect at the ball.
            Assert.Equal(3, HeartManager.instance.NumHearts);
            Assert.Equal(1, Played("HeartPickup"));
            Assert.Equal(Ball.instance.transform.position, Object.FindObjectsOfType<ParticleSystem>().Last().transform.position);
            Seconds(1.55f);
            UpgradePickup gift = Object.FindObjectOfType<UpgradePickup>();
            // 1.55 seconds later the gift is a heart fragment with Uses -1 placed on the guide,
            // and its collider is still off, so it cannot be collected yet.
            Assert.Equal((UpgradeType.HeartFragment, -1), (gift.AssociatedUpgrade.Type, gift.AssociatedUpgrade.Uses));
            Assert.True(gift._playShortFanfare);
            Assert.Equal(Guide.transform.position, gift.transform.position);
            Assert.False(gift.GetComponent<Collider2D>().enabled);
            Assert.Equal("environment_camp_backpack", Sprite("_sherpaBackpack"));

            Seconds(0.55f);
            Assert.True(gift.GetComponent<Collider2D>().enabled);
            // After another 0.55 seconds the collider is on and the three orbitals are spent:
            // three SpentMineral clones appear, the score falls from 4 to 1 and investments are
            // emptied.
            Assert.Equal(0, OrbitalContainer.Instance.OrbitalCount);
            Assert.Equal(3, Object.FindObjectsOfType<tk2dSprite>().Count(s => s.transform.parent != null && s.transform.parent.name == "SpentMineral(Clone)"));
            Assert.Equal((1, 0), (MineralScoreManager.Instance.MineralScore, InvestmentSuitManager.Instance.InvestedMinerals));
            Seconds(0.8f);
            Assert.True(Ball.instance.gameObject.activeSelf);
            // The clear is now recorded in the run data and already written to the save file, the
            // fragment is active, and the pickup is destroyed.
            Assert.True(VerticalWorldState.instance._currentRunStats.CurrentRunData.HasClearedBasecamp);
            Assert.True(((SaveDataV7)TSSaveDataVersioned.Deserialize(File.ReadAllBytes(SaveFile)))._hasClearedBasecamp);
            Assert.Contains(UpgradeManager.Instance.ActiveUpgrades, u => u.Type == UpgradeType.HeartFragment);
            Assert.True(gift == null);
            Seconds(1f);
            Assert.False(LoadoutUI.Instance.IsDisabled);
        }

        [Fact]
        public void OnceTheCampIsClearedTheGuideIsAwakeWithSmallTalk()
        {
            PersistentGameManager manager = Boot();
            manager.SetHasClearedBasecamp(true);
            manager.Save();
            EngineLoop.Reset();
            Boot();
            Assert.False(Guide.Sleeping);
            Assert.Equal(("npc_sherpa", "environment_camp_backpack"), (Sprite("_bodySprite"), Sprite("_sherpaBackpack")));
            Assert.Null(Prompt("Sherpa_Startled"));
            Assert.Single(Object.FindObjectsOfType<InteractiveDialoguePrompt>(), p => p.name.StartsWith("InteractiveDialogue_Basecamp_Sherpa_Chat_"));
        }
    }
}
