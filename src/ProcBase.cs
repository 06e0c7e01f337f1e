/*
 * ProcBase decides when an attached effect fires. The meaning of target depends on type: seconds
 * for EVERY_X_SECONDS, a shot count for EVERY_X_SHOTS and a probability for RANDOMLY. update() and
 * onShot() only advance counter for their matching type. doProc compares the counter with target,
 * and the caller resets it through consumeProc().
 */
using UnityEngine;

public class ProcBase {
	public PROC_TYPE type;
	public float target;
	
	public float counter;
	
	public StatusBase status;
	public BulletProp bulletReplacement;
	
	//===== PROPS =====
	public ProcBase(PROC_TYPE pType, float pTarget, StatusBase pStatus=null, BulletProp pBulletReplacement=null) {
		type = pType;
		target = pTarget;
		counter = 0;
		
		status = pStatus;
		bulletReplacement = pBulletReplacement;
	}
	
	//===== METHODS =====
	public void update(float dt) {
		if (type != PROC_TYPE.EVERY_X_SECONDS) { return; }
		
		counter += dt;
	}
	
	public void onShot(int pCount=1) {
		if (type != PROC_TYPE.EVERY_X_SHOTS) { return; }
		
		counter += pCount;
	}
	
	//===== GETTERS / SETTERS ======
	public bool hasStatus { get { return status != null; } }
	
	public bool hasBulletReplacement { get { return bulletReplacement != null; } }
	
	/// <summary>
	/// Resets to zero and discards any overshoot. With target 2 and counter 2.3 after a frame, the
	/// extra 0.3 seconds are lost.
	/// </summary>
	public void consumeProc() { counter = 0; }
	
	public bool doProc {
		get {
			switch (type) {
				case PROC_TYPE.CONSTANTLY: {
					return true;
				}
				case PROC_TYPE.EVERY_X_SECONDS: {
					if (counter >= target) {
						return true;
					}
					return false;
				}
				case PROC_TYPE.EVERY_X_SHOTS: {
					if (counter >= target) {
						return true;
					}
					return false;
				}
				case PROC_TYPE.RANDOMLY: {
					// Rolls again on every read, so reading doProc twice in one frame can give
					// different answers. With target 0.25, about a quarter of reads return true.
					return SolterexCloud.instance.random.getRandomFloat(0, 1) < target;
				}
			}
			return false;
		}
	}
	
	//===== INHERITABLE METHODS =====
	public ProcBase Copy() { return new ProcBase(type, target, status, bulletReplacement); }
	
	public void dispose() {
		status = null;
		bulletReplacement = null;
	}
	
	public ProcBase mergeProc(ProcBase pProc) { return this; }
}
