using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane; //set this to a game object that defines the near-plane for the camera

	public Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
	{
		// q is the clip-space frustum corner opposite the clip plane.
		var q = projection.inverse * new Vector4(
				Mathf.Sign(clipPlane.x),
				Mathf.Sign(clipPlane.y),
				1.0F,
				1.0F
			);
		// Scaling by 2/dot(plane, q) keeps that corner on the far plane. Column-major indices 2,
		// 6, 10 and 14 below are the third row.
		var c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));

		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];

		return projection;
	}

	/// <summary>
	/// Runs before culling, so this frame renders with the oblique matrix.
	/// </summary>
	public void OnPreCull () 
	{
		var projection = camera.projectionMatrix ;
		var view = camera.worldToCameraMatrix;

		var cpos = view.MultiplyPoint(plane.position);
		// The normal is always world down, so the plane object's rotation is ignored and only its
		// position counts.
		var cnormal = view.MultiplyVector(-Vector3.up).normalized;
		var cplane = (Vector4)cnormal ; //start with the normal
		// w = -dot(n, p) makes points on the plane evaluate to zero.
		cplane.w = -Vector3.Dot (cnormal, cpos);

		camera.projectionMatrix = CalculateObliqueMatrix (projection, cplane);
	}
}
