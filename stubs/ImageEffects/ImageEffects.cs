// Stand-in for Unity's standard-assets image effects: ImageEffects, shared helpers of the effects.
using UnityEngine;

public static class ImageEffects
{
	/// <summary>
	/// Draws pSource into pDestination twisted by pAngle degrees around pCenter (0..1 of the image)
	/// within pRadius: the material gets the parameters and the blit draws nothing here.
	/// </summary>
	public static void RenderDistortion(Material pMaterial, RenderTexture pSource, RenderTexture pDestination, float pAngle, Vector2 pCenter, Vector2 pRadius)
	{
		pMaterial.SetVector("_CenterRadius", new Vector4(pCenter.x, pCenter.y, pRadius.x, pRadius.y));
		pMaterial.SetFloat("_Angle", pAngle * Mathf.Deg2Rad);
		Graphics.Blit(pSource, pDestination, pMaterial);
	}
}
