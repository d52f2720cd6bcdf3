/// <summary>
/// What one run carries from level to level; nothing here is stored.
/// </summary>
public static class TemporaryInformation
{
    public static bool TimeMode;
    public static bool LoadSave;
    public static string TargetLevelName = string.Empty;
    public static string PostUnlockLevelName = string.Empty;
}
