/// <summary>
/// Font choices; NONE takes zero and is followed by seven named font assets.
/// </summary>
public enum FONT
{
    NONE,
    BasicWhiteFontAsset,
    BasicWhiteFontAssetLong,
    Georgia,
    GeorgiaBoldFont,
    GeorgiaBoldItalic,
    GeorgiaLong,
    OperatorLong
}
