/*
 * Builds a per-region table of localized strings from every XML text asset in one resource folder
 * and answers lookups against the current region. Each file supplies one region, named on its root
 * element, and each entry carries text, a font, a scale and offsets. parseLocalization must run
 * before any lookup, because the lookups index the current region directly, starting with "en",
 * and an absent region throws.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;


public class WMLocalization
{
	/// <summary>
	/// The outer key is the region and the inner key is the string id.
	/// </summary>
	private Dictionary<string, Dictionary<string, WMLocalizationData>> _localization;
	private string _region;

	public WMLocalization()
	{
		_localization = new Dictionary<string, Dictionary<string, WMLocalizationData>>();
		_region = "en";
	}

	public void parseLocalization()
	{
		string[] tLoc = SolterexCloud.instance.assets.loadResourceTextFolder("Data/xml/localization");
		for(int i = 0; i < tLoc.Length; i++)
		{
			_parseXml(WMUtils.createXml(tLoc[i]));
		}
	}

	private void _parseXml(XmlDocument pXml)
	{

		XmlNode tRoot = pXml.SelectSingleNode("strings");
		string tRegion = tRoot.Attributes.GetNamedItem("region").InnerText;

		Dictionary<string, WMLocalizationData> tLocRegionXml = new Dictionary<string, WMLocalizationData>();
		// Each region must come from exactly one file, because Dictionary.Add rejects a repeated
		// region.
		_localization.Add( tRegion, tLocRegionXml );

		string tId;
		foreach(XmlNode tNode in tRoot.SelectNodes("string"))
		{
			tId = tNode.Attributes.GetNamedItem("id").InnerText;
			// Within a file the first entry for an id wins; later ones are logged and skipped.
			if( tLocRegionXml.ContainsKey( tId ) )
			{
				Debug.Log("LOCALIZATION CONTAINS DUPLICATE : "+tId);
				continue;
			}
			// Every string node needs id, fontName, fontScale, offsetX and offsetY attributes. The
			// numbers are parsed with the invariant culture, so "1.5" reads as 1.5 on any device
			// locale.
			tLocRegionXml.Add( tId ,
							   new WMLocalizationData( tId,
													   tNode.InnerText,
													   tNode.Attributes.GetNamedItem("fontName").InnerText,
													   float.Parse( tNode.Attributes.GetNamedItem("fontScale").InnerText, CultureInfo.InvariantCulture ),
													   float.Parse( tNode.Attributes.GetNamedItem("offsetX").InnerText, CultureInfo.InvariantCulture ),
													   float.Parse( tNode.Attributes.GetNamedItem("offsetY").InnerText, CultureInfo.InvariantCulture ) ) );
		}

		tRegion = null;
		tLocRegionXml = null;
		tId = null;
	}

	public void setRegion( string pRegion )
	{
		// An unknown region falls back to "en" rather than keeping the current one.
		if( !_localization.ContainsKey(pRegion) )
		{
			Debug.Log("[WMLocalization] No localization available for region \""+pRegion+"\"");
			_region = "en";
			return;
		}
		_region = pRegion;
	}

	public WMLocalizationData getLocalizationData( string pId )
	{
		// An empty id maps to the "empty_default" entry, which must then exist in each region.
		if(pId == string.Empty){ pId = "empty_default"; }
		if( !_localization[ _region ].ContainsKey( pId ) )
		{
			Debug.Log("[WMLocalization] ERROR: No localization data for : '"+pId+"'");
			return null;
		}
		return _localization[ _region ][ pId ];
	}

	public bool hasLocalizationData( string pId )
	{
		// Unlike the getters, an empty id is not mapped to "empty_default" here.
		return _localization[ _region ].ContainsKey( pId );
	}

	public FONT getLocalizationFont( string pId )
	{
		if(pId == string.Empty){ pId = "empty_default"; }
		if( !_localization[ _region ].ContainsKey( pId ) )
		{
			Debug.Log("[WMLocalization] ERROR: No localization data for : '"+pId+"'");
			return FONT.NONE;
		}
		return _localization[ _region ][ pId ].font;
	}

	public string getLocalizationString( string pId )
	{
		if(pId == string.Empty){ pId = "empty_default"; }
		if( !_localization[ _region ].ContainsKey( pId ) )
		{
			Debug.Log("[WMLocalization] ERROR: No localization data for : '"+pId+"'");
			return string.Empty;
		}
		return _localization[ _region ][ pId ].data;
	}

	
}

public class WMLocalizationData
{
	private string _id;
	private string _string;
	private FONT _font;
	private float _scale;
	private float _offsetX;
	private float _offsetY;

	public WMLocalizationData(string pId, string pString, string pFont, float pScale, float pOffsetX, float pOffsetY)
	{
		_id = pId;
		// Both a literal backslash-n pair and a <br> tag in the XML text become real line breaks.
		_string = pString.Replace("\\n", "\n").Replace("<br>", "\n");
		_font = WMUtils.stringToEnum<FONT>( pFont, true );
		_scale = pScale;
		_offsetX = pOffsetX;
		_offsetY = pOffsetY;
	}

	public string id{ get{ return _id; } }
	public string data{ get{ return _string; } }
	public FONT font{ get{ return _font; } }
	public float scale{  get{ return _scale; } }
	public float offsetX{ get{ return _offsetX; } }
	public float offsetY{ get{ return _offsetY; } }
	public override string ToString()
	{
		return string.Format("[WMLocalizationData] id:{0} data:{1} font:{2} scale:{3} offsetX:{4} offsetY:{5}", _id, _string, _font.ToString(), _scale, _offsetX, _offsetY);
	}
}
