namespace Supervisor100Configuration.Utilities;

/// <summary>
/// Constants of the installer configuration.
/// </summary>
public static class ConfigConstants
{
    /// <summary>
    /// Hidden data that is not in the files; it stays empty.
    /// </summary>
    public static readonly byte[] COLORTEXTMSG2 = [];
}
