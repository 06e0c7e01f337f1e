using System.Text;
using UnityEngine;

/// <summary>
/// A line or block of text taken from WMLocalization by id, with values formatted into it. The
/// text, anchor and colour are kept on the GameObject's TextMesh. Sizes are measured from the
/// character count: a glyph is _CHAR_WIDTH wide and a line _LINE_HEIGHT tall, times the
/// localization entry's font scale.
/// </summary>
public class TextLocalized : Element
{
	private const float _CHAR_WIDTH = 6f;
	private const float _LINE_HEIGHT = 10f;

	private TextMesh _textMesh;
	private string _id;
	private string _rawText;
	private float _fontScale;
	private int _wordWrapWidth;

	/// <summary>
	/// pFontSize and pLineSpacing go to the TextMesh when not 0; pWordWrapWidth (0 for none)
	/// is the width in parent units past which lines break at spaces.
	/// </summary>
	public TextLocalized( string pId, TextAnchor pAnchor = TextAnchor.MiddleCenter,
	                      int pFontSize = 0, float pLineSpacing = 0, int pWordWrapWidth = 0,
	                      float x = 0, float y = 0, float z = 0,
	                      float rotX = 0, float rotY = 0, float rotZ = 0,
	                      float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0,
	                      params object[] pValues )
		: base( ASSET.NONE, SPRITE.NONE, "Text", x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_textMesh = _root.AddComponent<TextMesh>();
		if( pFontSize != 0 )
			_textMesh.fontSize = pFontSize;
		if( pLineSpacing != 0 )
			_textMesh.lineSpacing = pLineSpacing;
		_wordWrapWidth = pWordWrapWidth;
		setAnchor( pAnchor );
		setText( pId, pValues );
	}

	public override void dispose()
	{
		_textMesh = null;
		base.dispose();
	}

	// =========================================================
	//
	// TEXT
	//
	// =========================================================

	/// <summary>
	/// Shows the localized string for pId with pValues formatted into its {0}, {1}... slots. An
	/// empty id reads the "empty_default" entry.
	/// </summary>
	public void setText( string pId, params object[] pValues )
	{
		_id = ( pId == null ) ? string.Empty : pId;

		WMLocalization tLoc = SolterexCloud.instance.localization;
		string tString = tLoc.getLocalizationString( _id );
		WMLocalizationData tData = ( _id == string.Empty || tLoc.hasLocalizationData( _id ) ) ? tLoc.getLocalizationData( _id ) : null;
		_fontScale = ( tData != null && tData.scale > 0 ) ? tData.scale : 1f;

		if( pValues != null && pValues.Length > 0 )
		{
			tString = string.Format( tString, pValues );
		}
		_rawText = tString;
		_applyText();
	}

	/// <summary>Breaks lines at spaces so no line is wider than pWidth (scaled units).</summary>
	public TextLocalized setWordWrapWidth( int pWidth )
	{
		_wordWrapWidth = pWidth;
		_applyText();
		return this;
	}

	public void setAnchor( TextAnchor pAnchor )
	{
		_textMesh.anchor = pAnchor;
		switch( pAnchor )
		{
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				_textMesh.alignment = TextAlignment.Left;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				_textMesh.alignment = TextAlignment.Right;
				break;
			default:
				_textMesh.alignment = TextAlignment.Center;
				break;
		}
	}

	/// <summary>Height of the whole text block in unscaled units.</summary>
	public float lineHeight()
	{
		return _lineCount() * _LINE_HEIGHT * _fontScale;
	}

	/// <summary>Size of the text block in unscaled units, centred on the element.</summary>
	public Bounds bounds
	{
		get
		{
			int tLongest = 0;
			foreach( string tLine in _textMesh.text.Split( '\n' ) )
			{
				tLongest = Mathf.Max( tLongest, tLine.Length );
			}
			return new Bounds( Vector3.zero, new Vector3( tLongest * _CHAR_WIDTH * _fontScale, lineHeight(), 0 ) );
		}
	}

	public override float width { get { return bounds.size.x * Mathf.Abs( _scaleX ); } set {} }
	public override float height { get { return lineHeight() * Mathf.Abs( _scaleY ); } set {} }

	private int _lineCount()
	{
		string tText = _textMesh.text;
		if( tText.Length == 0 )
		{
			return 0;
		}
		return tText.Split( '\n' ).Length;
	}

	private void _applyText()
	{
		if( _wordWrapWidth <= 0 || _rawText.Length == 0 )
		{
			_textMesh.text = _rawText;
			return;
		}

		// Greedy wrap: words are added to the line while it still fits; a word longer than the
		// width gets a line of its own.
		int tMaxChars = Mathf.Max( 1, Mathf.FloorToInt( _wordWrapWidth / ( _CHAR_WIDTH * _fontScale * Mathf.Max( Mathf.Abs( _scaleX ), 0.0001f ) ) ) );
		StringBuilder tOut = new StringBuilder();
		string[] tLines = _rawText.Split( '\n' );
		for( int l = 0; l < tLines.Length; l++ )
		{
			if( l > 0 )
				tOut.Append( '\n' );
			int tLineLength = 0;
			foreach( string tWord in tLines[l].Split( ' ' ) )
			{
				if( tLineLength > 0 && tLineLength + 1 + tWord.Length > tMaxChars )
				{
					tOut.Append( '\n' );
					tLineLength = 0;
				}
				else if( tLineLength > 0 )
				{
					tOut.Append( ' ' );
					tLineLength++;
				}
				tOut.Append( tWord );
				tLineLength += tWord.Length;
			}
		}
		_textMesh.text = tOut.ToString();
	}

	// =========================================================
	//
	// RENDER
	//
	// =========================================================

	protected override void _applyColor()
	{
		base._applyColor();
		_textMesh.color = new Color( _red, _green, _blue, _worldAlpha );
	}
}
