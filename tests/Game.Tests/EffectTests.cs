using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class EffectTests : EngineTest
    {
        [Fact]
        public void FollowTransformCopiesItsTargetAndStaysPutWithout()
        {
            var target = new GameObject("target");
            GameObject follower = Make("follower", null, typeof(FollowTransform));
            follower.SetActive(true);
            follower.transform.position = new Vector3(1f, 2f, 3f);
            Frames(1);
            Assert.Equal(new Vector3(1f, 2f, 3f), follower.transform.position);

            follower.GetComponent<FollowTransform>()._followTransform = target.transform;
            target.transform.position = new Vector3(7f, 8f, 9f);
            Frames(1);
            Assert.Equal(new Vector3(7f, 8f, 9f), follower.transform.position);
        }

        [Fact]
        public void HeartbreakOverlayPunchesFadesAndGoes()
        {
            GameObject overlay = new GameObject("overlay", typeof(RectTransform), typeof(Image), typeof(PoisoHeartbreakOverlayFX));
            Image image = overlay.GetComponent<Image>();
            Seconds(0.25f);
            Assert.NotEqual(Vector3.one, overlay.transform.localScale);
            Seconds(0.3f);
            Assert.Equal(Vector3.one, overlay.transform.localScale);
            Assert.InRange(image.color.a, 0.9f, 1f);

            Seconds(0.5f);
            Assert.InRange(image.color.a, 0.1f, 0.9f);
            Seconds(0.4f);
            Assert.True(overlay != null);
            Seconds(0.15f);
            Assert.True(overlay == null);
        }
    }
}
