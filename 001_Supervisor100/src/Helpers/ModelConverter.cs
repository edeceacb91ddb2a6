using CSVFile;

namespace Supervisor100.Helpers
{
    /// <summary>
    /// Writes sync models into the files of a sync package.
    /// </summary>
    public static class ModelConverter
    {
        /// <summary>
        /// Writes the list as a CSV file with a header row and returns its path.
        /// </summary>
        public static async Task<string> SaveBatchToCsvAsync<T>(IEnumerable<T> list, string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            await File.WriteAllTextAsync(path, CSV.Serialize(list));
            return path;
        }
    }
}
