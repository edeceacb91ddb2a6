namespace Supervisor100.Utils;

/// <summary>
/// Temporary folders and archives of the sync packages.
/// </summary>
public static class SyncUtils
{
    /// <summary>
    /// Creates a new temporary folder and returns its path.
    /// </summary>
    public static string TempBatchFolderName()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Supervisor100", Guid.NewGuid().ToString("N"))).FullName;
    }

    public static string TempBatchArchiveName(string folder, string name)
    {
        return Path.Combine(folder, name + ".zip");
    }

    /// <summary>
    /// Deletes the folder and its files; an empty name does nothing.
    /// </summary>
    public static void DeleteFilesFolder(string folder)
    {
        if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            Directory.Delete(folder, true);
    }
}
