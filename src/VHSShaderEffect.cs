/*
 * Runs a one-pass noise effect on the camera's output through a cached material for the VHS
 * shader. Each frame it scales the distortion and offset fields, takes a new random seed and blits
 * the frame with a tint. When a shared flag asks for one, it also copies the finished frame into a
 * screenshot texture.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simulates poor image quality of VHS over analog cable.
///
/// </summary>
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Noise/VHS")]


public class VHSShaderEffect : MonoBehaviour
{

    public Shader vhsShader;
    public float distortion = 1;
    public float offset;
    public float uiTintR = 1;
    public float uiTintG = 1;
    public float uiTintB = 1;

    /// <summary>
    /// Works like the shader-to-material cache in MaskTintEffect, and OnDisable clears it the same
    /// way.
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

    private Dictionary<Shader, Material> __mat = null;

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

    public void applyParams(OverlayParams pParams)
    {
        distortion = pParams.distortion;
        
        offset = pParams.offset;
        uiTintR = pParams.uiColorR;
        uiTintG = pParams.uiColorG;
        uiTintB = pParams.uiColorB;

    }
    
    // Called by the camera to apply the image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        
        Material __material = getMat(vhsShader);
        // The shader gets scaled values: a distortion of 1 becomes 0.0015 and an offset of 50
        // becomes 0.5.
        __material.SetFloat("_Static", distortion * 0.0015f);
        __material.SetFloat("_Offset", offset * 0.01f);       
        // A new seed is drawn on every frame.
        __material.SetFloat("_Seed", SolterexCloud.instance.random.random(""));
        __material.SetVector("_Tint", new Vector4(uiTintR, uiTintG, uiTintB, 1.0f));
        Graphics.Blit(source, destination,__material);
        
        // The flag is cleared before the copy is made, so each request yields only one capture.
        if(SolterexCloud.instance.getBool(CLOUD.BOOL_TAKE_SCREENSHOT_NEXT_FRAME))
        {
            SolterexCloud.instance.setBool(CLOUD.BOOL_TAKE_SCREENSHOT_NEXT_FRAME, false);
            // The copy has the size of the destination and is not released in this method, so it
            // stays allocated after the frame; setting the local to null does not free it.
            RenderTexture __screenshot = RenderTexture.GetTemporary(destination.width, destination.height);
            Graphics.Blit(destination, __screenshot);
            ConstantsApp.screenshot = __screenshot;
            __screenshot = null;
            
        }
    }
}
