using UnityEngine;
using InControl;


namespace InterfaceMovement
{
	public class ButtonManager : MonoBehaviour
	{
		public Button focusedButton;

		void Update()
		{
			// A press moves the focus one step along the focused button's link, when it has one.
			var direction = InputManager.ActiveDevice.Direction;
			if (direction.Up.WasPressed)
			{
				MoveFocusTo( focusedButton.up );
			}
			if (direction.Down.WasPressed)
			{
				MoveFocusTo( focusedButton.down );
			}
			if (direction.Left.WasPressed)
			{
				MoveFocusTo( focusedButton.left );
			}
			if (direction.Right.WasPressed)
			{
				MoveFocusTo( focusedButton.right );
			}
		}

		void MoveFocusTo( Button newFocusedButton )
		{
			if (newFocusedButton != null)
			{
				focusedButton = newFocusedButton;
			}
		}
	}
}
