/*
 * Puts the ball onto pickups and hazards and checks hearts, sounds, effects, the HUD and the UI.
 * The cases are heart and token pickups, lava, a web, a button that hides holes, fall-in-hole
 * damage and a help bubble. BallAt moves the ball and runs frames, so trigger contacts have
 * happened before each check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class PickupTests : EngineTest
    {
        /// <summary>
        /// Places the ball and runs the given number of frames, one by default.
        /// </summary>
        private static void BallAt(Vector3 position, int frames = 1)
        {
            Ball.instance.transform.position = position;
            Frames(frames);
        }

        [Fact]
        public void TheBallOnTheBarCollectsAHeartOnce()
        {
            Boot();
            GameObject heart = Box("heart", new Vector3(0f, 500f, 0f), Vector2.one * 20f, "Default", typeof(HeartPickup));
            GameObject shadow = Activate(Make("shadow", null));
            Set(Set(Set(heart.GetComponent<HeartPickup>(), "_shadow", shadow), "_cost", 4), "_description", "A heart");
            Activate(heart);
            Assert.Equal((4, "A heart"), (heart.GetComponent<HeartPickup>().Cost(), heart.GetComponent<HeartPickup>().Description()));
            // While the ball is knocked up into flight, touching the heart does not collect it.
            // After ResetStateNewMountain, the same contact does.
            Ball.instance.BeginFlightKnockup();
            BallAt(heart.transform.position, 2);
            Assert.True(heart != null);

            Ball.instance.ResetStateNewMountain();
            Frames(2);
            // Collecting the heart destroys it and its shadow, shows four hearts on the HUD and
            // plays the sound once. It also spawns an effect at the heart's spot, which is gone
            // within 1.5 s.
            Assert.True(heart == null && shadow == null);
            Assert.Equal(4, HeartManager.instance.NumHearts);
            Assert.Equal(4, Object.FindObjectOfType<HeartHUD>().transform.Cast<Transform>().Count(t => t.name.StartsWith("Heart") && t.gameObject.activeSelf));
            Assert.Equal(1, Played("HeartPickup"));
            GameObject fx = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "HeartPickupFX(Clone)").gameObject;
            Assert.Equal(new Vector3(0f, 500f, 0f), fx.transform.position);
            Seconds(1.5f);
            Assert.True(fx == null);
        }

        [Fact]
        public void TokensTakeTheirColourFromTheIndexAndTellTheUi()
        {
            Boot();
            McGuffinPickup token = Activate(Box("token", new Vector3(0f, 500f, 0f), Vector2.one * 20f, "Default", typeof(tk2dSprite), typeof(McGuffinPickup))).GetComponent<McGuffinPickup>();
            string[] colours = { "mcguffin_red", "mcguffin_yellow", "mcguffin_green", "mcguffin_blue", "mcguffin_purple" };
            for (int i = 0; i < 5; i++)
            {
                // Indices 0–4 give red, yellow, green, blue and purple in that order.
                token.McGuffinIndex = i;
                Assert.Equal(colours[i], token.GetComponent<tk2dSprite>().CurrentSpriteName);
            }
            token.McGuffinIndex = 2;
            // Index 7 is out of range: it logs a message and leaves the sprite on the previous
            // green.
            token.McGuffinIndex = 7;
            Assert.Equal("mcguffin_green", token.GetComponent<tk2dSprite>().CurrentSpriteName);
            Assert.Contains(Log, l => l.message == "Unexpected mcguffin index!");
            token.McGuffinIndex = 3;
            // Collecting the token at index 3 marks only that slot in the UI.
            BallAt(token.transform.position, 2);
            Assert.True(token == null);
            Assert.True(McGuffinUI.Instance.IsCollected(3));
            Assert.False(McGuffinUI.Instance.IsCollected(2));
            Assert.Equal(1, Played("McGuffinPickup"));
        }

        [Fact]
        public void LavaBurnsTheBallWhileItStaysAndAnObscuredHoleRemovesItself()
        {
            Boot();
            // Ten hearts: the first frame on the lava takes one, and each of three more frames
            // takes one, so 9 and then 6. Off the lava the count holds.
            HeartManager.instance.ResetNumHearts(10);
            Activate(Box("lava", new Vector3(0f, 500f, 0f), Vector2.one * 20f, "Default", typeof(BubblingLavaHole)));
            // The hidden hole shares its spot with a cover on the ObscureBall layer, and it is
            // gone by the time the ball leaves the other lava.
            GameObject cover = Box("cover", new Vector3(200f, 500f, 0f), Vector2.one * 20f);
            cover.layer = LayerMask.NameToLayer("ObscureBall");
            GameObject hidden = Activate(Box("hidden lava", new Vector3(200f, 500f, 0f), Vector2.one * 20f, "Default", typeof(BubblingLavaHole)));
            Activate(cover);
            BallAt(new Vector3(0f, 500f, 0f));
            Assert.Equal(9, HeartManager.instance.NumHearts);
            Frames(3);
            Assert.Equal(6, HeartManager.instance.NumHearts);
            BallAt(new Vector3(0f, 0f, 0f), 2);
            Assert.Equal(6, HeartManager.instance.NumHearts);
            Assert.True(hidden == null);
        }

        [Fact]
        public void TheWebCatchesTheBallHoldsItAndRearmsAfterItLeaves()
        {
            Boot();
            GameObject web = Activate(Box("web", new Vector3(30f, 600f, 0f), Vector2.one * 20f, "Default", typeof(Web)));
            // The ball's z is −2 before it enters. The web keeps that z while snapping x and y to
            // its own centre.
            Ball.instance.transform.SetPosZ(-2f);
            BallAt(new Vector3(25f, 605f, -2f));
            Assert.Equal(new Vector3(30f, 600f, -2f), Ball.instance.transform.position);
            // While the ball is held, the bar cannot be controlled and the ball is kinematic.
            // After 0.25 s the bar has moved to the web's height of 600, and both are released.
            Assert.False(FullWidthBarController.instance._controllable);
            Assert.True(Ball.instance._rigidbody2D.isKinematic);
            Seconds(0.25f);
            Assert.Equal(600f, FullWidthBarController.instance.transform.position.y);
            Assert.True(FullWidthBarController.instance._controllable && !Ball.instance._rigidbody2D.isKinematic);

            // Right after the ball leaves, the web lets it pass at x 25. After 0.6 s away, the web
            // catches it again.
            BallAt(Vector3.zero);
            BallAt(new Vector3(25f, 605f, 0f));
            Assert.Equal(25f, Ball.instance.transform.position.x);
            BallAt(Vector3.zero);
            Seconds(0.6f);
            BallAt(new Vector3(25f, 605f, 0f));
            Assert.Equal(30f, Ball.instance.transform.position.x);
        }

        [Fact]
        public void TheButtonHidesTheHolesUntilItsFlashesEnd()
        {
            Boot();
            GameObject up = Activate(Make("up", null)), down = Activate(Make("down", null)), hole = Activate(Make("hole", null));
            GameObject button = Box("button", new Vector3(0f, 500f, 0f), Vector2.one * 20f, "Default", typeof(DisableHolesButton));
            Set(Set(Set(button.GetComponent<DisableHolesButton>(), "buttonUp", up), "buttonDown", down), "hideyHoles", new[] { hole, null });
            Activate(button);
            // A press hides the holes and swaps the up graphic for the down one. Leaving shows up
            // again, and by 0.55 s down is showing once more as the flashes run.
            BallAt(button.transform.position, 2);
            Assert.False(hole.activeSelf || up.activeSelf);
            Assert.True(down.activeSelf);
            BallAt(Vector3.zero, 2);
            Assert.True(up.activeSelf);
            Seconds(0.55f);
            Assert.True(down.activeSelf && !up.activeSelf);
            // The holes are still hidden about 3.1 s after leaving and are back by 3.9 s.
            Seconds(2.55f);
            Assert.False(hole.activeSelf);
            // Each of the 28 waits ends on the frame after its time, so the flashes run a little past 3.25 s.
            Seconds(0.8f);
            Assert.True(hole.activeSelf);

            // Back on the button before the flashes end: the holes stay hidden while the ball rests there.
            BallAt(button.transform.position, 2);
            BallAt(Vector3.zero, 2);
            Seconds(1f);
            BallAt(button.transform.position, 2);
            // The ball rests on the button for three seconds, past where the first flashes ended.
            Seconds(3f);
            Assert.False(hole.activeSelf || up.activeSelf);
        }

        [Fact]
        public void AFallIntoAHoleHurtsShakesSoundsAndRumbles()
        {
            Boot();
            // Rumble is set to full strength before the hits.
            PersistentGameManager.Instance.SetSavedRumbleModifier(1f);
            FallInHoleCinematicTransform fall = Activate(Make("fall", null, typeof(FallInHoleCinematicTransform))).GetComponent<FallInHoleCinematicTransform>();
            // Any parameter hurts, shakes the camera with the Damage preset, plays the klunk and
            // rumbles for under 0.3 s.
            fall.HitPointShake("SHAKE");
            Assert.Equal(3, HeartManager.instance.NumHearts);
            Assert.Equal(("Damage", 1), (Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.LastPreset, Played("FallSequenceKlunk")));
            Assert.True(RumbleManager.Instance.IsRumbling);
            Seconds(0.3f);
            Assert.False(RumbleManager.Instance.IsRumbling);

            // TAKE_DAMAGE_PARAM also adds the heartbreak overlay under the resolution adjuster.
            fall.HitPointShake(FallInHoleCinematicTransform.TAKE_DAMAGE_PARAM);
            Assert.Equal(2, HeartManager.instance.NumHearts);
            PoisoHeartbreakOverlayFX overlay = Assert.Single(ResolutionAdjuster.Instance.GetComponentsInChildren<PoisoHeartbreakOverlayFX>(), o => o.name == "HoleHeartBreakFX(Clone)");
            Image image = overlay.GetComponent<Image>();
            // The overlay scales in by about 1.05 s while partly faded. It still exists at 1.45 s
            // and is gone by 1.6 s.
            Seconds(0.25f);
            Assert.NotEqual(Vector3.one, overlay.transform.localScale);
            Seconds(0.8f);
            Assert.Equal(Vector3.one, overlay.transform.localScale);
            Assert.InRange(image.color.a, 0.1f, 0.9f);
            Seconds(0.4f);
            Assert.True(overlay != null);
            Seconds(0.15f);
            Assert.True(overlay == null);
            // The flag is set on a new PoisonBlob, yet the next hit shows the skull overlay, so
            // the flag is shared across instances. It is set back to false straight after the hit.
            Set(new PoisonBlob(), "_playerIsPoisoned", true);
            fall.HitPointShake(FallInHoleCinematicTransform.TAKE_DAMAGE_PARAM);
            Set(new PoisonBlob(), "_playerIsPoisoned", false);
            Assert.Single(ResolutionAdjuster.Instance.GetComponentsInChildren<PoisoHeartbreakOverlayFX>(), o => o.name == "HoleSkullAndCrossbonesFX(Clone)");
            // Three hits give three klunks.
            Assert.Equal(3, Played("FallSequenceKlunk"));
        }

        [Fact]
        public void TheHelpBubbleShowsAfterEnoughTriesAndHidesAfterItsReadTime()
        {
            Boot();
            GameObject bubble = Activate(Make("bubble", null));
            GameObject chat = Box("chat", new Vector3(0f, 500f, 0f), Vector2.one * 20f, "Default", typeof(HelloChat));
            // The bubble needs two attempts before it helps and has a 1 s read time.
            Set(Set(Set(chat.GetComponent<HelloChat>(), "_speechBubble", bubble), "_attemptsBeforeHelp", 2), "_readTime", 1f);
            Activate(chat);
            Frames(1);
            Assert.False(bubble.activeSelf);
            BallAt(chat.transform.position);
            BallAt(Vector3.zero);
            Assert.False(bubble.activeSelf);
            // The second entry onto the chat shows the bubble, and 1.05 s later it is hidden
            // again.
            BallAt(chat.transform.position);
            Assert.True(bubble.activeSelf);
            Seconds(1.05f);
            Assert.False(bubble.activeSelf);
        }
    }
}
