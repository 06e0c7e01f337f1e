// Stand-in for Steamworks.NET's SteamRemoteStorage (Steam Cloud files). With no Steam client
// there is no cloud: nothing exists there, and writes and reads fail.
namespace Steamworks
{
	/// <summary>
	/// Steam Cloud file calls, answering as a machine with no Steam client.
	/// </summary>
	public static class SteamRemoteStorage
	{
		public static bool FileExists(string pFile) { return false; }

		public static int GetFileSize(string pFile) { return 0; }

		public static bool FileWrite(string pFile, byte[] pData, int pSize) { return false; }

		public static int FileRead(string pFile, byte[] pData, int pSize) { return 0; }

		public static bool FileDelete(string pFile) { return false; }
	}
}
