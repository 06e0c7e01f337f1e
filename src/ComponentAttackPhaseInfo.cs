/*
 * Groups attack components under one phase id and trigger; the constructor presets duration 10,
 * repeatable true and no cancel trigger.
 */
using UnityEngine;


public class ComponentAttackPhaseInfo
{
	// ---------------------------
    // Variables
    // ---------------------------

    public int id;
    public PHASE_TRIGGER_TYPE trigger;
	public ComponentAttackInfo[] components;

	public float duration;
	public PHASE_TRIGGER_TYPE cancelTrigger;
	public bool repeatable;


    // ---------------------------
    // Init
    // ---------------------------
    public ComponentAttackPhaseInfo(int pPhaseId, PHASE_TRIGGER_TYPE pPhaseTrigger, ComponentAttackInfo[] pComponentInfos)
	{
		id = pPhaseId;
        trigger = pPhaseTrigger;
        // Shallow copy: later edits to the caller's array don't reach the phase, but the component
        // objects are shared.
        components = pComponentInfos.Clone() as ComponentAttackInfo[];
		duration = 10;
		repeatable = true;
		cancelTrigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_NONE;
	}

    public void dispose()
    {
        // containsComponent throws after this, since it iterates the null array.
        components = null;
    }
    public bool containsComponent(int pCompId)
    {
        foreach(ComponentAttackInfo Comp in components)
        {
            if (Comp.id == pCompId)
                return true;
        }
        return false;
    }
}
