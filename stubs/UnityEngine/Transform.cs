// Stand-in for the Unity engine: UnityEngine.Transform, an object's place in the tree and its
// local position, rotation and scale; world values are computed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		internal Transform() { }

		//===========================================================================================
		// Tree
		//===========================================================================================

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform pParent) { SetParent(pParent, true); }

		/// <summary>Moves this object under pParent (null: to the top). With pWorldPositionStays it keeps its place in the world, else its local values.</summary>
		public void SetParent(Transform pParent, bool pWorldPositionStays)
		{
			if (pParent == null) pParent = null;
			if (ReferenceEquals(pParent, _parent)) return;

			Vector3 tPosition = position;
			Quaternion tRotation = rotation;
			Vector3 tScale = lossyScale;

			if (_parent != null) _parent._children.Remove(this);
			else PlayerLoop._roots.Remove(gameObject);
			_parent = pParent;
			if (_parent != null) _parent._children.Add(this);
			else if (gameObject._live) PlayerLoop._roots.Add(gameObject);

			if (pWorldPositionStays)
			{
				position = tPosition;
				rotation = tRotation;
				Vector3 tParentScale = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(_divide(tScale.x, tParentScale.x), _divide(tScale.y, tParentScale.y), _divide(tScale.z, tParentScale.z));
			}
			gameObject._refreshTree();
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int pIndex) { return _children[pIndex]; }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		//===========================================================================================
		// Local values
		//===========================================================================================

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}


		//===========================================================================================
		// World values
		//===========================================================================================

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}


		/// <summary>The world scale, ignoring the skew that rotated parents would add.</summary>
		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		/// <summary>A point given in this transform's space, in world space.</summary>
		public Vector3 TransformPoint(Vector3 pPoint)
		{
			Vector3 tInParent = _localPosition + _localRotation * Vector3.Scale(_localScale, pPoint);
			return _parent == null ? tInParent : _parent.TransformPoint(tInParent);
		}

		/// <summary>A world point, in this transform's space.</summary>
		public Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			Vector3 tInParent = _parent == null ? pPoint : _parent.InverseTransformPoint(pPoint);
			Vector3 tLocal = Quaternion.Inverse(_localRotation) * (tInParent - _localPosition);
			return new Vector3(_divide(tLocal.x, _localScale.x), _divide(tLocal.y, _localScale.y), _divide(tLocal.z, _localScale.z));
		}

		private static float _divide(float pA, float pB) { return pB == 0 ? 0 : pA / pB; }
	}
}
