/*
 * Eases the button's alpha toward 1 while its parent's ButtonManager focuses it and toward 0.5
 * otherwise, at 3 per second, which is about 0.17 s per swing.
 */
using UnityEngine;


namespace InterfaceMovement
{
	public class Button : MonoBehaviour
	{
		Renderer cachedRenderer;

		public Button up;
		public Button down;
		public Button left;
		public Button right;

		void Start()
		{
			cachedRenderer = GetComponent<Renderer>();
		}

		void Update()
		{
			var focused = transform.parent.GetComponent<ButtonManager>().focusedButton == this;
			var color = cachedRenderer.material.color;
			color.a = Mathf.MoveTowards( color.a, focused ? 1.0f : 0.5f, Time.deltaTime * 3.0f );
			cachedRenderer.material.color = color;
		}
	}
}
