/*
 * Static helpers for a Unity game: they format numbers and times, build dictionaries from paired
 * arguments, do small angle and rotation math, and read and write lists with BinaryWriter and
 * BinaryReader. The save region turns objects into XML strings, optionally DES-encrypts them, and
 * stores them both in Steam Cloud remote storage and under Application.persistentDataPath. Loading
 * checks Steam Cloud, then the local file, then PlayerPrefs. The steamCloud preference, read from
 * PlayerPrefs, decides whether the cloud is used at all.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;

public class WMUtils {

	private static Action callback;

	// ____________________________________________________________________________________________________ TIME

	public static string ratioToPercent(float pCurrent, float pMax) {
		float percentage = pCurrent / pMax * 100;
		return string.Format("{0:0.#}%", percentage);
	}

	public static string timeString(float pVal) {
		if (pVal <= 0) return "-";
		int time = Mathf.FloorToInt(pVal);
		// Example: 3725 seconds gives 3725/60 = 62, which is over 60, so hours = 1, time becomes
		// 125, and the result is "1:02:05". Shorter times use the m:ss form, for example 125 gives
		// "2:05".
		if (time / 60 > 60) {
			int hours = (time / 60) / 60;
			time -= hours * 60 * 60;
			return string.Format("{0:0}:{1:00}:{2:00}", hours, time / 60, time % 60);
		} else {
			return string.Format("{0:0}:{1:00}", time / 60, time % 60);
		}
	}

	public static string cultureString(float pVal) {
		return pVal.ToString("N0");
	}

	public static string ratioToValue(float pCurrent, float pMax) {
		return Mathf.FloorToInt(pCurrent) + "/" + Mathf.FloorToInt(pMax);
	}

	// ____________________________________________________________________________________________ GENERAL

	public static WMDictionary<string, object> paramsToStringObjectDictionary(params object[] pParams) {
		WMDictionary<string, object> d = new WMDictionary<string, object>();
		// Arguments are read as key, value pairs. With an odd count the last key has no value, and
		// the bounds check drops it.
		for (int i = 0; i < pParams.Length; i+=2) {
			if (i < pParams.Length-1) {
				d.Add(Convert.ToString(pParams[i]), pParams[i+1]);
			}
		}
		return d;
	}

	public static WMDictionary<string, string> paramsToStringStringDictionary(params object[] pParams) {
		WMDictionary<string, string> d = new WMDictionary<string, string>();
		for (int i = 0; i < pParams.Length; i+=2) {
			if (i < pParams.Length-1) {
				d.Add(Convert.ToString(pParams[i]), Convert.ToString(pParams[i+1]));
			}
		}
		return d;
	}

	public static XmlDocument createXml(string pText) {
		XmlDocument x = new XmlDocument();
		// A null resolver keeps LoadXml from fetching external DTDs or entities named in the text.
		// A null pText throws on Length, and malformed text throws from LoadXml.
		x.XmlResolver = null;
		if (pText.Length < 1) {
			Debug.Log("[WMUtils](createXml) No content in string");
			return null;
		}
		x.LoadXml(pText);
		return x;
	}

	public static void roatePointInGameSpace(WMPoint pPoint, float pX, float pY, float pZ, float pRot) {
		pPoint.to(pZ, pX, 0); // move point to 0 z
        pPoint.rotate(pRot); // rotate around the z axis
		pPoint.to(pPoint.y, pY, pPoint.x); // move x and z back to their positions
	}

	public static float normalizeAngle(float pAngle) {
		while (pAngle < -180) pAngle += 360;
		while (pAngle > 180) pAngle -= 360;
		return pAngle;
	}

	public static string convertFloatToTimeString(float pTime) {
		// Example: 75.36 gives min 1, leaving 15.36. Then sec is 15, leaving 0.36, and mil is 3,
		// so the result is "01:15.3". Only tenths are shown, and minutes are not wrapped into
		// hours.
		int min = Mathf.FloorToInt(pTime / 60);
		pTime -= min * 60;
		int sec = Mathf.FloorToInt(pTime);
		pTime -= sec;
		int mil = Mathf.FloorToInt(pTime * 10);
		string str = (min < 10?"0":"") + min + ":" + (sec < 10?"0":"") + sec + "." + mil;
		return str;
	}

	public static bool isIPad() {
		bool val = false;
		return val;
	}

	public static bool isLowQualityDevice() {
		return false;
	}

	public static Vector3 rotateAroundPoint(Vector3 pPoint, Vector3 pPivot, Quaternion pAngle) {
		// This moves the pivot to the origin, rotates the offset by the quaternion, then moves it
		// back.
		return pAngle * (pPoint - pPivot) + pPivot;
	}

	// ____________________________________________________________________________________________________ CATEGORY

	public static void DispatchMonoTween(string pId, string pActivation) {
		if (pId == string.Empty || pActivation == string.Empty) return;
	}

	// ____________________________________________________________________________________________________ ARRAY

	public static bool addStringToArrayWithoutDuplicates(string pString, List<string> pArray) {
		// This is a linear scan using ordinal string equality. It returns false and leaves the
		// list untouched when the string is already present.
		foreach (string checkStr in pArray) {
			if (checkStr == pString) return false;
		}
		pArray.Add(pString);
		return true;
	}

	public static List<string> removeDuplicatesFromStringArray(List<string> pArray) {
		// Each string's first occurrence is kept, in its original order. Because every add scans
		// the result, cost grows with the square of the list length.
		List<string> unduplicatedArray = new List<string>();
		foreach (string str in pArray) {
			addStringToArrayWithoutDuplicates(str, unduplicatedArray);
		}
		return unduplicatedArray;
	}

	// ____________________________________________________________________________________________________ ENUM

	public static T[] getEnumList<T>() {
        // Enum.GetValues throws ArgumentException when T is not an enum type.
        return Enum.GetValues(typeof(T)) as T[];
    }
    
    public static string[] getEnumNames<T>() {

		T[] enumArr = getEnumList<T>();
		string[] stringArr = new string[enumArr.Length];
		for (int a = 0; a < stringArr.Length; a++) {
			stringArr[a] = enumArr[a].ToString();
		}
		enumArr = null;
		return stringArr;
	}
    
    public static T stringToEnum<T>(string pString, bool pLog=false) {

		// An empty string returns default(T) without parsing. A null string throws here, since
		// only ArgumentException is caught below.
		if (pString.Length < 1) return default(T);

		try {
			// The parse is case-sensitive and also accepts numeric strings. An OverflowException
			// from an out-of-range number is not caught.
			return (T)Enum.Parse(typeof(T), pString);
		} catch(ArgumentException) {
			if (pLog) Debug.Log("[WMUtils](stringToEnum) No enum of type " + typeof(T)+ " named \"" + pString + "\"");
			return default(T);
		}
	}

	// ____________________________________________________________________________________________________ CAMERA

	public static void normalizeCameraToSize(Camera pCamera, int pPixelsPerMeter = 100) {
        // Example: a STAGE_HEIGHT of 10 with the default 100 pixels per meter gives an
        // orthographic size of 500.
        pCamera.orthographicSize = Mathf.Floor((ConstantsApp.STAGE_HEIGHT/2f) * pPixelsPerMeter);
        Debug.Log("NORMALIZING CAMERA: " + pCamera.gameObject.name + " : " + pCamera.orthographicSize);
	}

	// ____________________________________________________________________________________________________ WRITE

	public static void writeEnumList <T>(List<T> pList, BinaryWriter pWriter) {
		// The format is an Int32 count followed by each value's name as a length-prefixed string.
		// Because readEnumList parses these names back, renaming an enum member makes older data
		// throw on read.
		pWriter.Write(pList.Count);
		for (int a = 0; a < pList.Count; a++) {
			pWriter.Write(pList[a].ToString());
		}
	}

	public static void readEnumList <T>(List<T> pList, BinaryReader pReader) {
		// The target list is cleared first, so the result holds only what was read. Reads must
		// follow the same order as the matching writes.
		pList.Clear();
		int count = pReader.ReadInt32();
		for (int a = 0; a < count; a++) {
			pList.Add((T)Enum.Parse(typeof(T), pReader.ReadString()));
		}
	}

	public static void writeList (List<int> pList, BinaryWriter pWriter) {
		pWriter.Write(pList.Count);
		for (int a = 0; a < pList.Count; a++) {
			pWriter.Write(pList[a]);
		}
	}

	public static void readList (List<int> pList, BinaryReader pReader) {
		pList.Clear();
		int count = pReader.ReadInt32();
		for (int a = 0; a < count; a++) {
			pList.Add(pReader.ReadInt32());
		}
	}

	public static void writeList (List<string> pList, BinaryWriter pWriter) {
		pWriter.Write(pList.Count);
		for (int a = 0; a < pList.Count; a++) {
			pWriter.Write(pList[a]);
		}
	}

	public static void readList (List<string> pList, BinaryReader pReader) {
		pList.Clear();
		int count = pReader.ReadInt32();
		for (int a = 0; a < count; a++) {
			pList.Add(pReader.ReadString());
		}
	}

	#region save

	public static string serialize<T>(T pData, bool pEncrypt) {

		// Serialize the save data
		XmlSerializer serializerData = new XmlSerializer(typeof(T));
		// Indentation and the XML declaration are left out, so the output is one compact string.
		XmlWriterSettings settingsData = new XmlWriterSettings(){Encoding = new UnicodeEncoding(false, false), Indent=false, OmitXmlDeclaration=true};
		StringWriter textWriterData = new StringWriter();
		XmlWriter xmlWriterData = XmlWriter.Create(textWriterData, settingsData);
		serializerData.Serialize(xmlWriterData, pData);
		serializerData = null;
		settingsData = null;
		xmlWriterData = null;
		string serializedString = textWriterData.ToString();

		// Encrypt the save data
		if (pEncrypt) {
			DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
			csp.GenerateIV();
			// The key is derived with Rfc2898 (PBKDF2) from a fixed passphrase, using the random
			// IV as the salt and 1000 iterations. deserialize must repeat exactly these settings
			// to recover the key.
			Rfc2898DeriveBytes pdfk = new Rfc2898DeriveBytes("SAVE_DATA_PASSWORD", csp.IV, 1000);
			byte[] bytes = pdfk.GetBytes(8);
			using(MemoryStream ms = new MemoryStream()) {
       			using (CryptoStream cs = new CryptoStream(ms, csp.CreateEncryptor(bytes, csp.IV), CryptoStreamMode.Write)) {
				// The 8-byte IV is written in clear at the front of the stream, before any
				// ciphertext, so the output is IV followed by ciphertext.
				ms.Write(csp.IV,0,csp.IV.Length);
        		byte[] data = UTF8Encoding.UTF8.GetBytes(serializedString);
				cs.Write(data,0,data.Length);
				// FlushFinalBlock pads and writes the last block. It must run before ms.ToArray,
				// or the Base64 text would be missing the tail.
				cs.FlushFinalBlock();
				serializedString = Convert.ToBase64String(ms.ToArray());
               }
     		}
			csp = null;
			pdfk = null;
			bytes = null;
		}
		return serializedString;
	}

	public static T deserialize<T>(string pString, bool pDecrypt) {

		// Null or empty input gives default(T), the same result as missing data.
		if (string.IsNullOrEmpty(pString)) return default(T);

		try {
			// Decrypt and de-serialize the save data
			if (pDecrypt) {
				byte[] bytes = Convert.FromBase64String(pString);
				using (MemoryStream ms = new MemoryStream(bytes)) {
					DESCryptoServiceProvider csp = new DESCryptoServiceProvider();			
					byte[] IV = new byte[8];
					// The first 8 bytes are the IV that serialize placed in front. The remaining
					// stream is decrypted with the key derived again from it.
					ms.Read(IV,0,IV.Length);
					Rfc2898DeriveBytes pdfk = new Rfc2898DeriveBytes("SAVE_DATA_PASSWORD", IV, 1000);		
					byte[] key = pdfk.GetBytes(8);
					using (CryptoStream cs = new CryptoStream(ms, csp.CreateDecryptor(key, IV), CryptoStreamMode.Read)) {			
						using (StreamReader sr = new StreamReader(cs)) {
				    		pString = sr.ReadToEnd();
						}
					}
				}
			}

   		XmlSerializer serializerData = new XmlSerializer(typeof(T));
		XmlReaderSettings settingsData = new XmlReaderSettings();
		StringReader textReaderData = new StringReader(pString);
		XmlReader xmlReaderData = XmlReader.Create(textReaderData, settingsData);
		return (T)serializerData.Deserialize(xmlReaderData);

		} catch(Exception) {
			// does not exist, so do nothing
		}
		return default(T);
	}

	public static void writeFile<T>(PropsSaveData pProps, T pSaveData, bool pEncrypt) {

		string data = serialize<T>(pSaveData, pEncrypt);
		Debug.Log("Saving File: " + pProps.fileName);

		// save to the SteamCloud
		if (steamCloud && SteamManager.Initialized) {
			// Base64 output from encryption is pure ASCII, so this byte conversion keeps it
			// exactly.
			Byte[] byt = System.Text.Encoding.ASCII.GetBytes(data);
			Steamworks.SteamRemoteStorage.FileWrite(_getDataFileName(pProps.fileName), byt, byt.Length);
			byt = null;
		}

		// save to the device
		StreamWriter sw = File.CreateText(_getDataFilePath(pProps.fileName));
		sw.Write(data);
		sw.Close();
		sw = null;
	}

	public static bool hasFile(string pFile) {

		// code for loading data from the steamCloud
		if (steamCloud && SteamManager.Initialized && Steamworks.SteamRemoteStorage.FileExists(_getDataFileName(pFile))) {
			return true;
		}

		// code for loading data from the device
		if(File.Exists(_getDataFilePath(pFile))) {
			return true;
		}

		// code for loading old data from the plist system
		if(PlayerPrefs.GetString(pFile) != string.Empty) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// pComplete is invoked exactly once and synchronously. A source that yields an empty string
	/// falls through to the next source.
	/// </summary>
	public static void loadFile<T>(Action<T> pComplete, string pFile, bool pDecrpyt) {

		string rawData = string.Empty;

		// code for loading data from the steamCloud
		if (steamCloud && SteamManager.Initialized && Steamworks.SteamRemoteStorage.FileExists(_getDataFileName(pFile))) {
			int size = Steamworks.SteamRemoteStorage.GetFileSize(_getDataFileName(pFile));
			byte[] bytes = new byte[size];
			Steamworks.SteamRemoteStorage.FileRead(_getDataFileName(pFile), bytes, size);		
			rawData = System.Text.Encoding.ASCII.GetString(bytes);
			bytes = null;
			if (rawData != null && rawData != string.Empty) {
				pComplete.Invoke(deserialize<T>(_finishLoadFile(rawData, pFile, "SteamCloud"), pDecrpyt));
				return;
			}
		}

		// code for loading data from the device
		if(File.Exists(_getDataFilePath(pFile))) {
			StreamReader sr = File.OpenText(_getDataFilePath(pFile));
			// Lines are joined without their line breaks. This suits Base64 and the unindented XML
			// that serialize produces.
			string input = sr.ReadLine();
			while (input != null) {
				rawData += input;
				input = sr.ReadLine();
			}
			sr.Close();
			sr = null;
			input = null;
			if (rawData != null && rawData != string.Empty) {
				pComplete.Invoke(deserialize<T>(_finishLoadFile(rawData, pFile, "PersistentData"), pDecrpyt));
				return;
			}
		}

		// code for loading old data from the plist system
		rawData = PlayerPrefs.GetString(pFile);
		if(rawData != string.Empty) {
			pComplete.Invoke(deserialize<T>(_finishLoadFile(rawData, pFile, "PlayerPrefs"), pDecrpyt));
			return;
		}

		// Because the string is empty, deserialize returns default(T) at once, so the caller
		// receives null or a default value.
		pComplete.Invoke(deserialize<T>(_finishLoadFile(string.Empty, pFile, "Load Failed"), false));
	}

	private static string _finishLoadFile(string pData, string pFile, string pType) {
		Debug.Log("Loading File: ( " + pType + " ) " + pFile);
		return pData;
	}

	public static void deleteFile(string pFile) {
		// The file is removed from all three stores that loadFile reads, so later hasFile calls
		// return false.
		PlayerPrefs.DeleteKey(pFile);

        // code for deleting data from the device
        if (File.Exists(_getDataFilePath(pFile)))
        {
			Debug.Log("Delete File: ( PersistentData ) " + pFile);
            File.Delete(_getDataFilePath(pFile));
        }

        // code for deleting data from the steamCloud
        if (steamCloud && SteamManager.Initialized && Steamworks.SteamRemoteStorage.FileExists(_getDataFileName(pFile)))
        {
			Debug.Log("Delete File: ( SteamCloud ) " + pFile);
			Steamworks.SteamRemoteStorage.FileDelete(_getDataFileName(pFile));
        }
	}

	private static string _getDataFilePath(string pFile) {
		// Local files are stored as persistentDataPath/name.wmdata, while the cloud uses only
		// name.wmdata.
		return Application.persistentDataPath + "/" + _getDataFileName(pFile);
	}

	private static string _getDataFileName(string pFile) {
		return pFile + ".wmdata";
	}

	#endregion

	#region preferences

	public static bool steamCloud {
		get {
			// Cloud saving is on by default until the player stores a choice.
			if (!PlayerPrefs.HasKey("steam_cloud")) return true;
			return PlayerPrefs.GetInt("steam_cloud") == 1;
		}
		set {
 			PlayerPrefs.SetInt("steam_cloud", value?1:0);
			// The stored value is 1 or 0, and ConstantsApp.loadPreferences is then called with an
			// empty callback.
			ConstantsApp.loadPreferences(()=>{});
		}
	}

	#endregion
}

/// <summary>
/// Bundles one pending save: its file properties, the data to write and whether to encrypt it.
/// </summary>
public class SaveQueue {

	public PropsSaveData props;
	public ISaveData data;
	public bool encrypt;

	public SaveQueue(PropsSaveData pProps, ISaveData pData, bool pEncrypt) {
		props = pProps;
		data = pData;
		encrypt = pEncrypt;
	}

	public void dispose() {
		props = null;
		// dispose also disposes the held data. A second call throws, because data is already null.
		data.dispose();
		data = null;
	}
}
