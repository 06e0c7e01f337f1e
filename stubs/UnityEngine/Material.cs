// Stand-in for the Unity engine: UnityEngine.Material, a shader and its parameter values; the
// values are kept (and can be read back) but nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		private Dictionary<string, float> _floats = new Dictionary<string, float>();
		private Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
		private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public Material(Shader pShader)
		{
			shader = pShader;
			name = pShader == null ? "" : pShader.name;
		}

		public Material(Material pSource)
		{
			shader = pSource.shader;
			name = pSource.name;
			_floats = new Dictionary<string, float>(pSource._floats);
			_vectors = new Dictionary<string, Vector4>(pSource._vectors);
			_colors = new Dictionary<string, Color>(pSource._colors);
			_textures = new Dictionary<string, Texture>(pSource._textures);
		}

		public void SetFloat(string pName, float pValue) { _floats[pName] = pValue; }
		public void SetVector(string pName, Vector4 pValue) { _vectors[pName] = pValue; }
		public void SetColor(string pName, Color pValue) { _colors[pName] = pValue; }
		public void SetTexture(string pName, Texture pValue) { _textures[pName] = pValue; }

		/// <summary>
		/// A name that was never set gives null silently here, while Unity logs an error when the
		/// shader has no such texture property.
		/// </summary>
		public Texture GetTexture(string pName) { Texture tValue; return _textures.TryGetValue(pName, out tValue) ? tValue : null; }

		/// <summary>The "_MainTex" texture.</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

	}
}
