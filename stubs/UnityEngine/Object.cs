// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object (name,
// Instantiate, Destroy, and the "destroyed object equals null" rule).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name = "";
		internal bool _destroyed;
		internal bool _destroyPending;

		public HideFlags hideFlags;

		public string name
		{
			get { return _getName(); }
			set { _setName(value); }
		}

		internal virtual string _getName() { return _name; }
		internal virtual void _setName(string pName) { _name = pName ?? ""; }

		//===========================================================================================
		// Null rule: an object that was destroyed compares equal to null
		//===========================================================================================

		public static bool operator ==(Object pA, Object pB)
		{
			bool tANull = ReferenceEquals(pA, null) || pA._destroyed;
			bool tBNull = ReferenceEquals(pB, null) || pB._destroyed;
			if (tANull || tBNull) return tANull && tBNull;
			return ReferenceEquals(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB) { return !(pA == pB); }

		public override bool Equals(object pOther) { return ReferenceEquals(this, pOther); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		//===========================================================================================
		// Instantiate
		//===========================================================================================

		/// <summary>
		/// A copy of pOriginal. A GameObject is copied with its whole tree and components; a component
		/// copies its GameObject and returns the matching component of the copy. The copy is a live,
		/// parentless object named "NAME(Clone)".
		/// </summary>
		public static Object Instantiate(Object pOriginal)
		{
			if (pOriginal == null) throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject tSource = pOriginal as GameObject;
			Component tComponent = pOriginal as Component;
			if (tComponent != null) tSource = tComponent.gameObject;

			if (tSource == null) return pOriginal._cloneAsset();

			Dictionary<Component, Component> tMap = new Dictionary<Component, Component>();
			GameObject tCopy = tSource._cloneTree(null, tMap);
			tCopy.name = tSource.name + "(Clone)";
			tCopy._goLive();
			return tComponent != null ? tMap[tComponent] : tCopy;
		}

		public static T Instantiate<T>(T pOriginal) where T : Object { return (T)Instantiate((Object)pOriginal); }

		/// <summary>Copies an object that is neither a GameObject nor a component (a material, a texture).</summary>
		internal virtual Object _cloneAsset()
		{
			Object tCopy = (Object)MemberwiseClone();
			tCopy._name = _name + "(Clone)";
			return tCopy;
		}

		//===========================================================================================
		// Destroy
		//===========================================================================================

		/// <summary>Destroys the object at the end of the current frame (at once outside a frame).</summary>
		public static void Destroy(Object pObject)
		{
			if (pObject == null || pObject._destroyPending) return;
			pObject._destroyPending = true;
			PlayerLoop._queueDestroy(pObject);
		}

		public static void DestroyImmediate(Object pObject)
		{
			if (pObject == null) return;
			pObject._destroyPending = true;
			pObject._destroyNow();
		}

		/// <summary>There is only one scene here, so every object already outlives scene loads.</summary>
		public static void DontDestroyOnLoad(Object pTarget) { }

		internal virtual void _destroyNow() { _destroyed = true; }
	}
}
