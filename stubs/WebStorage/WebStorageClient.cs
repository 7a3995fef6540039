// Stand-in: the online storage and its sign-in, which can't be had here. It accepts any non-empty
// user id and password and keeps each user's files in a folder of that user under RootFolder.
using System;
using System.Collections.Generic;
using System.IO;

namespace WebStorage
{
    public class WebStorageClient
    {
        /// <summary>
        /// Where the stand-in keeps its users' folders.
        /// </summary>
        public static string RootFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "WebStorageStandIn");

        private string _userFolder;

        /// <summary>
        /// False, and signed out, when the user id or the password is empty.
        /// </summary>
        public bool SignIn(string userId, string password)
        {
            _userFolder = null;
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
                return false;

            _userFolder = Directory.CreateDirectory(Path.Combine(RootFolder, userId)).FullName;
            return true;
        }

        public bool IsSignedIn
        {
            get { return _userFolder != null; }
        }

        public List<string> ListFiles()
        {
            List<string> names = new List<string>();
            foreach (string path in Directory.GetFiles(UserFolder))
            {
                names.Add(Path.GetFileName(path));
            }
            return names;
        }

        public bool Exists(string fileName)
        {
            return File.Exists(Path.Combine(UserFolder, fileName));
        }

        public string Download(string fileName)
        {
            return File.ReadAllText(Path.Combine(UserFolder, fileName));
        }

        public void Upload(string fileName, string content)
        {
            File.WriteAllText(Path.Combine(UserFolder, fileName), content);
        }

        public void Delete(string fileName)
        {
            File.Delete(Path.Combine(UserFolder, fileName));
        }

        private string UserFolder
        {
            get
            {
                if (_userFolder == null)
                    throw new InvalidOperationException("Not signed in.");
                return _userFolder;
            }
        }
    }
}
