// Stand-in for Unity's standard-assets image effects: ImageEffectBase, the base of a camera effect
// that owns one material made from its shader.
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour
{
	/// <summary>The shader the effect draws with.</summary>
	public Shader shader;
	private Material _material;

	/// <summary>Switches the effect off when its shader is missing or unsupported.</summary>
	protected virtual void Start()
	{
		if (shader == null || !shader.isSupported) enabled = false;
	}

	/// <summary>The effect's material, made from shader on first use and hidden from the scene.</summary>
	protected Material material
	{
		get
		{
			if (_material == null)
			{
				_material = new Material(shader);
				_material.hideFlags = HideFlags.HideAndDontSave;
			}
			return _material;
		}
	}

	protected virtual void OnDisable()
	{
		if (_material != null) DestroyImmediate(_material);
	}
}
