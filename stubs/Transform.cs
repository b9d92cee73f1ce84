// Stand-in for the game engine (see README.md): positions and rotations, kept relative to the
// parent, so children move and turn with it. A parent's scale does not carry over to its children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value.Normalized() : parentTransform.rotation.Inverse() * value.Normalized(); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 target)
		{
			if ((target - position).magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(target - position);
		}

		/// <summary>Degrees about the local axes.</summary>
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
	}
}
