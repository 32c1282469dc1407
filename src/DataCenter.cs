/// <summary>
/// Holds the current language code as shared static state, starting at Chinese_Simple.
/// </summary>
public class DataCenter
{
	public static string language = MultiLanguage.Chinese_Simple;
}
