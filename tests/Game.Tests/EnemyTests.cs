/*
 * Runs worm enemies, the level laser, cannon bullets, vine weapons and the pollen gasser through
 * real frames, and checks their movement, colliders, damage and timing. The helpers build a worm
 * from a head child and private fields set by name, place a ten-unit enemy box on a chosen layer,
 * and read the head position and total body length back out. One helper waits for a point in the
 * worm's four-second cycle. Most tests call Boot first, so the ball, hearts, sound and camera
 * managers that the assertions read exist.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class EnemyTests : EngineTest
    {
        /// <summary>
        /// Builds the worm inactive, with its head as the first child. The dummy transform, max
        /// length and body vulnerability are set by field name before activation, so the worm
        /// starts up with them. GetChild(0) is the Head object made inside the chain, and it is
        /// positioned before the worm is activated.
        /// </summary>
        private static T Worm<T>(Vector3 head, float maxLength = 250f, bool bodyIsVulnerable = false) where T : WormBase
        {
            GameObject worm = Make(typeof(T).Name, null, typeof(T));
            Set(Set(Set(worm.GetComponent<T>(), "_dummyTransform", Activate(Make("Head", worm.transform)).transform), "_maxLength", maxLength), "_bodyIsVulnerable", bodyIsVulnerable);
            worm.transform.GetChild(0).position = head;
            return Activate(worm).GetComponent<T>();
        }

        /// <summary>
        /// The enemy is a 10x10 box on the given layer. The layer decides whether weapons treat it
        /// as a foe, as the vine test shows with Default against Enemy.
        /// </summary>
        private static Creature Enemy(Vector3 position, string layer, int health) =>
            Set(Activate(Box("creature", position, Vector2.one * 10f, layer, typeof(Creature))).GetComponent<Creature>(), "_health", health);

        /// <summary>
        /// The head is the private dummy transform that Worm created and placed, not the worm's own
        /// transform.
        /// </summary>
        private static Vector3 Head(WormBase worm) => ((Transform)Get(worm, "_dummyTransform")).position;

        private static float Length(WormBase worm)
        {
            // Sums the segment lengths. The inch-worm test uses this to see the body go from near
            // its 250 maximum down to about 140.
            return ((List<WormBodySegment>)Get(worm, "bodySegments")).Sum(s => s.length);
        }

        private static void UntilPhase(float from)
        {
            // Steps frame by frame until Time.time % 4 lies within 0.05 s after the given phase.
            // For example, from = 2.1 waits for a value between 2.1 and 2.15. A frame of about
            // 0.017 s is shorter than that 0.05 window, so some frame always lands inside it.
            while (Time.time % 4f < from || Time.time % 4f > from + 0.05f)
                Frames(1);
        }

        [Fact]
        public void TheInchWormInchesAndTurnsTowardsTheBallItCanSee()
        {
            Boot();
            // The ball sits 1000 units to the right of the head at the same height, in the worm's
            // line of sight.
            InchWorm worm = Set(Worm<InchWorm>(new Vector3(0f, 5000f, 0f), 250f, true), "_width", 24f);
            Set(worm, "_health", 4);
            Ball.instance.transform.position = new Vector3(1000f, 5000f, 0f);
            // Two consecutive frame steps are measured from phase 0.1, inside the moving part of
            // the cycle.
            UntilPhase(0.1f);
            Vector3 before = Head(worm);
            Frames(1);
            Vector3 step = Head(worm) - before;
            Frames(1);
            // At 100 a second, turning a degree a frame towards the ball.
            Assert.Equal(100f / 60f, step.magnitude, 3);
            Assert.Equal(1f, Vector2.Angle(step, Head(worm) - before - step), 2);
            Assert.True(Head(worm).x > before.x);
            // At phase 2.1 the body is stretched to between 195 and its 250 maximum. Over the next
            // 60 frames the head stays put while the body draws up to 135–150.
            UntilPhase(2.1f);
            Assert.InRange(Length(worm), 195f, 250f);
            before = Head(worm);
            Frames(60);
            Assert.Equal(before, Head(worm));
            Assert.InRange(Length(worm), 135f, 150f);

            // The body's boxes hurt the ball lying across it and take a bullet's hit for the worm.
            worm.GetPercentageBodyInfo(2.5f / ((List<WormCollider>)Get(worm, "colliders")).Count(c => c.ColliderObj.enabled), out Vector3 body, out _);
            // Two hearts left is the sign that the body box under the ball hurt it.
            Ball.instance.transform.position = body;
            Frames(1);
            Assert.Equal(2, HeartManager.instance.NumHearts);
            Ball.instance.transform.position = new Vector3(1000f, 5000f, 0f);
            // The bullet starts 60 above the body point and falls at 600 a second, so it reaches
            // the body in about 0.1 s, well inside the 0.2 s wait. Health goes from 4 to 3.
            GameObject bullet = Box("bullet", body + Vector3.up * 60f, Vector2.one * 4f, "Default", typeof(CannonBullet));
            Set(bullet.GetComponent<CannonBullet>(), "_data", new ProjectileData { _travelDir = Vector3.down, _speed = 600f, _lifespan = 5f, _hitsCreatures = true });
            Activate(bullet);
            Seconds(0.2f);
            Assert.Equal(3, worm.Health);

            // A tall wall 300 units to the right now cuts the worm off from the ball. The heading
            // at the head (percentage 0) then stays the same across 30 frames, so the worm no
            // longer turns toward the ball.
            Activate(Box("wall", new Vector3(300f, 5000f, 0f), new Vector2(20f, 2000f), "Wall"));
            UntilPhase(0.1f);
            worm.GetPercentageBodyInfo(0f, out _, out float heading);
            Frames(30);
            worm.GetPercentageBodyInfo(0f, out _, out float later);
            Assert.Equal(heading, later, 3);
        }

        [Fact]
        public void TheNinetyWormTurnsAtWallsToTheOpenSideAndCoversItsRunsWithColliders()
        {
            Boot();
            // A floor under the start and a wall at x 60 box the worm in, leaving the left side
            // open.
            Activate(Box("floor", new Vector3(0f, 4850f, 0f), new Vector2(400f, 20f), "Wall"));
            Activate(Box("left wall", new Vector3(60f, 4900f, 0f), new Vector2(20f, 400f), "Wall"));
            NinetyWorm worm = Worm<NinetyWorm>(new Vector3(0f, 5000f, 0f), 450f);
            // Pinning the turn time range and the desired time to 100 s keeps the worm's own timer
            // from turning it, so any turn in this test comes from a wall.
            Set(worm, "turnTimeRange", new Vector2(100f, 100f));
            Set(worm, "_currentDesiredTime", 100f);
            var colliders = (List<WormCollider>)Get(worm, "colliders");
            Assert.Equal(4, colliders.Count);
            Seconds(1f);
            Vector3 before = Head(worm);
            Frames(30);
            Vector3 step = Head(worm) - before;
            // Thirty frames later the head has moved more than 40 units left with no vertical
            // drift, which means it has turned toward the open side.
            Assert.True(step.x < -40f && Mathf.Abs(step.y) < 0.01f);

            // Only two boxes are enabled. The first is 30 tall and 100–115 long, lying along the
            // horizontal run at the head's height. The second is 30 wide and 35–45 tall, covering
            // the vertical run.
            BoxCollider2D[] boxes = colliders.Select(c => (BoxCollider2D)c.ColliderObj).ToArray();
            Assert.Equal(2, boxes.Count(b => b.enabled));
            Assert.Equal(30f, boxes[0].size.y, 1);
            Assert.InRange(boxes[0].size.x, 100f, 115f);
            Assert.Equal(30f, boxes[1].size.x, 1);
            Assert.InRange(boxes[1].size.y, 35f, 45f);
            Assert.Equal(Head(worm).y, boxes[0].transform.position.y, 1);
        }

        [Fact]
        public void WormWareRidesItsShareOfTheBodyAndFlashesWithTheWorm()
        {
            Boot();
            NinetyWorm worm = Worm<NinetyWorm>(new Vector3(0f, 5000f, 0f), 450f);
            Set(worm, "_currentDesiredTime", 100f);
            Set(worm, "_health", 5);
            GameObject ware = Make("ware", null, typeof(tk2dSprite), typeof(WormWare));
            // The ware is set to ride at the 0.5 share of the body.
            Set(Set(ware.GetComponent<WormWare>(), "worm", worm), "_positionPercentage", 0.5f);
            Activate(ware);
            Seconds(2f);
            // After two seconds the ware sits half the body length above the head and is turned to
            // 270 degrees. In other words, the body runs straight up and the ware is at its
            // midpoint.
            Assert.Equal(Head(worm).y + Length(worm) / 2f, ware.transform.position.y, 0);
            Assert.Equal(270f, ware.transform.eulerAngles.z, 1);

            // Damage tints the ware red at once, and 0.2 s later it is white again.
            worm.TakeDamage(1, true);
            Assert.Equal(Color.red, ware.GetComponent<tk2dSprite>().color);
            Seconds(0.2f);
            Assert.Equal(Color.white, ware.GetComponent<tk2dSprite>().color);
        }

        [Fact]
        public void TheLevelLaserCyclesWarnsFiresAndCutsAtWalls()
        {
            Boot();
            GameObject laser = Make("laser", null, typeof(LevelLaser));
            laser.layer = LayerMask.NameToLayer("Weapon");
            foreach (string part in new[] { "_justHangingOutLastObj", "_preLaserObj", "_laserObj" })
                Set(laser.GetComponent<LevelLaser>(), part, Make(part, laser.transform));
            GameObject[] parts = Enumerable.Range(0, 3).Select(i => laser.transform.GetChild(i).gameObject).ToArray();
            Activate(laser);
            Frames(1);
            // The idle wait is read after the first frame and lies between 1 and 3 s. The cycle
            // runs idle for that wait, warns for 1 s, fires for another wait, and then goes back
            // to idle.
            float wait = (float)Get(laser.GetComponent<LevelLaser>(), "_waitTime");
            Assert.InRange(wait, 1f, 3f);
            Assert.Equal((true, false, false), (parts[0].activeSelf, parts[1].activeSelf, parts[2].activeSelf));
            Seconds(wait + 0.05f);
            Assert.Equal((false, true, false), (parts[0].activeSelf, parts[1].activeSelf, parts[2].activeSelf));
            Seconds(1f);
            Assert.Equal((false, false, true), (parts[0].activeSelf, parts[1].activeSelf, parts[2].activeSelf));
            // Firing plays the start sound once and keeps the looping laser sound on. That sound
            // stops one frame after the cycle returns to idle.
            Assert.Equal(1, Played("LaserStart"));
            Assert.True(SFXManager.Instance._laserVector.IsPlaying);
            Seconds(wait);
            Assert.Equal((true, false, false), (parts[0].activeSelf, parts[1].activeSelf, parts[2].activeSelf));
            Frames(1);
            Assert.False(SFXManager.Instance._laserVector.IsPlaying);
            // StopBehavior turns off all three parts.
            laser.GetComponent<LevelLaser>().StopBehavior();
            Assert.DoesNotContain(parts, p => p.activeSelf);

            GameObject beam = Make("beam", null, typeof(BoxCollider2D), typeof(LevelLaserCollider));
            beam.transform.position = new Vector3(0f, 7000f, 0f);
            beam.GetComponent<BoxCollider2D>().isTrigger = true;
            LevelLaserCollider beamCollider = beam.GetComponent<LevelLaserCollider>();
            (beamCollider._maxDistance, beamCollider._stopOnWalls, beamCollider._handlesDamage, beamCollider._damage) = (1000f, true, true, 1);
            Activate(beam);
            Frames(1);
            // With nothing in the way, the x scale is 1000 / 16 = 62.5. The wall's near face is at
            // 330 − 10 = 320, which cuts the beam to 320 / 16 = 20.
            Assert.Equal(1000f / 16f, beam.transform.localScale.x);
            Activate(Box("wall", new Vector3(330f, 7000f, 0f), new Vector2(20f, 100f), "Wall"));
            Frames(1);
            Assert.Equal(20f, beam.transform.localScale.x, 3);
            // The ball at x 5 lies inside the beam and loses a heart within three frames.
            Ball.instance.transform.position = new Vector3(5f, 7000f, 0f);
            Frames(3);
            Assert.Equal(2, HeartManager.instance.NumHearts);
        }

        [Fact]
        public void CannonBulletsStopAtShieldsAndWallsButPassCreatures()
        {
            Boot();
            // Bullets start at x 0 on the row at y 8000. To the right there is a creature at 50
            // and then a shield at 100; to the left there is a wall at −50.
            GameObject shield = Activate(Box("shield", new Vector3(100f, 8000f, 0f), new Vector2(10f, 100f), "Default", typeof(Shield)));
            Creature creature = Enemy(new Vector3(50f, 8000f, 0f), "Enemy", 3);
            CreatureCollider creatureCollider = creature.gameObject.AddComponent<CreatureCollider>();
            (creatureCollider._creature, creatureCollider._isCreatureVulnerability) = (creature, true);
            Activate(Box("wall", new Vector3(-50f, 8000f, 0f), new Vector2(10f, 100f), "Wall"));
            CannonBullet Fire(Vector2 direction)
            {
                GameObject bullet = Box("bullet", new Vector3(0f, 8000f, 0f), Vector2.one * 4f, "Default", typeof(CannonBullet));
                Set(bullet.GetComponent<CannonBullet>(), "_data", new ProjectileData { _travelDir = direction, _speed = 600f, _lifespan = 5f, _hitsCreatures = true, _hitsShieldBlockers = true });
                return Activate(bullet).GetComponent<CannonBullet>();
            }
            CannonBullet right = Fire(Vector3.right);
            CannonBullet left = Fire(Vector3.left);
            // At 600 a second, a bullet covers 60 units in 0.1 s. By then the right bullet has
            // passed through the creature (3 to 2) and is still alive, while the left bullet has
            // hit the wall and is gone.
            Seconds(0.1f);
            Assert.True(right != null);
            Assert.Equal(2, creature.Health);
            Assert.True(left == null);
            // By 0.2 s the right bullet has reached the shield, used one of its charges and been
            // destroyed. Exactly one hit effect is found at this point.
            Seconds(0.1f);
            Assert.True(right == null);
            Assert.Equal(2, shield.GetComponent<Shield>().Charges);
            Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "CannonProjectileHitFX(Clone)");
        }

        [Fact]
        public void VineWeaponsAndPollenHurtOnlyEnemyCreatures()
        {
            Boot();
            // Each weapon sits at y 9000, overlapped by a friend on Default and an enemy on Enemy,
            // and only the enemy loses a point. A second enemy added afterwards is hurt again by
            // the laser and the pollen field, but not by the mine, which is gone after its first
            // hit.
            foreach (System.Type weapon in new[] { typeof(VineLaser), typeof(PollenGasField), typeof(VineMine) })
            {
                GameObject trap = Activate(Box(weapon.Name, new Vector3(0f, 9000f, 0f), Vector2.one * 20f, "Weapon", weapon));
                Creature friend = Enemy(new Vector3(0f, 9000f, 0f), "Default", 2);
                Creature enemy = Enemy(new Vector3(0f, 9000f, 0f), "Enemy", 2);
                Frames(2);
                Assert.Equal((2, 1), (friend.Health, enemy.Health));
                Creature second = Enemy(new Vector3(0f, 9000f, 0f), "Enemy", 2);
                Frames(2);
                Assert.Equal(weapon == typeof(VineMine) ? 2 : 1, second.Health);
                Assert.Equal(weapon == typeof(VineMine), trap == null);
                // Everything is removed at once, so nothing from one round overlaps the next.
                Object.DestroyImmediate(trap);
                Object.DestroyImmediate(friend.gameObject);
                Object.DestroyImmediate(enemy.gameObject);
                Object.DestroyImmediate(second.gameObject);
            }
            // Over the three rounds the camera shook with the Damage preset and the bomb sound
            // played once. Exactly one big hit effect is left.
            Assert.Equal("Damage", ProCamera2DShake.Instance.LastPreset);
            Assert.Equal(1, Played("BombExplode"));
            Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "BigParticleHitFX(Clone)");
        }

        [Fact]
        public void ThePollenGasserReleasesAGrowingFieldThenCoolsDown()
        {
            Boot();
            GameObject gasser = Box("gasser", new Vector3(0f, 9500f, 0f), Vector2.one * 20f, "Default", typeof(tk2dSprite), typeof(PollenGasser));
            PollenGasser pollen = gasser.GetComponent<PollenGasser>();
            // The gasser has a 3 s cooldown, and its field grows to scale 4 over 0.5 s and lasts 2
            // s.
            Set(Set(Set(Set(pollen, "_cooldownTime", 3f), "_pollenScale", 4f), "_pollenGrowTime", 0.5f), "_pollenLifeTime", 2f);
            Activate(gasser);
            // Touch puts the ball on the gasser for two frames, then moves it away for one.
            void Touch()
            {
                Ball.instance.transform.position = new Vector3(0f, 9500f, 0f);
                Frames(2);
                Ball.instance.transform.position = Vector3.zero;
                Frames(1);
            }
            Touch();
            PollenGasField field = gasser.GetComponentInChildren<PollenGasField>();
            // The release dims the sprite to about 0.2 alpha and shakes the camera with the Damage
            // preset. By 0.6 s the field is at its full scale of 4.
            Assert.Equal(0.2f, gasser.GetComponent<tk2dSprite>().color.a, 1);
            Assert.Equal("Damage", ProCamera2DShake.Instance.LastPreset);
            Seconds(0.6f);
            Assert.Equal(new Vector3(4f, 4f, 4f), field.transform.localScale);
            // A touch during the cooldown adds no second field.
            Touch();
            Assert.Single(gasser.GetComponentsInChildren<PollenGasField>());
            // About 2.15 s after the release, the 2 s field has ended and the sprite's alpha is
            // climbing back (0.6–0.95). After another second the cooldown is over, and a touch
            // releases exactly one new field.
            Seconds(1.5f);
            Assert.True(field == null);
            Assert.InRange(gasser.GetComponent<tk2dSprite>().color.a, 0.6f, 0.95f);
            Seconds(1f);
            Touch();
            Assert.Single(gasser.GetComponentsInChildren<PollenGasField>());
        }
    }
}
