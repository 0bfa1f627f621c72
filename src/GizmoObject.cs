using UnityEngine;

public class GizmoObject : MonoBehaviour {
	public Color GColor = Color.white;
	public float GSize = 1f;
		
	void OnDrawGizmos()
	{
		// Draw a ray pointing forward from our position.
		// Demonstrates setting the color of the gizmo, as well as drawing a line using the start/end positions provided.
		Gizmos.color = GColor;
		// The ray is half a unit long in the object's forward direction.
		Vector3 direction = transform.TransformDirection(Vector3.forward) / 2f;
		Gizmos.DrawRay(transform.position, direction);
		
		// Draw a scaled cube at our position.
		// Demonstrates setting the transformation matrix for all gizmo drawing (position, rotation, and scale).
		// Note that every time you set the gizmos' matrix, it's actually overwriting the previous value.
		// In other words, you cannot "add" one transformation to another and expect these additions to be cumulative.
		Matrix4x4 cubeTransform = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one * GSize);
		Gizmos.matrix = cubeTransform;
		// The matrix already holds GSize, so the unit cube drawn under it has side GSize.
		Gizmos.DrawCube(Vector3.zero, Vector3.one);
	}
}
