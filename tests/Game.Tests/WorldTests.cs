/*
 * Exercises world decoration and placement helpers on the booted engine: side-wall sprite zones,
 * volcano wall effects, drop arcs, static and particle depth ordering, tinted mountain rooms,
 * flying figures and animation event handlers. Zone builds a sprite zone from two corner children.
 * The wall tests seed their own random source with a fixed value, so placement repeats from run to
 * run. Wall geometry comes from boxes tagged Wall or EntireHole, and most checks read positions or
 * component state after stepping simulated time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class WorldTests : EngineTest
    {
        /// <summary>
        /// The corner fields are filled before positioning, and the zone is activated only after
        /// both corners are placed.
        /// </summary>
        private static SideWallSpriteZone Zone(SideWallSpriteSize size, Vector3 bottomLeft, Vector3 topRight)
        {
            GameObject zone = Make("zone", null, typeof(SideWallSpriteZone));
            SideWallSpriteZone spriteZone = Set(zone.GetComponent<SideWallSpriteZone>(), "_size", size);
            Set(spriteZone, "_bottomLeft", Activate(Make("bottomLeft", zone.transform)).transform);
            Set(spriteZone, "_topRight", Activate(Make("topRight", zone.transform)).transform);
            // GetChild(0) and GetChild(1) are the corners in the order they were created.
            zone.transform.GetChild(0).position = bottomLeft;
            zone.transform.GetChild(1).position = topRight;
            return Activate(zone).GetComponent<SideWallSpriteZone>();
        }

        [Fact]
        public void WallZonesPlaceSpritesOnTheWallClearOfItsEdgeAndOfEachOther()
        {
            Boot();
            // The wall spans ±500 around (0, 20000) and the zone spans ±600, so the zone reaches
            // past the wall on every side.
            Activate(Box("wall", new Vector3(0f, 20000f, 0f), new Vector2(1000f, 1000f), "Wall"));
            SideWallSpriteZone zone = Zone(SideWallSpriteSize.Medium, new Vector3(-600f, 19400f, 0f), new Vector3(600f, 20600f, 0f));
            // The area is the corner rectangle's width times its height, 1200 × 1200.
            Assert.Equal(1200f * 1200f, zone.Area());
            var rng = new TSRandom(7);
            var placed = new List<SideWallSprite>();
            // A try may return null when no free spot is found. Only non-null sprites are kept,
            // and they are passed back in so later sprites avoid them.
            for (int i = 0; i < 12; i++)
            {
                SideWallSprite sprite = zone.SpawnSprite(placed, Biome.Forest, rng);
                if (sprite != null)
                    placed.Add(sprite);
            }
            Assert.InRange(placed.Count, 4, 12);
            // Each sprite stays at least 140 inside the 500 half-width of the wall and at least
            // 200 from any other sprite.
            Assert.All(placed, s => Assert.True(Mathf.Abs(s.transform.position.x) <= 500f - 140f && Mathf.Abs(s.transform.position.y - 20000f) <= 500f - 140f));
            Assert.All(placed, s => Assert.DoesNotContain(placed, o => o != s && Vector2.Distance(o.transform.position, s.transform.position) < 200f));
            Assert.All(placed, s => Assert.Equal("forest_medium_1", s.GetComponent<tk2dSprite>().CurrentSpriteName));
            // Some sprites are mirrored by a negative x scale and some are not.
            Assert.Contains(placed, s => s.transform.localScale.x < 0f);
            Assert.Contains(placed, s => s.transform.localScale.x > 0f);
            Assert.Same(zone.transform, placed[0].transform.parent);

            // A zone off the wall yields null. So does a biome with no sprites, which also logs an
            // error naming it.
            Assert.Null(Zone(SideWallSpriteSize.Small, new Vector3(2000f, 0f, 0f), new Vector3(2100f, 100f, 0f)).SpawnSprite(placed, Biome.Forest, rng));
            Assert.Null(zone.SpawnSprite(new List<SideWallSprite>(), Biome.Title, rng));
            Assert.Contains(Log, l => l.type == LogType.Error && l.message.EndsWith("biome: Title"));
            // A zone much smaller than a giant sprite still returns one, but inactive, with radius
            // 140.
            SideWallSprite giant = Zone(SideWallSpriteSize.Giant, new Vector3(-10f, 19990f, 0f), new Vector3(10f, 20010f, 0f)).SpawnSprite(new List<SideWallSprite>(), Biome.Jungle, rng);
            Assert.False(giant.gameObject.activeSelf);
            Assert.Equal(140, giant.Radius());
        }

        [Fact]
        public void VolcanoWallsBubbleOrSteamAndOnlyInTheirRange()
        {
            Boot();
            Activate(Box("wall", new Vector3(-1000f, 20000f, 0f), new Vector2(600f, 600f), "Wall"));
            var rng = new TSRandom(3);
            // Both zones sit inside the 600-wide wall centred at x −1000.
            SideWallSprite small = Zone(SideWallSpriteSize.Small, new Vector3(-1050f, 19950f, 0f), new Vector3(-950f, 20050f, 0f)).SpawnSprite(new List<SideWallSprite>(), Biome.Volcano, rng);
            SideWallSprite large = Zone(SideWallSpriteSize.Large, new Vector3(-1050f, 19950f, 0f), new Vector3(-950f, 20050f, 0f)).SpawnSprite(new List<SideWallSprite>(), Biome.Volcano, rng);
            // In the volcano, small sprites carry the large lava bubble effect and large sprites
            // carry steam.
            Assert.Equal("LavaBubbleLargeFX(Clone)", small.GetComponentInChildren<ParticleSystem>().name);
            Assert.Equal("LavaSteamFX(Clone)", large.GetComponentInChildren<ParticleSystem>().name);
            Assert.Equal(50, large.Radius());
            // A volcano sprite instantiated away from any wall is destroyed within a frame, while
            // the placed one survives.
            GameObject outside = Object.Instantiate(PrefabManager.instance._sideWallSpriteVolcano, new Vector3(100f, 0f, 0f), Quaternion.identity);
            Frames(1);
            Assert.True(outside == null);
            Assert.True(small != null);
        }

        [Fact]
        public void DroppedItemsArcToAFreeSpotAndTellTheirListeners()
        {
            Boot();
            GameObject item = Activate(Make("item", null, typeof(Droppable)));
            GameObject depth = Activate(Make("depth", item.transform, typeof(StaticZOrderer)));
            Set(depth.GetComponent<StaticZOrderer>(), "_layer", ZLayer.Holes);
            item.transform.position = new Vector3(0f, 30000f, 5f);
            int landed = 0;
            Droppable drop = item.GetComponent<Droppable>();
            drop.OnFinishDrop += () => landed++;
            // Mid-flight the item is above its start. It lands by 1.1 s within about 50 of its
            // start and keeps z 5, while the child orderer puts its part at the Holes depth of 20.
            drop.DropObject(50f, 5f);
            Seconds(0.5f);
            Assert.InRange(item.transform.position.y, 30000f + 50f, 30000f + 160f);
            Seconds(0.6f);
            Assert.Equal(1, landed);
            Assert.InRange(Vector2.Distance(item.transform.position, new Vector2(0f, 30000f)), 0f, 50.1f);
            Assert.Equal(5f, item.transform.position.z);
            Assert.Equal(20f, depth.transform.position.z);

            // A 200-radius hole covering the start pushes the landing spot to about 202.5 from its
            // centre, just past the edge.
            GameObject hole = Activate(Make("hole", null, typeof(Hole)));
            hole.transform.position = new Vector3(0f, 31000f, 0f);
            hole.GetComponent<Hole>().radius = 200f;
            Activate(Box("hole area", new Vector3(0f, 31000f, 0f), new Vector2(400f, 400f), "EntireHole")).transform.SetParent(hole.transform);
            item.transform.position = new Vector3(0f, 31000f, 0f);
            drop.DropObject(50f, 5f);
            Seconds(1.1f);
            Assert.Equal(202.5f, Vector2.Distance(item.transform.position, new Vector2(0f, 31000f)), 1);

            // A wall box over the whole area leaves no free spot. The item stays where it started
            // and the fallback message is logged. Each drop still fires OnFinishDrop, for three in
            // all.
            Activate(Box("walls", new Vector3(0f, 31000f, 0f), new Vector2(1000f, 1000f), "Wall"));
            item.transform.position = new Vector3(0f, 31000f, 0f);
            drop.DropObject(50f, 5f);
            Seconds(1.1f);
            Assert.InRange(Vector3.Distance(new Vector3(0f, 31000f, 0f), item.transform.position), 0f, 0.01f);
            Assert.Contains(Log, l => l.message == "REALLY REALLY COULDN'T FIND PLACE TO DROP SOMETHING");
            Assert.Equal(3, landed);
        }

        [Fact]
        public void StaticDepthComesFromTheManagersTableAndParticlesSortByScreenHeight()
        {
            Boot();
            GameObject wall = Make("wall", null, typeof(StaticZOrderer));
            // Depth comes from the manager's table: Walls gives z 10 on activation.
            StaticZOrderer orderer = Set(wall.GetComponent<StaticZOrderer>(), "_layer", ZLayer.Walls);
            wall.transform.position = new Vector3(0f, 0f, 3f);
            Activate(wall);
            Assert.Equal(10f, wall.transform.position.z);
            // After z is set back to 3, the forced update under the Camera layer keeps 3.
            Set(orderer, "_layer", ZLayer.Camera);
            wall.transform.SetPosZ(3f);
            orderer.ForceUpdateZ();
            Assert.Equal(3f, wall.transform.position.z);
            Set(orderer, "_layer", ZLayer.Bar);
            // OnValidate on a disabled orderer changes nothing. Enabling it applies the Bar depth
            // of −50.
            orderer.enabled = false;
            wall.SendMessage("OnValidate");
            Assert.Equal(3f, wall.transform.position.z);
            orderer.enabled = true;
            Assert.Equal(-50f, wall.transform.position.z);
            // With the manager destroyed, the forced update leaves the last z of −50 in place.
            Object.DestroyImmediate(StaticZManager.Instance.gameObject);
            Set(orderer, "_layer", ZLayer.Walls);
            orderer.ForceUpdateZ();
            Assert.Equal(-50f, wall.transform.position.z);

            GameObject particles = Make("particles", null, typeof(ParticleSystemRenderer), typeof(ParticleVerticalRenderOrderModifier));
            particles.transform.position = new Vector3(0f, 123.7f, 0f);
            Activate(particles);
            // The sorting order is −(540 + integer part of y): y 123.7 gives −663. At y −40 it
            // becomes −500 after one frame.
            Assert.Equal(-(540 + 123), particles.GetComponent<ParticleSystemRenderer>().sortingOrder);
            particles.transform.position = new Vector3(0f, -40f, 0f);
            Frames(1);
            Assert.Equal(-500, particles.GetComponent<ParticleSystemRenderer>().sortingOrder);
        }

        [Fact]
        public void MountainRoomsTintTheirWallsAsInside()
        {
            Boot();
            GameObject room = Make("room", null, typeof(InsideMountainRoom));
            SideWall wall = Activate(Make("wall", room.transform, typeof(SideWall))).GetComponent<SideWall>();
            SideWall off = Make("off", room.transform, typeof(SideWall)).GetComponent<SideWall>();
            SideWall outside = Activate(Make("outside", null, typeof(SideWall))).GetComponent<SideWall>();
            Activate(room);
            Frames(1);
            // Only active walls under the room take the tint. An inactive child and a wall outside
            // the room stay white, and InitAsync finishes without yielding.
            Assert.Equal(new Color(0.45f, 0.4f, 0.4f, 1f), wall.VertexColor);
            Assert.Equal(Color.white, off.VertexColor);
            Assert.Equal(Color.white, outside.VertexColor);
            Assert.False(room.GetComponent<InsideMountainRoom>().InitAsync(new TSRandom(1)).MoveNext());
        }

        [Fact]
        public void FlyingFiguresDressUpAndChaseATargetNearTheCamera()
        {
            Boot();
            GameObject figure = Make("figure", null, typeof(tk2dSprite), typeof(Mans), typeof(FlyingMans));
            // Set returns the component, so two Set calls are chained to fill two fields.
            Set(Set(figure.GetComponent<Mans>(), "_body", figure.GetComponent<tk2dSprite>()), "_flyingLooks", new List<string> { "man_a", "man_b" });
            Set(Set(figure.GetComponent<FlyingMans>(), "_lerpSpeed", 2f), "_speed", 300f);
            figure.transform.position = new Vector3(5000f, 0f, 0f);
            Transform camera = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform;
            camera.position = new Vector3(0f, 1000f, camera.position.z);
            Activate(figure);
            // On activation the body gets one of the two flying looks.
            Assert.Contains(figure.GetComponent<tk2dSprite>().CurrentSpriteName, new[] { "man_a", "man_b" });
            Frames(1);
            // The target lies within 600 of the camera. The figure moves less than 5 in its first
            // frame and more than 100 within a second, and it picks a new target by 3.1 s.
            Vector2 target = (Vector2)Get(figure.GetComponent<FlyingMans>(), "_targetVector");
            Assert.InRange(Vector2.Distance(target, camera.position), 0f, 600f);
            float firstStep = 5000f - figure.transform.position.x;
            Seconds(1f);
            Assert.True(figure.transform.position.x < 5000f - 100f);
            Assert.InRange(firstStep, 0.01f, 5f);
            Seconds(2.1f);
            Assert.NotEqual(target, (Vector2)Get(figure.GetComponent<FlyingMans>(), "_targetVector"));
        }

        [Fact]
        public void AnimationEventsDestroyCallBackBlinkAndFade()
        {
            Boot();
            GameObject animated = Activate(Make("animated", null, typeof(GenericAnimationEvents), typeof(KillAnimationOnComplete)));
            int called = 0;
            animated.GetComponent<GenericAnimationEvents>().OnGenericFunctionCalled += () => called++;
            foreach (string animationEvent in new[] { "GenericFunction", "Blink1", "Blink2", "Blink3", "FadeOut" })
                animated.SendMessage(animationEvent);
            Assert.Equal(1, called);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { "TSBlink1", "TSBlink2", "TSBlink3" }.Select(Played));
            Seconds(1.1f);
            Assert.True(FadeImage.instance.IsFadeTweeningOrBlack());
            Assert.Equal(1f, FadeImage.instance.GetComponent<UnityEngine.UI.Image>().color.a);
            // KillAnimation and SelfDestruct both destroy their object, which reads as null one
            // frame later.
            animated.SendMessage("KillAnimation");
            Frames(1);
            Assert.True(animated == null);
            GameObject other = Activate(Make("other", null, typeof(GenericAnimationEvents)));
            other.GetComponent<GenericAnimationEvents>().SelfDestruct();
            Frames(1);
            Assert.True(other == null);
        }
    }
}
