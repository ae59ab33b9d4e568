/*
 * Checks that the Z position modifiers take depth from height. The vertical one uses its anchor,
 * or its own Y when no anchor is set, and the side wall one adds a fixed backward offset.
 */
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class DepthTests : EngineTest
    {
        [Fact]
        public void VerticalModifierTakesItsDepthFromTheAnchorsHeight()
        {
            var anchor = new GameObject("anchor");
            anchor.transform.position = new Vector3(0f, 200f, 0f);
            GameObject sprite = Make("sprite", null, typeof(VerticalZPositionModifier));
            var modifier = Set(sprite.GetComponent<VerticalZPositionModifier>(), "_anchorTransform", anchor.transform);
            sprite.SetActive(true);
            // Z is height over 200: 200 gives 1, 400 gives 2 after a forced update, and -100 gives
            // -0.5 once the object is enabled again.
            Assert.Equal(1f, sprite.transform.position.z, 4);

            anchor.transform.position = new Vector3(0f, 400f, 0f);
            modifier.ForceUpdateZPosition();
            Assert.Equal(2f, sprite.transform.position.z, 4);

            anchor.transform.position = new Vector3(0f, -100f, 0f);
            sprite.SetActive(false);
            sprite.SetActive(true);
            Assert.Equal(-0.5f, sprite.transform.position.z, 4);
        }

        [Fact]
        public void VerticalModifierWithoutAnchorUsesItsOwnHeight()
        {
            GameObject sprite = Make("sprite", null, typeof(VerticalZPositionModifier));
            sprite.transform.position = new Vector3(3f, 600f, 9f);
            sprite.SetActive(true);
            Frames(1);
            // An own Y of 600 gives Z 3; the earlier Z of 9 and the X play no part.
            Assert.Equal(3f, sprite.transform.position.z, 4);
        }

        [Fact]
        public void SideWallModifierSitsBehindTheCameraOffset()
        {
            GameObject sprite = Make("wall sprite", null, typeof(SideWallSpriteZPositionModifier));
            sprite.transform.position = new Vector3(0f, 1000f, 0f);
            sprite.SetActive(true);
            // Z is height over 200 minus 300: 1000 gives -295, and an anchor at 2000 gives -290.
            Assert.Equal(-295f, sprite.transform.position.z, 3);

            var anchor = new GameObject("anchor");
            anchor.transform.position = new Vector3(0f, 2000f, 0f);
            Set(sprite.GetComponent<SideWallSpriteZPositionModifier>(), "_zAnchor", anchor.transform).ForceUpdateZPosition();
            Assert.Equal(-290f, sprite.transform.position.z, 3);
        }
    }
}
