/*
 * Runs a two-pass image effect on the camera's output. The first pass renders the frame through
 * the tint shader into a temporary texture the same size as the source, using the mask* and edge*
 * fields. The second pass renders the frame to the screen through the mask shader, which reads
 * that texture and the mask buffer, using the main* fields and the invert and mirror flags.
 * setMask must run first to supply the mask buffer, and applyParams copies the tuning values into
 * the fields that each frame reads.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Noise/MaskTint")]
public class MaskTintEffect : MonoBehaviour
{

    public Shader tintShader;
    public Shader maskShader;
    public Camera maskWorldCamera;
    public Camera maskStaticCamera;
    public float mainMultiply = 1;
    public float mainColorR;
    public float mainColorG;
    public float mainColorB;
    public float mainContrast = 1;
    public float mainGreyscale;

    public float maskMultiply = 1;
    public float maskColorR;
    public float maskColorG;
    public float maskColorB;
    public float maskContrast = 1;
    public float maskGreyscale;
    public bool maskInvert;
    public bool maskMirror;

    public float edgeColorR;
    public float edgeColorG;
    public float edgeColorB;
    public float edgeBias;
    RenderTexture _maskBuffer;

    float _pixelScale;



    /// <summary>
    /// Builds one material per shader on first request and reuses it on every later frame; the
    /// HideAndDontSave flag keeps these runtime materials out of the scene and out of saves.
    /// </summary>
    private Material getMat(Shader pShader)
    {
        if (__mat == null)
        {
            __mat = new Dictionary<Shader, Material>();
        }
        if (!__mat.ContainsKey(pShader))
        {
            __mat.Add(pShader, new Material(pShader));
           __mat[pShader].hideFlags = HideFlags.HideAndDontSave;
        }
        return __mat[pShader];
   }


    // Use this for initialization
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Stays null until the first getMat call and goes back to null in OnDisable.
    /// </summary>
    private Dictionary<Shader, Material> __mat = null;

    /// <summary>
    /// Destroys every cached material and drops the dictionary, so re-enabling the component makes
    /// getMat build fresh materials.
    /// </summary>
    void OnDisable()
    {
        if (__mat != null)
        {
            foreach (Material __material in __mat.Values)
            {
                DestroyImmediate(__material);
            }

            __mat = null;
        }
    }

    /// <summary>
    /// Both cameras render into the same texture, which becomes the _MaskTex of the second pass;
    /// both camera fields must be assigned before this is called.
    /// </summary>
    public void setMask(RenderTexture pMask)
    {
        _maskBuffer = pMask;
        maskWorldCamera.targetTexture = _maskBuffer;
        maskStaticCamera.targetTexture = _maskBuffer;
    }

    /// <summary>
    /// The main* fields come from the base* and totalWorldTint* parameters, while the mask* fields
    /// come from the mask* and maskWorldTint* parameters; the two boolean flags are true only when
    /// the enum equals PARAM_BOOL.TRUE.
    /// </summary>
    public void applyParams(OverlayParams pParams)
    {
        maskInvert = pParams.invertMask == PARAM_BOOL.TRUE;
        maskMirror = pParams.mirrorMask == PARAM_BOOL.TRUE;

        mainGreyscale = pParams.baseGreyScale;
        mainMultiply = pParams.baseMultiply;
        mainContrast = pParams.baseContrast;
        maskColorR = pParams.maskWorldTintR;
        maskColorG = pParams.maskWorldTintG;
        maskColorB = pParams.maskWorldTintB;

        maskGreyscale = pParams.maskGreyScale;
        maskMultiply = pParams.maskMultiply;
        maskContrast = pParams.maskContrast;
        mainColorR = pParams.totalWorldTintR;
        mainColorG = pParams.totalWorldTintG;
        mainColorB = pParams.totalWorldTintB;

        edgeColorR = pParams.edgeColorR;
        edgeColorG = pParams.edgeColorG;
        edgeColorB = pParams.edgeColorB;
        edgeBias = pParams.edgeBias;


    }


    // Called by the camera to apply the image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {

        Material __material;
        // Point filtering keeps the first pass's pixels unblended when the second pass samples
        // them.
        RenderTexture __outlineTexture = RenderTexture.GetTemporary(source.width, source.height);
        __outlineTexture.filterMode = FilterMode.Point;
        
        __material = getMat(tintShader);
        __material.SetVector("_Tint", new Vector4(maskColorR, maskColorG, maskColorB, 1.0f));
        __material.SetFloat("_GreyScaleMask", maskGreyscale);
        __material.SetFloat("_ContrastMask", maskContrast);
        __material.SetFloat("_ColorThreshold", edgeBias);
        __material.SetColor("_OutlineColor", new Vector4(edgeColorR, edgeColorG, edgeColorB, 1.0f));
        __material.SetFloat("_MultiplyMask", maskMultiply);
        
        // This pass must run before the second one, because its output is read there as
        // _FilterTex.
        Graphics.Blit(source, __outlineTexture, __material);

        __material = getMat(maskShader);       
        
        __material.SetTexture("_MaskTex", _maskBuffer);
        __material.SetTexture("_FilterTex", __outlineTexture);     
        __material.SetFloat("_InvertMask", (maskInvert) ? 1.0f : 0.0f);
        __material.SetFloat("_MirrorMask", (maskMirror) ? 1.0f : 0.0f);
        __material.SetColor("_Color", new Vector4(mainColorR, mainColorG, mainColorB, 1.0f));
        __material.SetFloat("_GreyScale", mainGreyscale);
        __material.SetFloat("_Multiply", mainMultiply);
        __material.SetFloat("_Contrast", mainContrast);


        // This also starts from the original source, not from the first pass's output, which
        // reaches it only through _FilterTex.
        Graphics.Blit(source, destination, __material); //blit com a mascara

        // The temporary texture goes back to the pool every frame, once the second pass has used
        // it.
        RenderTexture.ReleaseTemporary(__outlineTexture);

    }
}
