/*
 * Wraps the scene cameras named "MainCamera" and "UI Camera", which are looked up by name at
 * construction. It keeps its position in a y-down space, and update copies that position into the
 * world camera's transform with y negated and both axes floored. UI and world positions convert
 * through screen space using one shared result point. Setting orthographicSize scales a base size
 * taken from Main.MAIN_ORTHO and recomputes the edge extents.
 */
using UnityEngine;


public class WMCamera {

		private WMPoint   _pos;
		
	public float focalLength;

		private WMRect    _screenRect;
	
		private Camera    _worldCamera;
		private Camera    _uiCamera;
	
		private Transform _worldTransform;
	
		private float     _pixelsPerMeter;
	
		private Vector3   _edgeResult;
	
		private WMPoint   _workPoint;
	
		
	private float _baseOrthoSize;
	private float _orthograpicNorm;
	
	public WMCamera(float pX, float pY) {
		focalLength = 300;
		
		// Stored with y negated, and update negates it back. For example, pY 2.5 becomes -2.5,
		// floors to -3, and lands at transform y 3.
		_pos = new WMPoint(pX, -pY, 0);
		
		_screenRect = new WMRect(0, 0, 0, 0);
		
		_edgeResult = new Vector3();
		
		_workPoint  = new WMPoint(0,0,0);
		
		GameObject mainCam = GameObject.Find("MainCamera");
		if(mainCam != null) {
			_worldCamera = mainCam.GetComponent<Camera>();
			_worldTransform = mainCam.transform;
			
			_baseOrthoSize = Main.MAIN_ORTHO;
			_worldCamera.orthographicSize = _baseOrthoSize;
		}
		
		mainCam = GameObject.Find("UI Camera");
		if(mainCam != null) {
			_uiCamera = mainCam.GetComponent<Camera>();	
		}
	}
	
	public void dispose() {
		_pos = null;
		_screenRect = null;
		
		_worldCamera = null;
		
		_workPoint = null;
	}
	
		public WMPoint  pos { get { return _pos; } }
		
		public WMRect screenRect {
		get {
			return _screenRect;
		}
	}
	
		public void update(float dt) {
		
		// The transform is written only when the point reports itself dirty.
		if(_pos.dirty) {
			_worldTransform.localPosition = new Vector3( (float)Mathf.FloorToInt(_pos.x), -(float)Mathf.FloorToInt(_pos.y) , _pos.z);
		}
	}
	
		public WMPoint UIToWorldPosition(Vector3 pPosition) {
		
		Vector3 p = pPosition;
		p.y *= -1;
		
		p = _uiCamera.WorldToScreenPoint(p);
		
		p = _worldCamera.ScreenToWorldPoint(p);
		
		// Both conversions return the same _workPoint instance, so callers must copy the result
		// before the next conversion overwrites it.
		_workPoint.to(p.x, -p.y, 0);
		
		return _workPoint;
	}
	
		public WMPoint worldToUIPosition(Vector3 pPosition) {
		
		Vector3 p = _worldCamera.WorldToScreenPoint(pPosition);
		
		p = _uiCamera.ScreenToWorldPoint(p);
		
		_workPoint.to(p.x, -p.y, 0);
		
		return _workPoint;
	}
	
		public float orthographicSize {
		get {
			return _orthograpicNorm;
		}
		set {
			if(_orthograpicNorm != value) {
				_orthograpicNorm = value;
				
				// The value is a multiplier of the base size, and the result is floored. For
				// example, a base of 5 with a value of 1.5 gives a size of 7.
				_worldCamera.orthographicSize = (float)Mathf.FloorToInt(_orthograpicNorm * _baseOrthoSize);
				
				_recalcOrthoEdge();
			}
		}
	}
	
		public float rotationZ {
		get {
			return _worldTransform.localRotation.eulerAngles.z;
		}
		set {
			var euler = _worldTransform.localRotation.eulerAngles;
			euler.z = value;
			
			_worldTransform.localRotation = Quaternion.Euler(euler);
		}
	}
	
		public Vector3 edge { get { return _edgeResult; } }
	
		private void _recalcOrthoEdge() {
		var pos = _worldTransform.localPosition;
		var rot = _worldTransform.localRotation;
		
		// Position and rotation are cleared for the measurement and then restored, so the edge
		// does not depend on where the camera currently is. For an orthographic camera, negating
		// the bottom-left viewport corner gives the positive half-width and half-height of the
		// view.
		_worldTransform.localPosition = Vector3.zero;
		_worldTransform.localRotation = Quaternion.identity;
		
		_edgeResult = _worldCamera.ViewportToWorldPoint(new Vector3(0,0));
		
		_worldTransform.localPosition = pos;
		_worldTransform.localRotation = rot;
		
		_edgeResult *= -1;
	}
	
}
