// Stand-in for the Unity engine: UnityEngine.TextAsset, a text or binary file loaded through Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		internal TextAsset(byte[] pBytes) { _bytes = pBytes; }

		/// <summary>The file read as UTF-8, without a byte-order mark.</summary>
		public string text
		{
			get
			{
				int tStart = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, tStart, _bytes.Length - tStart);
			}
		}

		public override string ToString() { return text; }
	}
}
