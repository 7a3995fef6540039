using System.Collections.Generic;

using WebStorage;

namespace SonicStudioMB
{
    /// <summary>
    /// Keeps the signed-in user's RogAs on the online storage; ready once signed in.
    /// </summary>
    public class CloudRogAStorage : RogAStorage
    {
        private readonly WebStorageClient _client = new WebStorageClient();

        public override bool IsReady
        {
            get { return _client.IsSignedIn; }
        }

        /// <summary>
        /// Raises the change of IsReady whatever the outcome; a refused sign-in leaves the storage
        /// signed out.
        /// </summary>
        public bool SignIn(string userId, string password)
        {
            bool signedIn = _client.SignIn(userId, password);
            NotifyPropertyChanged("IsReady");
            return signedIn;
        }

        protected override List<string> ListFiles()
        {
            return _client.ListFiles();
        }

        protected override bool FileExists(string fileName)
        {
            return _client.Exists(fileName);
        }

        protected override string ReadFile(string fileName)
        {
            return _client.Download(fileName);
        }

        protected override void WriteFile(string fileName, string content)
        {
            _client.Upload(fileName, content);
        }

        protected override void DeleteFile(string fileName)
        {
            _client.Delete(fileName);
        }
    }
}
