/*
 * Interface with enter, stay and exit callbacks, each receiving a GameObject.
 */
using UnityEngine;

public interface ICollidable
{
	void EnterAction(GameObject enterObject);

	void StayAction(GameObject stayObject);

	void ExitAction(GameObject exitObject);
}
