/// <summary>
/// Build facts of the app. The major and minor version also name multiplayer matches, so only
/// builds with the same pair meet.
/// </summary>
public static class Common
{
    public static readonly System.Version BundleVersion = new System.Version(1, 0, 0);

    public const string BundleIdentifier = "com.yourcompany.yourgame";
}
