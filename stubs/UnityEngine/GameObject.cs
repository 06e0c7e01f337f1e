// Stand-in for the Unity engine: UnityEngine.GameObject, a named node of the scene with an active
// flag, a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		private Transform _transform;
		private bool _activeSelf = true;
		/// <summary>False for a prefab or other template: it is not in the scene and runs no messages.</summary>
		internal bool _live;

		public int layer;
		/// <summary>Tells Unity's renderer the object never moves; kept only.</summary>
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string pName)
		{
			name = pName;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			_live = true;
			PlayerLoop._roots.Add(this);
		}

		/// <summary>A template that is kept out of the scene (a prefab).</summary>
		internal static GameObject _template(string pName)
		{
			GameObject tObject = new GameObject(pName);
			PlayerLoop._roots.Remove(tObject);
			tObject._live = false;
			return tObject;
		}

		public Transform transform { get { return _transform; } }

		//===========================================================================================
		// Active state
		//===========================================================================================

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!_live || _destroyed || !_activeSelf) return false;
				Transform tParent = _transform.parent;
				return tParent == null || tParent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool pValue)
		{
			if (_activeSelf == pValue) return;
			_activeSelf = pValue;
			_refreshTree();
		}

		/// <summary>Sends Awake/OnEnable/OnDisable to every behaviour below here whose state changed.</summary>
		internal void _refreshTree()
		{
			foreach (Component tComponent in _components.ToArray())
			{
				Behaviour tBehaviour = tComponent as Behaviour;
				if (tBehaviour != null) tBehaviour._refreshState();
			}
			for (int i = 0; i < _transform.childCount; i++) _transform.GetChild(i).gameObject._refreshTree();
		}

		//===========================================================================================
		// Components
		//===========================================================================================

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type pType)
		{
			if (pType == typeof(Transform)) return _transform;
			Component tComponent = (Component)Activator.CreateInstance(pType, true);
			_attach(tComponent);
			return tComponent;
		}

		internal void _attach(Component pComponent)
		{
			pComponent._gameObject = this;
			_components.Add(pComponent);
			if (_live) pComponent._onLive();
			if (pComponent is Behaviour) ((Behaviour)pComponent)._refreshState();
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type pType)
		{
			foreach (Component tComponent in _components)
			{
				if (!tComponent._destroyed && pType.IsInstanceOfType(tComponent)) return tComponent;
			}
			return null;
		}

		/// <summary>Components of type T on this object and everything below it, depth first; inactive objects are skipped unless asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false)
		{
			List<T> tFound = new List<T>();
			_collect(tFound, pIncludeInactive);
			return tFound.ToArray();
		}

		private void _collect<T>(List<T> pFound, bool pIncludeInactive)
		{
			if (!pIncludeInactive && !activeInHierarchy && _live) return;
			if (!pIncludeInactive && !_activeSelf) return;
			foreach (Component tComponent in _components)
			{
				if (!tComponent._destroyed && tComponent is T) pFound.Add((T)(object)tComponent);
			}
			for (int i = 0; i < _transform.childCount; i++) _transform.GetChild(i).gameObject._collect(pFound, pIncludeInactive);
		}

		//===========================================================================================
		// Find
		//===========================================================================================

		/// <summary>The first active object named pName (or a "Parent/Child" path) in the scene, or null.</summary>
		public static GameObject Find(string pName)
		{
			if (pName == null) return null;
			string[] tParts = pName.Trim('/').Split('/');
			foreach (GameObject tRoot in PlayerLoop._roots.ToArray())
			{
				GameObject tFound = pName.StartsWith("/") ? _matchPath(tRoot, tParts, 0) : _search(tRoot, tParts);
				if (tFound != null) return tFound;
			}
			return null;
		}

		private static GameObject _search(GameObject pObject, string[] pParts)
		{
			if (pObject._destroyed || !pObject._activeSelf) return null;
			GameObject tFound = _matchPath(pObject, pParts, 0);
			if (tFound != null) return tFound;
			for (int i = 0; i < pObject._transform.childCount; i++)
			{
				tFound = _search(pObject._transform.GetChild(i).gameObject, pParts);
				if (tFound != null) return tFound;
			}
			return null;
		}

		private static GameObject _matchPath(GameObject pObject, string[] pParts, int pIndex)
		{
			if (pObject._destroyed || !pObject._activeSelf || pObject.name != pParts[pIndex]) return null;
			if (pIndex == pParts.Length - 1) return pObject;
			for (int i = 0; i < pObject._transform.childCount; i++)
			{
				GameObject tFound = _matchPath(pObject._transform.GetChild(i).gameObject, pParts, pIndex + 1);
				if (tFound != null) return tFound;
			}
			return null;
		}

		//===========================================================================================
		// Copy and destroy
		//===========================================================================================

		/// <summary>Copies this object, its components (field by field) and its children, not yet live.</summary>
		internal GameObject _cloneTree(Transform pParent, Dictionary<Component, Component> pMap)
		{
			GameObject tCopy = (GameObject)MemberwiseClone();
			tCopy._live = false;
			tCopy._destroyPending = false;
			tCopy._components = new List<Component>();
			foreach (Component tComponent in _components)
			{
				if (tComponent._destroyed) continue;
				Component tComponentCopy = tComponent._copy();
				tComponentCopy._gameObject = tCopy;
				tCopy._components.Add(tComponentCopy);
				pMap[tComponent] = tComponentCopy;
			}
			tCopy._transform = (Transform)pMap[_transform];
			tCopy._transform._parent = pParent;
			tCopy._transform._children = new List<Transform>();
			if (pParent != null) pParent._children.Add(tCopy._transform);
			for (int i = 0; i < _transform.childCount; i++) _transform.GetChild(i).gameObject._cloneTree(tCopy._transform, pMap);
			return tCopy;
		}

		/// <summary>Puts a copied tree into the scene: registers its behaviours and sends their first messages.</summary>
		internal void _goLive()
		{
			_setLive(this);
			PlayerLoop._roots.Add(this);
			_refreshTree();
		}

		private static void _setLive(GameObject pObject)
		{
			pObject._live = true;
			foreach (Component tComponent in pObject._components) tComponent._onLive();
			for (int i = 0; i < pObject._transform.childCount; i++) _setLive(pObject._transform.GetChild(i).gameObject);
		}

		internal override void _destroyNow()
		{
			if (_destroyed) return;
			// Children first, then this object's components, then the object itself.
			for (int i = _transform.childCount - 1; i >= 0; i--) _transform.GetChild(i).gameObject._destroyNow();
			for (int i = _components.Count - 1; i >= 0; i--)
			{
				if (!(_components[i] is Transform)) _components[i]._destroyNow();
			}
			Transform tParent = _transform.parent;
			if (tParent != null) tParent._children.Remove(_transform);
			_transform._parent = null;
			PlayerLoop._roots.Remove(this);
			_transform._destroyed = true;
			_destroyed = true;
		}
	}
}
