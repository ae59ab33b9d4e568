/*
 * Base for objects placed in rooms, sized either by a rectangular _area or by a radius, and drawn
 * as an editor gizmo when DebugHelper enables it.
 */
using UnityEngine;

public class RoomObject : MonoBehaviour {

	[Header("RoomObject Fields")]
	public float radius;

    public Vector2 _area;

    [System.NonSerialized]
    public Vector2 cachedStartPosition;

	void OnDrawGizmos() {
        DebugHelper.EnsureInstance();
        if (DebugHelper.Instance._showRoomObjectGizmo) {
            Color tempColor = Gizmos.color;
            // A nonzero _area takes priority; the radius sphere is drawn only when _area is zero.
            if (_area != Vector2.zero) {
                Gizmos.color = new Color(0, 0, 1, 0.5f);
                Gizmos.DrawCube(transform.position, new Vector3(_area.x, _area.y, 0));
            }
            else {
                Gizmos.color = Color.blue;
                Gizmos.DrawWireSphere(transform.position, radius);
            }
            Gizmos.color = tempColor;
        }
	}

    /// <summary>
    /// Size is set before center, so the rect ends up centered, e.g. _area (4,2) at (10,5) spans x
    /// 8 to 12 and y 4 to 6.
    /// </summary>
    public Rect RectForSize() {
        return new Rect() {
                size = _area,
                center = transform.position
            };
    }

    public virtual void OnRecycle() { }
}
