/*
 * Drives the persistent game manager through whole boots: first readiness and save, replacing an
 * unreadable save, round-tripping progress and settings, the local score table, clearing the save,
 * overlay pauses and the idle demo. Tests that need a reboot keep one order: change state, Save,
 * EngineLoop.Reset, then Boot again and read the values back. Stored reads the save file from disk
 * on each call, so it sees exactly what has been written so far, and it assumes that data is
 * SaveDataV7.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class BootTests : EngineTest
    {
        /// <summary>
        /// A null from Deserialize casts to null and then fails on the field access, so an
        /// unreadable file fails the test here rather than at an assertion.
        /// </summary>
        private SaveDataV7 Stored() => (SaveDataV7)TSSaveDataVersioned.Deserialize(File.ReadAllBytes(SaveFile));

        [Fact]
        public void FirstBootWritesAFreshSaveAndTheWorldPlays()
        {
            Start();
            // Readiness comes between 0.9 and 2.0 seconds after Start: not yet at 0.9, done after
            // a further 1.1.
            Seconds(0.9f);
            Assert.False(PersistentGameManager.Instance.IsReady);
            Seconds(1.1f);

            PersistentGameManager manager = PersistentGameManager.Instance;
            Assert.True(manager.IsReady);
            Assert.Equal(GameState.Playing, manager.CurrentState);
            Assert.Equal(VerticalWorld, SceneManager.GetActiveScene().name);
            // A fresh save starts at full music volume, and the stored player id is the same
            // non-empty id the manager returns.
            Assert.Equal(1f, Stored()._musicVolume);
            Assert.Equal(manager.GetPlayerGUID(), Stored()._playerGUID);
            Assert.NotEmpty(manager.GetPlayerGUID());
            Assert.Empty(manager.GetLocalScores());
        }

        [Fact]
        public void AnUnreadableSaveIsReplacedByAFreshOneAtOnce()
        {
            Boot();
            EngineLoop.Reset();
            // The valid save from the first Boot is overwritten with JSON holding only a version
            // field, so the second boot has to read bad data.
            File.WriteAllText(SaveFile, "{\"_version\": 3}");
            PersistentGameManager manager = Boot();

            Assert.True(manager.IsReady);
            // Straight after this boot the file already holds the manager's id, so the bad file
            // was replaced during boot rather than at a later save.
            Assert.Equal(manager.GetPlayerGUID(), Stored()._playerGUID);
            // Deserialize gives null for bytes it cannot read instead of throwing.
            Assert.Null(TSSaveDataVersioned.Deserialize(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void ProgressAndSettingsSurviveASaveAndABoot()
        {
            PersistentGameManager manager = Boot();
            Assert.True(manager.ShouldShowIntroAnimation());
            manager.SetTutorialProgress(TutorialProgress.UnlockedKillEnemies);
            Assert.True(manager.HasClearedTutorialBiomes(Biome.UnlockingKillEnemies));
            // With several biomes, all of them must be cleared: the night intro is not cleared at
            // this progress, while Forest already counts as cleared.
            Assert.False(manager.HasClearedTutorialBiomes(Biome.UnlockingKillEnemies, Biome.TutorialNightIntro));
            Assert.True(manager.HasClearedTutorialBiomes(Biome.Forest));
            manager.SetTutorialProgress(TutorialProgress.CompletedNightIntro);
            // A fresh save shows the intro animation, and it stops once the night intro is
            // completed.
            Assert.False(manager.ShouldShowIntroAnimation());
            manager.SetPlayerHasReachedCamp(Biome.PostJungleCamp);
            // Forest is not a camp, so this call logs the unhandled camp biome error checked after
            // the reboot and marks no camp, as the PostForestCamp check confirms.
            manager.SetPlayerHasReachedCamp(Biome.Forest);
            manager.SetHasClearedKillEnemiesZone(true);
            manager.SetHasClearedBasecamp(true);
            manager.SetPickedUpMineral();
            manager.SetSpentMineral();
            manager.SetPlantedCheckpointInNightBiome();
            manager.IncrementCumulativeDeaths();
            manager.IncrementCumulativeDeaths();
            manager.SetHighestClimb(1234);
            manager.SetCurrentMissionState(MissionState.Engaged);
            // Returns the new mission number: 0 becomes 1.
            Assert.Equal(1, manager.IncrementCurrentMissionNumber());
            manager.SetSavedMusicVolume(0.25f);
            manager.SetSavedSFXVolume(0.5f);
            manager.SetSavedRumbleModifier(0.75f);
            manager.SetSavedDeadZones(0.2f);
            manager.SetSavedRunTimer(true);
            manager.SetPlayerGUID("player");
            manager.UpdatePlantedUpgradeFlag(UpgradeType.Shotgun);
            // Only Shotgun and Jump come back as planted flags, so the Checkpoint call adds
            // nothing to them.
            manager.UpdatePlantedUpgradeFlag(UpgradeType.Checkpoint);
            manager.UpdatePlantedUpgradeFlag(UpgradeType.Jump);
            manager.Save();

            EngineLoop.Reset();
            manager = Boot();
            Assert.True(manager.HasClearedTutorialBiomes(Biome.UnlockingKillEnemies, Biome.TutorialNightIntro));
            Assert.True(manager.HasReachedCamp(Biome.PostJungleCamp));
            Assert.False(manager.HasReachedCamp(Biome.PostForestCamp));
            Assert.Contains(Log, l => l.type == LogType.Error && l.message.Contains("unhandled camp biome"));
            Assert.True(manager.HasClearedKillEnemiesZone() && manager.GetHasClearedBasecamp());
            Assert.True(manager.HasPickedUpMineralBefore() && manager.HasSpentMineral() && manager.HasPlantedCheckpointInNightBiome());
            Assert.Equal(2, manager.GetCumulativeDeaths());
            Assert.Equal(1234, manager.GetHighestClimb());
            Assert.Equal(MissionState.Engaged, manager.GetCurrentMissionState());
            Assert.Equal(1, manager.GetCurrentMissionNumber());
            Assert.Equal((0.25f, 0.5f, 0.75f, 0.2f), (manager.GetSavedMusicVolume(), manager.GetSavedSFXVolume(), manager.GetSavedRumbleModifier(), manager.GetSavedDeadZones()));
            Assert.True(manager.GetSavedRunTimer());
            Assert.Equal("player", manager.GetPlayerGUID());
            Assert.Equal(GameUpgradeTypeFlags.Shotgun | GameUpgradeTypeFlags.Jump, manager.SaveDataVersioned._plantedUpgrades);
            // Both masks are 7, which has the three low bits set.
            Assert.Equal(7, PersistentGameManager.CampProgressMaskForAllCamps());
            Assert.Equal(7, PersistentGameManager.TeleporterProgressMaskForAllTeleporters());
        }

        [Fact]
        public void LocalHighScoresKeepTheBestEightHighestFirst()
        {
            PersistentGameManager manager = Boot();
            // Nine scores go in and the lowest, 10, drops off, leaving eight ordered highest
            // first.
            foreach (int score in new[] { 50, 10, 90, 30, 70, 20, 80, 40, 60 })
                manager.SubmitLocalScore(new TSLocalScore { score = score });
            Assert.Equal(new[] { 90, 80, 70, 60, 50, 40, 30, 20 }, manager.GetLocalScores().Select(s => s.score));
            // 5 is below the last kept score of 20, so the table does not change.
            manager.SubmitLocalScore(new TSLocalScore { score = 5 });
            Assert.Equal(20, manager.GetLocalScores().Last().score);
        }

        [Fact]
        public void ClearingTheSaveKeepsThePlayersSettingsAndReloadsTheWorld()
        {
            PersistentGameManager manager = Boot();
            string guid = manager.GetPlayerGUID();
            manager.SetSavedRumbleModifier(0.5f);
            manager.SetSavedMusicVolume(0.1f);
            manager.SetHighestClimb(99);
            manager.SetPlayerHasReachedCamp(Biome.PostDesertCamp);
            manager.UpdatePlantedUpgradeFlag(UpgradeType.Bomb);
            manager.SubmitLocalScore(new TSLocalScore { score = 7 });
            MusicManager.Instance.ChangeBiome(Biome.Forest);
            AmbienceMixerManager.Instance.ChangeBiome(Biome.Forest);
            VerticalWorldState world = VerticalWorldState.instance;

            manager.ClearSaveDataAndQuit();
            Frames(2);
            Assert.DoesNotContain(MusicManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
            Assert.Equal(Biome.None, AmbienceMixerManager.Instance.CurrentBiome);
            // Unity's overloaded equality makes a destroyed object compare equal to null, which
            // Assert.Null would not detect: the old world is gone and a new instance exists.
            Assert.True(world == null);
            Assert.NotNull(VerticalWorldState.instance);
            SaveDataV7 stored = Stored();
            // Progress and music volume return to fresh values (climb 0, no camps, volume 1),
            // while the id, rumble 0.5, the Bomb flag and the score of 7 are kept.
            Assert.Equal((0, 0f, 1f), (stored._localHighestClimb, (float)stored._campProgress, stored._musicVolume));
            Assert.Equal((guid, 0.5f, GameUpgradeTypeFlags.Bomb, 7), (stored._playerGUID, stored._rumbleModifier, stored._plantedUpgrades, stored._localHighScores[0].score));

            // ResetSaveData goes further than the clear: it gives a new id, no scores and a rumble
            // of 0.
            manager.ResetSaveData();
            Assert.NotEqual(guid, Stored()._playerGUID);
            Assert.Empty(Stored()._localHighScores);
            Assert.Equal(0f, Stored()._rumbleModifier);
        }

        [Fact]
        public void OverlayAndBackgroundEventsPauseTheGameInTheWorld()
        {
            PersistentGameManager manager = Boot();
            // If an overlay opens and closes while FadeOut is in effect, the game is still running
            // after the fade back in.
            FadeImage.instance.FadeOut(0f);
            CrossPlatform.Platform.OnOverlayEvent(true);
            CrossPlatform.Platform.OnOverlayEvent(false);
            FadeImage.instance.FadeIn(0.5f);
            Seconds(1f);
            Assert.False(manager.IsPaused());

            FadeImage.instance.FadeOut(0f);
            // If the overlay is still open when the fade ends, the game pauses only after FadeIn
            // completes, not within two frames, and the options menu is left at its main state.
            CrossPlatform.Platform.OnOverlayEvent(true);
            Frames(2);
            Assert.False(manager.IsPaused());
            FadeImage.instance.FadeIn(0.5f);
            Seconds(1f);
            Assert.True(manager.IsPaused());
            Assert.Equal(OptionsState.Main, OptionsRadial.Instance.MenuState);

            // Going to the background pauses all audio through AudioListener.pause, and returning
            // resumes it, with no frames in between.
            CrossPlatform.Platform.OnBackgroundEvent(true);
            Assert.True(AudioListener.pause);
            CrossPlatform.Platform.OnBackgroundEvent(false);
            Assert.False(AudioListener.pause);
        }

        [Fact]
        public void TheIdleDemoResetsTheSaveAndRestartsTheWorld()
        {
            PersistentGameManager manager = Boot();
            string guid = manager.GetPlayerGUID();
            // Set writes the private timeout field by name, giving the demo a 2 second limit.
            Set(manager.gameObject.AddComponent<IdleResetDemo>(), "_timeoutDuration", 2f);
            MusicManager.Instance.ChangeBiome(Biome.Forest);
            SFXManager.Instance.GetComponentsInChildren<AudioSource>().ToList().ForEach(s => s.Play());
            manager.CurrentState = GameState.Intro;
            // At 1.9 seconds the id is unchanged. By 2.1 the save is reset with a new id, the
            // state is Playing, all audio is stopped and build index 1 is active.
            Seconds(1.9f);
            Assert.Equal(guid, manager.GetPlayerGUID());

            Seconds(0.2f);
            Assert.NotEqual(guid, manager.GetPlayerGUID());
            Assert.Equal(GameState.Playing, manager.CurrentState);
            Assert.Equal(Biome.None, MusicManager.Instance.CurrentBiome);
            Assert.DoesNotContain(SFXManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
