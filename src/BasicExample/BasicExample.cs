/*
 * Rotates the object with the left stick of InControl's active device and tints its material from
 * the first two action buttons.
 */
using UnityEngine;
using InControl;


namespace BasicExample
{
	public class BasicExample : MonoBehaviour
	{
		void Update()
		{
			var inputDevice = InputManager.ActiveDevice;

			transform.Rotate(Vector3.down, 500.0f * Time.deltaTime * inputDevice.LeftStickX, Space.World);
			transform.Rotate(Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY, Space.World);

			var color1 = inputDevice.Action1.IsPressed ? Color.red : Color.white;
			var color2 = inputDevice.Action2.IsPressed ? Color.green : Color.white;

			// Both colours are mixed half and half: with both buttons pressed, red and green give
			// (0.5, 0.5, 0, 1), and with neither pressed the result is white.
			GetComponent<Renderer>().material.color = Color.Lerp(color1, color2, 0.5f);
		}
	}
}
