/*
 * Stores RogA files in one local folder and supplies the five file operations that RogAStorage
 * builds its listing, loading, saving and deleting on. Each operation resolves the folder anew
 * through StorageFolderPath, so a folder removed between calls is created again.
 */
using System.Collections.Generic;
using System.IO;

namespace SonicStudioMB
{
    /// <summary>
    /// Keeps RogAs in a folder on this machine; always ready.
    /// </summary>
    public class LocalRogAStorage : RogAStorage
    {
        /// <summary>
        /// A folder under the application's data folder, created when missing.
        /// </summary>
        public static string StorageFolderPath
        {
            get
            {
                // CreateDirectory returns the folder when it already exists, so reading this
                // property is also what creates it; FullName makes the path absolute.
                return Directory.CreateDirectory(Path.Combine(AppSettings.tempFolderPath, "RogA")).FullName;
            }
        }

        public override bool IsReady
        {
            get { return true; }
        }

        protected override List<string> ListFiles()
        {
            List<string> names = new List<string>();
            // Only bare file names go back, since RogAStorage filters them on their ".xml" ending
            // and hands the same names to ReadFile; subfolders are not listed.
            foreach (string path in Directory.GetFiles(StorageFolderPath))
            {
                names.Add(Path.GetFileName(path));
            }
            return names;
        }

        protected override bool FileExists(string fileName)
        {
            return File.Exists(Path.Combine(StorageFolderPath, fileName));
        }

        protected override string ReadFile(string fileName)
        {
            return File.ReadAllText(Path.Combine(StorageFolderPath, fileName));
        }

        protected override void WriteFile(string fileName, string content)
        {
            // WriteAllText replaces an existing file, so whether to overwrite is decided earlier,
            // in SaveRogA, through FileExists.
            File.WriteAllText(Path.Combine(StorageFolderPath, fileName), content);
        }

        protected override void DeleteFile(string fileName)
        {
            File.Delete(Path.Combine(StorageFolderPath, fileName));
        }
    }
}
