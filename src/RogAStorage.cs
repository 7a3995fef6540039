using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SonicStudioMB
{
    /// <summary>
    /// A place that keeps RogAs, one XML file each named after the RogA. The local folder and the
    /// online storage both are one; they differ only in how a file is listed, read, written and
    /// deleted.
    /// </summary>
    public abstract class RogAStorage : INotifyPropertyChanged
    {
        const string FileExtension = ".xml";

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Whether RogAs can be listed and saved now.
        /// </summary>
        public abstract bool IsReady { get; }

        protected abstract List<string> ListFiles();
        protected abstract bool FileExists(string fileName);
        protected abstract string ReadFile(string fileName);
        protected abstract void WriteFile(string fileName, string content);
        protected abstract void DeleteFile(string fileName);

        /// <summary>
        /// The RogAs held, read anew on each call; empty while not ready. A file that does not
        /// read as a RogA is passed over.
        /// </summary>
        public List<RogA> RogAs
        {
            get
            {
                List<RogA> rogAs = new List<RogA>();
                if (!IsReady)
                {
                    return rogAs;
                }

                foreach (string fileName in ListFiles())
                {
                    if (!fileName.EndsWith(FileExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    try
                    {
                        rogAs.Add(RogA.FromXml(ReadFile(fileName)));
                    }
                    catch (Exception)
                    {
                    }
                }
                return rogAs;
            }
        }

        /// <summary>
        /// Calls back with false when the storage is not ready, when a RogA of that name is held
        /// already and overwrite is false, or when the file cannot be written.
        /// </summary>
        public void SaveRogA(RogA rogA, bool overwrite, Action<bool, RogA> callback)
        {
            bool success = false;
            try
            {
                string fileName = rogA.Name + FileExtension;
                if (IsReady && (overwrite || !FileExists(fileName)))
                {
                    WriteFile(fileName, rogA.ToXml());
                    success = true;
                }
            }
            catch (Exception)
            {
            }

            callback(success, rogA);
        }

        public void DeleteRogA(RogA rogA)
        {
            DeleteFile(rogA.Name + FileExtension);
        }
    }
}
