/*
 * StatusBase holds a timed effect. Its total duration is drawn once at construction within plus or
 * minus durationVariance of the requested value, and magnitude is spread evenly over ticks of
 * TICK_TIME. combineStatus folds an incoming status of the same type into this one, either by
 * extending time or by taking over the stronger magnitude.
 */
using UnityEngine;

public class StatusBase {
	public STATUS_TYPE type;
	
	public float durationTotal;
	public float durationRemaining;
	public float durationVariance;
	public float durationOriginal;

	public float tickTimer;
	public float TICK_TIME;
	public float magnitude;
	public float applyChance;
	public bool stack;
	public bool doDelete;

	public DEATH_PROC deathProc;
	
	//===== PROPS =====
	public StatusBase(STATUS_TYPE pType, float pDuration, float pMagnitude, DEATH_PROC pProc=DEATH_PROC.NONE, float pApplyChance=1, float pDurationVariance=0, float pTick=0.5f, bool pStack=false) {
		type = pType;
		
		durationVariance = pDurationVariance;
		// With pDuration 4 and variance 1, the total lands somewhere from 3 to 5; with variance 0
		// it is exactly pDuration.
		durationTotal = pDuration + SolterexCloud.instance.random.getRandomFloat(-durationVariance, durationVariance);
		durationOriginal = durationTotal;
		durationRemaining = durationTotal;
		
		magnitude = pMagnitude;
		applyChance = pApplyChance;
		stack = pStack;
		
		TICK_TIME = pTick;
		tickTimer = TICK_TIME;
		
		deathProc = pProc;
		doDelete = false;
	}
	
	//===== INHERITED VARS =====
	public float tickRatio { get { return TICK_TIME / durationTotal; } }
	
	/// <summary>
	/// Magnitude divided across the ticks that fit in the duration. With TICK_TIME 0.5,
	/// durationTotal 4 and magnitude 20, this gives 0.125 × 20 = 2.5 per tick.
	/// </summary>
	public float magnitudePerTick { get { return (TICK_TIME / durationTotal) * magnitude; } }
	
	//===== METHODS =====
	public StatusBase copy() {
		// Passes the remaining time as the new base duration and applies variance again, so the
		// copy's total can differ from durationRemaining.
		return new StatusBase(type, durationRemaining, magnitude, deathProc, applyChance, durationVariance, TICK_TIME, stack);
	}
	
	public StatusBase mergeStatus(StatusBase pStatus) { return this; }
	
	/// <summary>
	/// Returns true whenever the types match, even if nothing changed. For stacking statuses, equal
	/// magnitudes add their times (3s + 2s = 5s), a stronger incoming status only replaces the time
	/// and keeps the old magnitude, and a weaker one is ignored. For non-stacking statuses, an
	/// incoming magnitude that is equal or higher replaces both time and magnitude.
	/// </summary>
	public bool combineStatus(StatusBase pStatus) {
		if (type != pStatus.type) { return false; }
		
		if (pStatus.stack) {
			if (magnitude == pStatus.magnitude) {
				durationRemaining += pStatus.durationRemaining;
			} else if (magnitude < pStatus.magnitude) {
				durationRemaining = pStatus.durationRemaining;
			}
		} else {
			if (magnitude <= pStatus.magnitude) {
				durationRemaining = pStatus.durationRemaining;
				magnitude = pStatus.magnitude;
			}
		}
		return true;
	}
}
