// Stand-in for the Unity engine: UnityEngine.Shader, a GPU program known by name; every shader is
// "supported" and draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

		public bool isSupported { get { return true; } }

		/// <summary>The shader named pName; the same object for the same name.</summary>
		public static Shader Find(string pName)
		{
			Shader tShader;
			if (!_shaders.TryGetValue(pName, out tShader))
			{
				tShader = new Shader();
				tShader.name = pName;
				_shaders[pName] = tShader;
			}
			return tShader;
		}
	}
}
