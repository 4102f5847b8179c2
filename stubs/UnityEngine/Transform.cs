// Stand-in for the game engine's UnityEngine API (not the engine itself): Transform, the position,
// rotation and scale of an object relative to its parent, and the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSc = new Vector3(1, 1, 1);
		Transform parentT;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localSc; } set { localSc = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Private here, while Unity exposes lossyScale as a public property.
		/// </summary>
		Vector3 lossyScale { get { return parentT == null ? localSc : Vector3.Scale(parentT.lossyScale, localSc); } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				for (Transform t = value; t != null; t = t.parentT) if (t == this) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localSc = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Host.Refresh(gameObject);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.World) rotation = Quaternion.Euler(eulers) * rotation;
			else localRot = localRot * Quaternion.Euler(eulers);
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

		/// <summary>
		/// Internal here, with InverseTransformPoint private, while Unity makes both public.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localRot * Vector3.Scale(localSc, p) + localPos;
			return parentT == null ? q : parentT.TransformPoint(q);
		}

		Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = parentT == null ? w : parentT.InverseTransformPoint(w);
			q = Quaternion.Inverse(localRot) * (q - localPos);
			return new Vector3(Div(q.x, localSc.x), Div(q.y, localSc.y), Div(q.z, localSc.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
