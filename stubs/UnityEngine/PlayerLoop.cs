// Stand-in for the Unity engine: the player loop that Unity runs itself. The host and the tests
// drive it: Frame(dt) plays one frame, sending the MonoBehaviour messages in Unity's order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Every live parentless GameObject, in creation order.</summary>
		internal static readonly List<GameObject> _roots = new List<GameObject>();
		/// <summary>Every live MonoBehaviour, in the order they were added.</summary>
		internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<Object> _pendingDestroy = new List<Object>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static bool _inFrame;

		/// <summary>The live parentless objects in the order they were made (walk them with transform.childCount/GetChild).</summary>
		public static IReadOnlyList<GameObject> roots { get { return _roots.AsReadOnly(); } }

		/// <summary>Set once the game has called Application.Quit; the host stops then.</summary>
		public static bool quitRequested { get; internal set; }

		//===========================================================================================
		// Frame
		//===========================================================================================

		/// <summary>
		/// One frame of pSeconds: input edges and time advance, then Start (once) on every active,
		/// enabled behaviour that has not started, Update on all, LateUpdate on all, and last
		/// OnRenderImage on the behaviours beside each enabled camera. Objects destroyed during the
		/// frame go at its end.
		/// </summary>
		public static void Frame(float pSeconds)
		{
			Input._beginFrame();
			Time._advance(pSeconds);
			_inFrame = true;
			try
			{
				MonoBehaviour[] tBehaviours = _behaviours.ToArray();
				foreach (MonoBehaviour tBehaviour in tBehaviours)
				{
					if (!tBehaviour._started && tBehaviour.isActiveAndEnabled && !tBehaviour._destroyed)
					{
						tBehaviour._started = true;
						_send(tBehaviour, "Start");
					}
				}
				foreach (MonoBehaviour tBehaviour in tBehaviours)
				{
					if (tBehaviour._started && tBehaviour.isActiveAndEnabled && !tBehaviour._destroyed) _send(tBehaviour, "Update");
				}
				foreach (MonoBehaviour tBehaviour in tBehaviours)
				{
					if (tBehaviour._started && tBehaviour.isActiveAndEnabled && !tBehaviour._destroyed) _send(tBehaviour, "LateUpdate");
				}
				Resources._completeRequests();
				_render();
			}
			finally
			{
				_inFrame = false;
				_flushDestroy();
			}
		}

		/// <summary>Each enabled camera, by depth, passes its image through the OnRenderImage of the behaviours on its object.</summary>
		private static void _render()
		{
			foreach (Camera tCamera in Camera.allCameras)
			{
				List<MonoBehaviour> tEffects = new List<MonoBehaviour>();
				foreach (Component tComponent in tCamera.gameObject._components.ToArray())
				{
					MonoBehaviour tEffect = tComponent as MonoBehaviour;
					if (tEffect != null && tEffect.isActiveAndEnabled && _find(tEffect.GetType(), "OnRenderImage", 2) != null) tEffects.Add(tEffect);
				}
				if (tEffects.Count == 0) continue;

				RenderTexture tSource = RenderTexture.GetTemporary(tCamera.pixelWidth, tCamera.pixelHeight);
				for (int i = 0; i < tEffects.Count; i++)
				{
					bool tLast = i == tEffects.Count - 1;
					RenderTexture tDestination = tLast ? tCamera.targetTexture : RenderTexture.GetTemporary(tSource.width, tSource.height);
					_send(tEffects[i], "OnRenderImage", tSource, tDestination);
					RenderTexture.ReleaseTemporary(tSource);
					tSource = tDestination;
				}
			}
		}

		//===========================================================================================
		// Application messages
		//===========================================================================================

		/// <summary>The program is closing: OnApplicationQuit to every active behaviour, then the preferences are saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour tBehaviour in _behaviours.ToArray())
			{
				if (tBehaviour.gameObject.activeInHierarchy) _send(tBehaviour, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}

		//===========================================================================================
		// Destroy
		//===========================================================================================

		internal static void _queueDestroy(Object pObject)
		{
			if (_inFrame) _pendingDestroy.Add(pObject);
			else pObject._destroyNow();
		}

		private static void _flushDestroy()
		{
			while (_pendingDestroy.Count > 0)
			{
				Object[] tPending = _pendingDestroy.ToArray();
				_pendingDestroy.Clear();
				foreach (Object tObject in tPending) tObject._destroyNow();
			}
		}

		//===========================================================================================
		// Messages
		//===========================================================================================

		/// <summary>
		/// Calls the method named pMessage (public or private, declared on the behaviour's class or a
		/// base) if it has one. Like Unity, an exception is logged and the loop goes on.
		/// </summary>
		internal static void _send(Behaviour pBehaviour, string pMessage, params object[] pArgs)
		{
			MethodInfo tMethod = _find(pBehaviour.GetType(), pMessage, pArgs.Length);
			if (tMethod == null) return;
			try
			{
				tMethod.Invoke(pBehaviour, tMethod.GetParameters().Length == 0 ? null : pArgs);
			}
			catch (TargetInvocationException tError)
			{
				Debug.LogError(pBehaviour.GetType().Name + "." + pMessage + ": " + tError.InnerException);
			}
		}

		private static MethodInfo _find(Type pType, string pMessage, int pArgCount)
		{
			Dictionary<string, MethodInfo> tCache;
			if (!_messages.TryGetValue(pType, out tCache))
			{
				tCache = new Dictionary<string, MethodInfo>();
				_messages[pType] = tCache;
			}
			string tKey = pMessage + "/" + pArgCount;
			MethodInfo tMethod;
			if (tCache.TryGetValue(tKey, out tMethod)) return tMethod;

			const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type tType = pType; tType != null && tMethod == null; tType = tType.BaseType)
			{
				foreach (MethodInfo tCandidate in tType.GetMethods(FLAGS))
				{
					int tParams = tCandidate.GetParameters().Length;
					if (tCandidate.Name == pMessage && tParams == pArgCount)
					{
						tMethod = tCandidate;
						break;
					}
				}
			}
			tCache[tKey] = tMethod;
			return tMethod;
		}
	}
}
