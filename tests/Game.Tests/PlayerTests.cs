/*
 * Checks debug helpers and player-side systems on the booted engine: debug toggles and presets,
 * the boss test loadout, the metronome pause, world regeneration, the end-game flight and the
 * speed test component. Each test sets component fields directly, then steps simulated time with
 * Frames and Seconds, so every assertion reads state after a known delay. Singletons are reached
 * through their static instance members throughout.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class PlayerTests : EngineTest
    {
        [Fact]
        public void DebugTogglesAndResetsSetTheirFlagsButAPlayerBuildIgnoresThem()
        {
            Boot();
            DebugHelper debug = DebugHelper.Instance;
            // The toggles flip the raw fields, but the public properties read false in a player
            // build, so both views are asserted.
            debug.ToggleGodMode();
            debug.ToggleAllSuits();
            debug._debugUpgradeType = UpgradeType.Bomb;
            Assert.True(debug._godMode && debug._startWithAllSuits);
            Assert.False(debug.GodMode || debug.StartWithAllSuits || debug.ForceEnableAllActiveObjects || debug.ForceSkipIntroMountain
                || debug.UseDebugHeartCount || debug.ForceToggleLoadout);
            // The debug upgrade and aura properties likewise report None, even though the raw
            // upgrade field was set to Bomb.
            Assert.Equal((UpgradeType.None, AuraType.None), (debug.DebugUpgradeType, debug.DebugAuraType));

            // This preset turns on god mode, forest start, room gizmos and intro skipping
            // together.
            debug.GregLabsDebugReset();
            Assert.True(debug._godMode && debug._startInForest && debug._showRoomObjectGizmo && debug._forceSkipIntroMountain);
            // A non-default heart count is set so that Reset can be seen restoring it to 3.
            debug._customNumStartingHearts = 9;
            debug.Reset();
            Assert.False(debug._godMode || debug._startInForest || debug._showRoomObjectGizmo || debug._startWithAllSuits);
            Assert.Equal((UpgradeType.None, 3), (debug._debugUpgradeType, debug._customNumStartingHearts));
            // The second preset runs after Reset, so god mode stays off and only its own flags are
            // set.
            debug.BeneDebugReset();
            Assert.True(debug._forceSkipIntroMountain && debug._forceShowCursor && debug._skipIntroResourceFeedback);
            Assert.False(debug._godMode);
        }

        [Fact]
        public void TheBossTestStateAddsHeartsUpgradesAndMinerals()
        {
            Boot();
            // Hearts, distinct upgrade types and minerals come out random within ranges, so bounds
            // are asserted rather than exact values.
            DebugHelper.Instance.SetUpBossTestItemState();
            Assert.InRange(HeartManager.instance.NumHearts, 5, 7);
            Assert.Equal(3, UpgradeManager.Instance.ActiveUpgrades.Select(u => u.Type).Distinct().Count());
            Assert.InRange(MineralScoreManager.Instance.MineralScore, 10, 49);

            // A second call with all suits on leaves exactly three upgrades, and the mineral
            // bounds are those of the first call doubled, 20 to 98.
            DebugHelper.Instance._startWithAllSuits = true;
            DebugHelper.Instance.SetUpBossTestItemState();
            Assert.Equal(3, UpgradeManager.Instance.ActiveUpgrades.Count);
            Assert.InRange(MineralScoreManager.Instance.MineralScore, 20, 98);

            // Granted until every plantable type is active, the sets never hold None.
            for (int i = 0; i < 10; i++)
                UpgradeManager.Instance.GrantRandomUpgradeSetForTestingBoss();
            Assert.DoesNotContain(UpgradeManager.Instance.ActiveUpgrades, u => u.Type == UpgradeType.None);
        }

        [Fact]
        public void TheMetronomesStopLiftsTheSeedOffAndItsStartPutsItBack()
        {
            Boot();
            // With this flag set, stopping the metronome sets IsMoving and hides the seed, its
            // ripples and both bar ends.
            DebugHelper.Instance._recordingMusicTransitions = true;
            Ball ball = Ball.instance;
            // The position and spin are set here so the start call's restoration of them can be
            // checked.
            ball.transform.position = new Vector3(5f, 100f, 0f);
            ball._rigidbody2D.angularVelocity = 90f;
            ball._waterRippleParticles.Play();

            MusicMetronome.Instance.StopMetronome();
            Assert.True(DebugHelper.Instance.IsMoving);
            Assert.False(ball.gameObject.activeSelf || ball._waterRippleParticles.isPlaying);
            Assert.False(FullWidthBarController.instance._leftTransform.gameObject.activeSelf || FullWidthBarController.instance._rightTransform.gameObject.activeSelf);

            // The seed is moved and stopped while hidden. Starting the metronome must restore the
            // values it had at stop, not keep these.
            ball.transform.position = new Vector3(50f, 900f, 0f);
            ball._rigidbody2D.angularVelocity = 0f;
            MusicMetronome.Instance.StartMetronome();
            Assert.False(DebugHelper.Instance.IsMoving);
            Assert.True(ball.gameObject.activeSelf && FullWidthBarController.instance._rightTransform.gameObject.activeSelf);
            Assert.Equal(new Vector3(5f, 100f, 0f), ball.transform.position);
            Assert.Equal(90f, ball._rigidbody2D.angularVelocity);
        }

        [Fact]
        public void RegenWorldReloadsTheActiveScene()
        {
            Boot();
            VerticalWorldState world = VerticalWorldState.instance;
            // The reload completes a frame later. After that the old world object compares equal
            // to null, as destroyed engine objects do, and a new instance exists.
            DebugHelper.Instance.RegenWorld();
            Frames(1);
            Assert.True(world == null);
            Assert.NotNull(VerticalWorldState.instance);
            Assert.Equal(VerticalWorld, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void EndGameFlightStartsAtTheSummitAndLandsTheSeedOverTheForest()
        {
            Boot();
            // The ball and bar are deactivated first, so SetupFlying itself must reactivate the
            // seed in flight.
            PlayerState.instance.DeactivateBallAndBar();
            Ball ball = Ball.instance;
            EndGameFlying.Instance.SetupFlying();

            // The flight rig sits at 40000. The seed sits at 6000 with the bar 22 below it, and
            // the bar's minimum is 0. The camera sits at the rig's height with z −10.
            Assert.Equal(new Vector3(0f, 40000f, 0f), EndGameFlying.Instance.transform.position);
            Assert.True(ball.gameObject.activeSelf && ball.IsFlying && !ball.IsOnBar);
            Assert.Equal(6000f, ball.transform.position.y);
            Assert.Equal(6000f - 22f, FullWidthBarController.instance.transform.position.y);
            Assert.Equal(0f, FullWidthBarController.instance.MinY);
            Assert.Equal(new Vector3(0f, 40000f, -10f), ProCamera2D.Instance.transform.position);

            // With the fly sprite above the rig, the bar stays hidden for about two seconds: it is
            // inactive at 1.9 s and active again by 2.1 s.
            ball._flySprite.transform.SetPosY(50000f);
            Seconds(1.9f);
            Assert.False(FullWidthBarController.instance.gameObject.activeSelf);
            Assert.False(ball.ForceStopModifyingYWhileFlying);
            Seconds(0.2f);
            Assert.True(FullWidthBarController.instance.gameObject.activeSelf);

            // Once the sprite dips below the camera height, the force-stop flag is set and the
            // sprite's y follows the camera: 40000 now, then 30000 after the instant camera move.
            ball._flySprite.transform.SetPosY(39000f);
            Frames(1);
            Assert.True(ball.ForceStopModifyingYWhileFlying);
            Assert.Equal(40000f, ball._flySprite.transform.position.y);
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(new Vector2(0f, 30000f));
            Frames(1);
            Assert.Equal(30000f, ball._flySprite.transform.position.y);

            EndGameFlying.Instance.DisableFlying();
            Assert.False(EndGameFlying.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void SpeedTestClampsTheSpinAndMeasuresOneSecondAfterAKeyPress()
        {
            Boot();
            Ball ball = Ball.instance;
            // The tester is built inactive so its terminal velocity can be set before it first
            // runs.
            GameObject tester = Make("SpeedTest", null, typeof(SpeedTest));
            Set(tester.GetComponent<SpeedTest>(), "terminalVelocity", 720f);
            Activate(tester);
            // A spin past 720 in either direction is clamped to ±720 within a frame or two.
            ball._rigidbody2D.angularVelocity = 900f;
            Frames(2);
            Assert.Equal(720f, ball._rigidbody2D.angularVelocity);
            ball._rigidbody2D.angularVelocity = -900f;
            Frames(1);
            Assert.Equal(-720f, ball._rigidbody2D.angularVelocity);

            // A key press starts the measurement. The seed then climbs 2 units per frame for 70
            // frames, and after another press 1.5 s pass so the one-second window closes. The
            // expected value is about 120, which is 2 units at about 60 simulated frames per
            // second.
            ball.transform.position = Vector3.zero;
            Input.anyKeyDown = true;
            Frames(1);
            Input.anyKeyDown = false;
            for (int i = 0; i < 70; i++)
            {
                ball.transform.position += new Vector3(0f, 2f, 0f);
                Frames(1);
            }
            Input.anyKeyDown = true;
            Seconds(1.5f);
            string measured = Assert.Single(Log.Select(l => l.message), m => m.StartsWith("PIXELS PER SECOND: "));
            // Substring(19) skips the 19-character prefix "PIXELS PER SECOND: ".
            Assert.InRange(float.Parse(measured.Substring(19)), 118f, 122f);
        }
    }
}
