/*
 * Runs two of the input library's sample scenes, with the active device's controls set by hand. In
 * the first, a cube turns with the left stick and changes colour from two action buttons. In the
 * second, menu focus moves along up and down links between buttons, and the focused one fades to
 * full alpha.
 */
using InControl;
using InterfaceMovement;
using UnityEngine;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class InControlSampleTests : EngineTest
    {
        [Fact]
        public void BasicExampleTurnsWithTheStickAndTintsWithTheActions()
        {
            GameObject cube = Make("cube", null, typeof(MeshRenderer), typeof(BasicExample.BasicExample));
            cube.SetActive(true);
            InputDevice device = InputManager.ActiveDevice;
            Frames(1);
            Assert.Equal(Color.white, cube.GetComponent<Renderer>().material.color);

            device.LeftStickX.Value = 1f;
            // Step advances exactly 0.1 s, so a full right stick ends at a known angle of 310
            // degrees.
            EngineLoop.Step(0.1f);
            Assert.Equal(310f, cube.transform.eulerAngles.y, 2);

            device.LeftStickX.Value = 0f;
            // Each colour is read one frame after a change. Action1 alone gives (1, 0.5, 0.5),
            // both buttons give (0.5, 0.5, 0), and Action2 alone gives (0.5, 1, 0.5).
            device.Action1.Value = 1f;
            Frames(1);
            Assert.Equal(new Color(1f, 0.5f, 0.5f), cube.GetComponent<Renderer>().material.color);
            device.Action2.Value = 1f;
            Frames(1);
            Assert.Equal(new Color(0.5f, 0.5f, 0f), cube.GetComponent<Renderer>().material.color);
            device.Action1.Value = 0f;
            Frames(1);
            Assert.Equal(new Color(0.5f, 1f, 0.5f), cube.GetComponent<Renderer>().material.color);
        }

        [Fact]
        public void FocusFollowsTheLinksAndTheFocusedButtonBrightens()
        {
            // The links go both ways: top.down is bottom and bottom.up is top. The buttons and the
            // menu are activated only after the manager's focus is set.
            GameObject menu = Make("menu", null, typeof(ButtonManager));
            Button top = Make("top", menu.transform, typeof(MeshRenderer), typeof(Button)).GetComponent<Button>();
            Button bottom = Make("bottom", menu.transform, typeof(MeshRenderer), typeof(Button)).GetComponent<Button>();
            top.down = bottom;
            bottom.up = top;
            var manager = menu.GetComponent<ButtonManager>();
            manager.focusedButton = top;
            top.gameObject.SetActive(true);
            bottom.gameObject.SetActive(true);
            menu.SetActive(true);

            // After a second the focused button has reached alpha 1 and the other button 0.5.
            Seconds(1f);
            Assert.Equal(1f, top.GetComponent<Renderer>().material.color.a);
            Assert.Equal(0.5f, bottom.GetComponent<Renderer>().material.color.a);

            InputManager.ActiveDevice.Direction.Down.Value = 1f;
            Frames(1);
            Assert.Same(bottom, manager.focusedButton);
            // Held down, the press does not repeat, and there is no link further down.
            Frames(1);
            InputManager.ActiveDevice.Direction.Down.Value = 0f;
            // After the release and a second of fading, the two alphas have swapped.
            Seconds(1f);
            Assert.Same(bottom, manager.focusedButton);
            Assert.Equal(0.5f, top.GetComponent<Renderer>().material.color.a);
            Assert.Equal(1f, bottom.GetComponent<Renderer>().material.color.a);
        }
    }
}
