// Stand-in for the Unity engine: UnityEngine.Camera, an orthographic view of the scene. It keeps its
// settings and does the real screen/world maths; it draws nothing. PlayerLoop calls the
// OnRenderImage effects beside each enabled camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> _all = new List<Camera>();

		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float depth;
		public RenderTexture targetTexture;
		/// <summary>The part of the screen (or target) drawn to, 0..1 each way.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);

		internal override void _onLive() { _all.Add(this); }

		internal override void _destroyNow()
		{
			base._destroyNow();
			_all.Remove(this);
		}

		/// <summary>Every enabled camera on an active object, lowest depth first.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> tCameras = new List<Camera>();
				foreach (Camera tCamera in _all)
				{
					if (tCamera.isActiveAndEnabled) tCameras.Add(tCamera);
				}
				// A stable sort keeps cameras of equal depth in the order they were made.
				tCameras.Sort((pA, pB) => pA.depth != pB.depth ? pA.depth.CompareTo(pB.depth) : _all.IndexOf(pA).CompareTo(_all.IndexOf(pB)));
				return tCameras.ToArray();
			}
		}

		//===========================================================================================
		// Size
		//===========================================================================================

		private float _baseWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		private float _baseHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		/// <summary>The drawn area in pixels of the screen or target texture.</summary>
		public Rect pixelRect { get { return new Rect(rect.x * _baseWidth, rect.y * _baseHeight, rect.width * _baseWidth, rect.height * _baseHeight); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { return pixelRect.height == 0 ? 1f : pixelRect.width / pixelRect.height; } }

		//===========================================================================================
		// Screen and world
		//===========================================================================================

		/// <summary>A 0..1 viewport point (z: distance in front of the camera) in the world.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 pViewport)
		{
			Vector3 tLocal = new Vector3((pViewport.x - 0.5f) * 2f * orthographicSize * aspect, (pViewport.y - 0.5f) * 2f * orthographicSize, pViewport.z);
			return transform.position + transform.rotation * tLocal;
		}

		/// <summary>A world point as a 0..1 viewport point, z its distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 pWorld)
		{
			Vector3 tLocal = Quaternion.Inverse(transform.rotation) * (pWorld - transform.position);
			return new Vector3(tLocal.x / (2f * orthographicSize * aspect) + 0.5f, tLocal.y / (2f * orthographicSize) + 0.5f, tLocal.z);
		}

		/// <summary>A point in pixels ((0,0) bottom left of the screen or target) in the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 pScreen)
		{
			Rect tPixels = pixelRect;
			return ViewportToWorldPoint(new Vector3((pScreen.x - tPixels.x) / tPixels.width, (pScreen.y - tPixels.y) / tPixels.height, pScreen.z));
		}

		/// <summary>A world point in pixels ((0,0) bottom left of the screen or target).</summary>
		public Vector3 WorldToScreenPoint(Vector3 pWorld)
		{
			Rect tPixels = pixelRect;
			Vector3 tViewport = WorldToViewportPoint(pWorld);
			return new Vector3(tPixels.x + tViewport.x * tPixels.width, tPixels.y + tViewport.y * tPixels.height, tViewport.z);
		}
	}
}
