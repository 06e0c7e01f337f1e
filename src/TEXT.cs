/// <summary>
/// The text values that the game names.
/// </summary>
public enum TEXT
{
	loading_text_1,
	options_percent
}
