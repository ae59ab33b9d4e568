/*
 * A follower with no target keeps the position it was given. Once its target field is set, it
 * takes the target's position on the next frame.
 */
using UnityEngine;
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

            // Setting the public field after activation is enough: the follower copies the
            // target's new position on the following frame.
            follower.GetComponent<FollowTransform>()._followTransform = target.transform;
            target.transform.position = new Vector3(7f, 8f, 9f);
            Frames(1);
            Assert.Equal(new Vector3(7f, 8f, 9f), follower.transform.position);
        }
    }
}
