/*
 * Checks two room-level components on the booted engine: a room object's rectangle and debug
 * gizmos, and the start and stop lifecycle of active objects. A nested subclass counts its start
 * and stop hooks, so the tests can see how often the base class calls them.
 */
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class RoomTests : EngineTest
    {
        private class Sentry : ActiveObject
        {
            public int Starts;
            public int Stops;

            protected override void OnStartBehavior() => Starts++;
            protected override void OnStopBehavior() => Stops++;
        }

        [Fact]
        public void RoomObjectsMeasureTheirAreaAndDrawTheirGizmoOnlyWhenAsked()
        {
            Boot();
            GameObject room = Make("room", null, typeof(RoomObject));
            RoomObject roomObject = room.GetComponent<RoomObject>();
            roomObject._area = new Vector2(4f, 2f);
            room.transform.position = new Vector3(10f, 20f, 0f);
            Rect rect = roomObject.RectForSize();
            // The rectangle is centred on the position, with the area as its size: x is 10 − 4/2 =
            // 8 and y is 20 − 2/2 = 19.
            Assert.Equal((8f, 19f, 4f, 2f), (rect.x, rect.y, rect.width, rect.height));

            Gizmos.Drawn.Clear();
            room.SendMessage("OnDrawGizmos");
            // Gizmos are drawn only when the debug flag is on, so this first call records nothing.
            Assert.Empty(Gizmos.Drawn);
            DebugHelper.Instance._showRoomObjectGizmo = true;
            room.SendMessage("OnDrawGizmos");
            roomObject._area = Vector2.zero;
            roomObject.radius = 3f;
            room.SendMessage("OnDrawGizmos");
            // With the flag on, a non-zero area draws a half-transparent blue cube. With a zero
            // area, the radius draws an opaque blue sphere. Afterwards the gizmo colour is back to
            // white.
            Assert.Equal(new[] { "cube (10.00, 20.00, 0.00) (4.00, 2.00, 0.00) RGBA(0.000, 0.000, 1.000, 0.500)", "sphere (10.00, 20.00, 0.00) 3 RGBA(0.000, 0.000, 1.000, 1.000)" }, Gizmos.Drawn);
            Assert.Equal(Color.white, Gizmos.color);
        }

        [Fact]
        public void ActiveObjectsStartOncePerEnableWhenEnemiesAreNotFrozen()
        {
            Boot();
            GameObject go = Activate(Make("sentry", null, typeof(Sentry)));
            Sentry sentry = go.GetComponent<Sentry>();
            Assert.Equal((1000f, 1000f), (sentry.ActivationDistance, sentry.DeactivationDistance));
            // Turning the horizontal flag off raises both distances from 1000 to 2500.
            Set(ResolutionAdjuster.Instance, "_horizontal", false);
            Assert.Equal((2500f, 2500f), (sentry.ActivationDistance, sentry.DeactivationDistance));
            Assert.Same(go.transform, sentry.ActivationTransform);

            // While enemies are frozen the start hook never runs. Unfreezing lets it run once
            // within a few frames.
            EnemyManager.Instance.Freeze = true;
            Frames(3);
            Assert.Equal(0, sentry.Starts);
            EnemyManager.Instance.Freeze = false;
            Frames(3);
            Assert.Equal(1, sentry.Starts);

            sentry.StopBehavior();
            Assert.False(sentry.IsActive());
            Assert.Equal(1, sentry.Stops);
            // StartBehavior marks the object active at once, but the hook itself runs on a later
            // frame, raising the count to 2.
            sentry.StartBehavior();
            Assert.True(sentry.IsActive());
            Frames(2);
            Assert.Equal(2, sentry.Starts);
        }
    }
}
