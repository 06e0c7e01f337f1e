// Stand-in for the Steamworks.NET SteamManager behaviour: there is no Steam client on this
// machine, so Steam never initializes and the game keeps its saves on the device.
using UnityEngine;

/// <summary>
/// Steam's lifetime behaviour. Initialized stays false: no Steam client runs here.
/// </summary>
public class SteamManager : MonoBehaviour
{
	public static bool Initialized { get { return false; } }
}
