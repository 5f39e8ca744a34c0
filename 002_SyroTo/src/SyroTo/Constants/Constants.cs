namespace SyroTo.Constants;

/// <summary>
/// Font registrati dall'applicazione e chiave della personalizzazione delle Entry.
/// </summary>
public static class Constants
{
    public const string IconsFont = "MaterialIcons-Regular.ttf";
    public const string IconsFontFamily = "IconsFont";
    public const string ProductSans = "ProductSans-Regular.ttf";
    public const string ProductRegularFontFamily = "ProductRegular";
    public const string RobotoBlack = "Roboto-Black.ttf";
    public const string RobotoBlackFontFamily = "RobotoBlack";
    public const string EntrySenzaSfondo = "EntrySenzaSfondo";
}
