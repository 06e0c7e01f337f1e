/*
 * Holds one set of overlay effect settings in which each value may be left unset. Floats default
 * to SENT, the PARAM_BOOL and TINT_TYPE flags to IGNORE, the overlay type to NONE and the id to an
 * empty string. A partly filled instance, built by naming only some constructor arguments, can be
 * merged into another with applyCalcParams. That merge overwrites only the target fields whose
 * incoming value is not the unset marker, so callers layer changes onto a base set. ToString
 * renders the fields as a tab-aligned text block grouped under section titles for logging.
 */
using UnityEngine;

public class OverlayParams
{
	/// <summary>
	/// Marks a float as unset. The checks use exact equality, which is reliable because -999 is
	/// exactly representable as a float. It also means a real value of exactly -999 cannot be told
	/// apart from unset, so applyCalcParams skips it.
	/// </summary>
	public const float SENT = -999f;
	
	#region Main
	public float intensity { get; set; }
	public float offset { get; set; }
	public float distortion { get; set; }
	public float sacredRateL { get; set; }
	public float sacredRateR { get; set; }
	public float baseGreyScale { get; set; }
	public float baseMultiply { get; set; }
	public float baseContrast { get; set; }
	public float maskWorldTintR { get; set; }
	public float maskWorldTintG { get; set; }
	public float maskWorldTintB { get; set; }
	public float totalWorldTintR { get; set; }
	public float totalWorldTintG { get; set; }
	public float totalWorldTintB { get; set; }
	
	public float edgeColorR { get; set; }
	public float edgeColorG { get; set; }
	public float edgeColorB { get; set; }
	public float edgeBias { get; set; }
	
	/// <summary>
	/// PARAM_BOOL has an IGNORE member that applyCalcParams treats as unset, so these flags can say
	/// "leave as is" as well as carrying a value.
	/// </summary>
	public PARAM_BOOL invertMask;
	public PARAM_BOOL mirrorMask;
	public float maskGreyScale { get; set; }
	public float maskMultiply { get; set; }
	public float maskContrast { get; set; }
	
	/// <summary>
	/// All arguments are optional and default to their unset marker, so a caller names only what it
	/// wants to change. For example, new OverlayParams(pIntensity: 0.5f) gives intensity 0.5, while
	/// the assigned floats stay at -999 and the flags stay at IGNORE.
	/// </summary>
	public OverlayParams(float pIntensity = SENT, 
							float pOffset = SENT, 
							float pDistortion = SENT, 
							float pSacredRateL = SENT,
							float pSacredRateR = SENT,
		                    float pBaseGreyScale = SENT, 
		                    float pBaseMultiply = SENT, 
		                    float pBaseContrast = SENT, 
		                    float pMaskWorldR = SENT, 
		                    float pMaskWorldG = SENT, 
		                    float pMaskWorldB = SENT,
	                        float pTotalWorldR = SENT, 
	                        float pTotalWorldG = SENT, 
	                        float pTotalWorldB = SENT, 
	                        TINT_TYPE pMaskWorldTintType = TINT_TYPE.IGNORE, 
	                        TINT_TYPE pTotalWorldTintType = TINT_TYPE.IGNORE, 
		                    float pEdgeR = SENT, 
		                    float pEdgeG = SENT,
		                    float pEdgeB = SENT, 
		                    float pEdgeBias = SENT, 
		                    PARAM_BOOL pInvertMask = PARAM_BOOL.IGNORE, 
		                    PARAM_BOOL pMirrorMask = PARAM_BOOL.IGNORE, 
		                    float pMaskGreyScale = SENT, 
		                    float pMaskMultiply = SENT, 
		                    float pMaskContrast = SENT, 
		                    float pLifetime = SENT,
		                    float pDelay = SENT,
		                    string pId = "",
		                    PARAM_BOOL pGlitchUseOffset = PARAM_BOOL.IGNORE,
		                    PARAM_BOOL pGlitchUseFeedbackMult = PARAM_BOOL.IGNORE,
	                        PARAM_BOOL pGlitchUseStatic = PARAM_BOOL.IGNORE,
	                        float pGlitchAmount = SENT,
	                        float pGlitchStaticAmount = SENT,
		                    float pFractalScaleX = SENT,
		                    float pFractalScaleY = SENT,
		                    float pFractalOffsetX = SENT,
		                    float pFractalOffsetY = SENT,
		                    float pFractalSeedCoordX = SENT,
	                        float pFractalSeedCoordY = SENT,
		                    float pFractalMaxIterations = SENT,
		                    float pFractalSpeed = SENT,
		                    float pFractalProgression = SENT,
							PARAM_BOOL pFractalAnimate = PARAM_BOOL.IGNORE,
		                    PARAM_BOOL pFractalCycleColors = PARAM_BOOL.IGNORE,
		                    float pFisheyeStrength = SENT,
						    float pMotionBlurAmount = SENT,
	                        OVERLAY_TYPE pOverlayType = OVERLAY_TYPE.NONE,
		                    float pUIColorR = SENT,
		                    float pUIColorG = SENT,
		                    float pUIColorB = SENT,
		                    float eventWaveDuration = SENT,
		                    float pVignetteSmoothness = SENT,
		                    float pZoomPower = SENT,
		                    float pZoomSpeed = SENT,
		                    float pZoomOut = SENT,
		                    float pZoom = SENT,
		                    float pCameraShake = SENT,
		                    float pRedShiftPower = SENT,
		                    float pSinkPeriod = SENT)
	{
		// Values are stored exactly as given, sentinels included; nothing is validated or clamped
		// here.
		intensity = pIntensity;
		offset = pOffset;
		distortion = pDistortion;
		sacredRateL = pSacredRateL;
		sacredRateR = pSacredRateR;
		baseGreyScale = pBaseGreyScale;
		baseMultiply = pBaseMultiply;
		baseContrast = pBaseContrast;
		maskWorldTintR = pMaskWorldR;
		maskWorldTintG = pMaskWorldG;
		maskWorldTintB = pMaskWorldB;
		totalWorldTintR = pTotalWorldR;
		totalWorldTintG = pTotalWorldG;
		totalWorldTintB = pTotalWorldB;		
		maskWorldTintType = pMaskWorldTintType;
		totalWorldTintType = pTotalWorldTintType;
		edgeColorR = pEdgeR;
		edgeColorG = pEdgeG;
		edgeColorB = pEdgeB;
		edgeBias = pEdgeBias;
		invertMask = pInvertMask;
		mirrorMask = pMirrorMask;
		maskGreyScale = pMaskGreyScale;
		maskMultiply = pMaskMultiply;
		maskContrast = pMaskContrast;
		// Lifetime, delay and id come from the constructor only; applyCalcParams never copies
		// them.
		lifetime = pLifetime;
		delay = pDelay;
		id = pId;
		// doDelete starts false on every new instance, and nothing in this class sets it
		// afterwards.
		doDelete = false;
		glitchUseOffset = pGlitchUseOffset;
		glitchUseFeedbackMult = pGlitchUseFeedbackMult;
		glitchUseStatic = pGlitchUseStatic;
		glitchAmount = pGlitchAmount;
		glitchStaticAmount = pGlitchStaticAmount;
		fractalScaleX = pFractalScaleX;
		fractalScaleY = pFractalScaleY;
		fractalOffsetX = pFractalOffsetX;
		fractalOffsetY = pFractalOffsetY;
		fractalSeedCoordX = pFractalSeedCoordX;
		fractalSeedCoordY = pFractalSeedCoordY;
		fractalMaxIterations = pFractalMaxIterations;
		fractalSpeed = pFractalSpeed;
		fractalProgression = pFractalProgression;
		fractalAnimate = pFractalAnimate;
		fractalCycleColors = pFractalCycleColors;
		fisheyeStrength = pFisheyeStrength;
		motionBlurAmount = pMotionBlurAmount;
		overlayType = pOverlayType;
		uiColorR = pUIColorR;
		uiColorG = pUIColorG;
		uiColorB = pUIColorB;
		// The this qualifier is needed because the parameter has the same name as the property;
		// without it the parameter would be assigned to itself and the property would stay 0.
		this.eventWaveDuration = eventWaveDuration;
	}
	#endregion
	
	/// <summary>
	/// Glitch toggles are PARAM_BOOL fields, so IGNORE in an incoming set leaves the target's
	/// toggle alone during a merge.
	/// </summary>
	public PARAM_BOOL glitchUseOffset;
	public PARAM_BOOL glitchUseFeedbackMult;
	public PARAM_BOOL glitchUseStatic;
	public float glitchAmount { get; set; }
	public float glitchStaticAmount { get; set; }
	
	/// <summary>
	/// The tint types use TINT_TYPE.IGNORE as their unset marker rather than SENT, and they are
	/// merged independently of the R, G and B channel values.
	/// </summary>
	public TINT_TYPE maskWorldTintType;
	public TINT_TYPE totalWorldTintType;
	
	public float fractalScaleX { get; set; }
	public float fractalScaleY { get; set; }
	public float fractalOffsetX { get; set; }
	public float fractalOffsetY  { get; set; }
	public float fractalSeedCoordX { get; set; }
	public float fractalSeedCoordY { get; set; }
	public float fractalMaxIterations { get; set; }
	public float fractalSpeed { get; set; }
	public float fractalProgression { get; set; }
	
	public PARAM_BOOL fractalAnimate;
	public PARAM_BOOL fractalCycleColors;
	
	public float fisheyeStrength { get; set; }
	
	public float motionBlurAmount { get; set; }
	
	/// <summary>
	/// NONE acts as the unset marker for overlayType, so applyCalcParams can change the type but
	/// can never set it back to NONE.
	/// </summary>
	public OVERLAY_TYPE overlayType;
	
	public float uiColorR { get; set; }
	public float uiColorG { get; set; }
	public float uiColorB { get; set; }
	
	public float eventWaveDuration { get; set; }
	
	#region New
	/// <summary>
	/// These four fields are outside the merge. After applyCalcParams the target keeps its own
	/// lifetime, delay, id and deletion flag, whatever pParams holds.
	/// </summary>
	public float lifetime;
	public float delay;
	public string id;
	public bool doDelete;
	
	/// <summary>
	/// Applies the calculated parameters.
	/// </summary>
	/// <returns>This instance, with every set value of <paramref name="pParams"/> copied over.</returns>
	public OverlayParams applyCalcParams(OverlayParams pParams)
	{
		// Each field is tested and copied on its own. Worked example: the target holds intensity 1
		// and offset 2, and pParams holds intensity 0.3 and offset -999. After the call intensity
		// is 0.3 and offset is still 2. A null pParams throws NullReferenceException at this first
		// access.
		if (pParams.intensity != SENT)
			intensity = pParams.intensity;
		if (pParams.offset != SENT)
			offset = pParams.offset;
		if (pParams.distortion != SENT)
			distortion = pParams.distortion;
		if (pParams.sacredRateL != SENT)
			sacredRateL = pParams.sacredRateL;
		if (pParams.sacredRateR != SENT)
			sacredRateR = pParams.sacredRateR;
		if (pParams.baseGreyScale != SENT)
			baseGreyScale = pParams.baseGreyScale;
		if (pParams.baseMultiply != SENT)
			baseMultiply = pParams.baseMultiply;
		if (pParams.baseContrast != SENT)
			baseContrast = pParams.baseContrast;
		if (pParams.maskWorldTintR != SENT)
			maskWorldTintR = pParams.maskWorldTintR;
		if (pParams.maskWorldTintG != SENT)
			maskWorldTintG = pParams.maskWorldTintG;
		if (pParams.maskWorldTintB != SENT)
			maskWorldTintB = pParams.maskWorldTintB;
		if (pParams.totalWorldTintR != SENT)
			totalWorldTintR = pParams.totalWorldTintR;
		if (pParams.totalWorldTintG != SENT)
			totalWorldTintG = pParams.totalWorldTintG;
		if (pParams.totalWorldTintB != SENT)
			totalWorldTintB = pParams.totalWorldTintB;
		// Enum fields compare against their own IGNORE member instead of SENT.
		if (pParams.maskWorldTintType != TINT_TYPE.IGNORE)
			maskWorldTintType = pParams.maskWorldTintType;
		if (pParams.totalWorldTintType != TINT_TYPE.IGNORE)
			totalWorldTintType = pParams.totalWorldTintType;
		if (pParams.edgeColorR != SENT)
			edgeColorR = pParams.edgeColorR;
		if (pParams.edgeColorG != SENT)
			edgeColorG = pParams.edgeColorG;
		if (pParams.edgeColorB != SENT)
			edgeColorB = pParams.edgeColorB;
		if (pParams.edgeBias != SENT)
			edgeBias = pParams.edgeBias;
		// The mask flags follow the same rule: only a PARAM_BOOL other than IGNORE replaces the
		// target's value.
		if (pParams.invertMask != PARAM_BOOL.IGNORE)
			invertMask = pParams.invertMask;
		if (pParams.mirrorMask != PARAM_BOOL.IGNORE)
			mirrorMask = pParams.mirrorMask;
		if (pParams.maskGreyScale != SENT)
			maskGreyScale = pParams.maskGreyScale;
		if (pParams.maskMultiply != SENT)
			maskMultiply = pParams.maskMultiply;
		if (pParams.maskContrast != SENT)
			maskContrast = pParams.maskContrast;
		if (pParams.glitchAmount != SENT)
			glitchAmount = pParams.glitchAmount;
		if (pParams.glitchStaticAmount != SENT)
			glitchStaticAmount = pParams.glitchStaticAmount;
		if (pParams.glitchUseOffset != PARAM_BOOL.IGNORE)
			glitchUseOffset = pParams.glitchUseOffset;
		if (pParams.glitchUseFeedbackMult != PARAM_BOOL.IGNORE)
			glitchUseFeedbackMult = pParams.glitchUseFeedbackMult;
		if (pParams.glitchUseStatic != PARAM_BOOL.IGNORE)
			glitchUseStatic = pParams.glitchUseStatic;
		if (pParams.fractalScaleX != SENT)
			fractalScaleX = pParams.fractalScaleX;
		if (pParams.fractalScaleY != SENT)
			fractalScaleY = pParams.fractalScaleY;
		if (pParams.fractalOffsetX != SENT)
			fractalOffsetX = pParams.fractalOffsetX;
		if (pParams.fractalOffsetY != SENT)
			fractalOffsetY = pParams.fractalOffsetY;
		if (pParams.fractalSeedCoordX != SENT)
			fractalSeedCoordX = pParams.fractalSeedCoordX;
		if (pParams.fractalSeedCoordY != SENT)
			fractalSeedCoordY = pParams.fractalSeedCoordY;
		if (pParams.fractalMaxIterations != SENT)
			fractalMaxIterations = pParams.fractalMaxIterations;
		if (pParams.fractalSpeed != SENT)
			fractalSpeed = pParams.fractalSpeed;
		if (pParams.fractalProgression != SENT)
			fractalProgression = pParams.fractalProgression;
		if (pParams.fractalAnimate != PARAM_BOOL.IGNORE)
			fractalAnimate = pParams.fractalAnimate;
		if (pParams.fractalCycleColors != PARAM_BOOL.IGNORE)
			fractalCycleColors = pParams.fractalCycleColors;
		if (pParams.fisheyeStrength != SENT)
			fisheyeStrength = pParams.fisheyeStrength;
		if (pParams.motionBlurAmount != SENT)
			motionBlurAmount = pParams.motionBlurAmount;
		// An incoming overlayType of NONE is treated as "not given", even though NONE is also a
		// valid stored value.
		if (pParams.overlayType != OVERLAY_TYPE.NONE)
			overlayType = pParams.overlayType;
		if (pParams.uiColorR != SENT)
			uiColorR = pParams.uiColorR;
		if (pParams.uiColorG != SENT)
			uiColorG = pParams.uiColorG;
		if (pParams.uiColorB != SENT)
			uiColorB = pParams.uiColorB;
		if (pParams.eventWaveDuration != SENT)
			eventWaveDuration = pParams.eventWaveDuration;
		
		// The target is modified in place and pParams is only read. Returning this lets the merge
		// be chained or used inline, e.g. base.applyCalcParams(changes).
		return this;
	}
	#endregion
	
	#region Logging
	
	/// <summary>
	/// ToString() method.
	/// </summary>
	/// <returns>Printable string with all info.</returns>
	public override string ToString()
	{
		// The text is built by repeated concatenation through the ref helpers. The Id line comes
		// first, before any section title.
		string result = string.Empty;
		
		// An empty id still prints its label, with nothing after the tab.
		_addLine(ref result, "Id", id);
		
		// Titles only group the output. Fields still at SENT print as -999 and flags print IGNORE,
		// so unset values show up in the log.
		_addTitle(ref result, "Main Properties");
		_addLine(ref result, "Intensity", intensity);
		_addLine(ref result, "Offset", offset);
		_addLine(ref result, "Distortion", distortion);
		
		_addLine(ref result, "BaseGrey", baseGreyScale);
		_addLine(ref result, "BaseMult", baseMultiply);
		_addLine(ref result, "BaseCont", baseContrast);
		
		_addLine(ref result, "MaskGrey", maskGreyScale);
		_addLine(ref result, "MaskMult", maskMultiply);
		_addLine(ref result, "MaskCont", maskContrast);
		
		// Enum values are formatted by their member names, e.g. IGNORE, through string.Format.
		_addLine(ref result, "MaskWType", maskWorldTintType);
		_addLine(ref result, "MaskWR", maskWorldTintR);
		_addLine(ref result, "MaskWG", maskWorldTintG);
		_addLine(ref result, "MaskWB", maskWorldTintB);
		
		_addLine(ref result, "TotWType", totalWorldTintType);
		_addLine(ref result, "TotWR", totalWorldTintR);
		_addLine(ref result, "TotWG", totalWorldTintG);
		_addLine(ref result, "TotWB", totalWorldTintB);
		
		_addLine(ref result, "EdgeColR", edgeColorR);
		_addLine(ref result, "EdgeColG", edgeColorG);
		_addLine(ref result, "EdgeColB", edgeColorB);
		_addLine(ref result, "EdgeBias", edgeBias);
		
		_addLine(ref result, "FishStren", fisheyeStrength);
		_addLine(ref result, "MotBlur", motionBlurAmount);
		
		_addLine(ref result, "UIColR", uiColorR);
		_addLine(ref result, "UIColG", uiColorG);
		_addLine(ref result, "UIColB", uiColorB);
		
		// Lifetime, delay and the overlay type are printed in this section alongside the mask
		// flags.
		_addTitle(ref result, "Flags");
		_addLine(ref result, "InvMask", invertMask);
		_addLine(ref result, "MirMask", mirrorMask);
		_addLine(ref result, "Lifetime", lifetime);
		_addLine(ref result, "Delay", delay);
		_addLine(ref result, "SpecType", overlayType);
		
		// Section order in the output follows these calls, not the order in which the fields are
		// declared.
		_addTitle(ref result, "Sacred Symbols");
		_addLine(ref result, "SacRateL", sacredRateL);
		_addLine(ref result, "SacRateR", sacredRateR);
		
		_addTitle(ref result, "Glitch");
		_addLine(ref result, "GlitchAmt", glitchAmount);
		_addLine(ref result, "GlitchStaticAmt", glitchStaticAmount);
		_addLine(ref result, "GlitchOffset", glitchUseOffset);
		_addLine(ref result, "GlitchFbkMult", glitchUseFeedbackMult);
		_addLine(ref result, "GlitchStatic", glitchUseStatic);
		
		_addTitle(ref result, "Fractal");
		_addLine(ref result, "FrctScaleX", fractalScaleX);
		_addLine(ref result, "FrctScaleY", fractalScaleY);
		_addLine(ref result, "FrctOX", fractalOffsetX);
		_addLine(ref result, "FrctOY", fractalOffsetY);
		_addLine(ref result, "FrctSeedX", fractalSeedCoordX);
		_addLine(ref result, "FrctSeedY", fractalSeedCoordY);
		_addLine(ref result, "FrctMaxIter", fractalMaxIterations);
		_addLine(ref result, "FrctSpeed", fractalSpeed);
		_addLine(ref result, "FrctProg", fractalProgression);
		_addLine(ref result, "FrctAnim", fractalAnimate);
		_addLine(ref result, "FrctColCyc", fractalCycleColors);
		
		// The result begins with the Id line and ends with a newline, because every line written
		// by _addLine ends in one.
		return result;
	}
	
	/// <summary>
	/// Appends one formatted line to the caller's string through ref. pValue is typed as object so
	/// floats, enums and strings share one helper; string.Format renders a null argument as empty
	/// text.
	/// </summary>
	private void _addLine(ref string pString, string pId, object pValue)
	{
		// The label plus colon is padded on the right to at least 13 characters, then a tab and
		// the value follow. Example: "Intensity:" is 10 characters, so it gets 3 spaces, giving
		// "Intensity:   \t0.5\n". Longer labels such as "GlitchStaticAmt:" (16) are not cut, so
		// their tab lands further right.
		pString = pString + string.Format("{0}\t{1}\n", (pId + ":").PadRight(13), pValue);
	}
	
	private void _addTitle(ref string pString, string pTitle)
	{
		// Lines already end in a newline, so the leading newline here leaves one blank line
		// between the previous section and this title.
		pString = pString + "\n" + pTitle + "\n";
	}
	#endregion
}
