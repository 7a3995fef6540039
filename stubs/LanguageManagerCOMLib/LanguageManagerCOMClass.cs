// Stand-in: the language service (a COM server of the audio software) which can't be had here.
// It keeps one language for the whole process, shared by every instance, and tells the registered
// clients when it changes.
using System.Collections.Generic;

namespace LanguageManagerCOMLib
{
    /// <summary>
    /// The languages the service offers; enLANG_Default is English.
    /// </summary>
    public enum ENhLanguage
    {
        enLANG_Default,
        enLANG_French,
        enLANG_German,
        enLANG_Spanish,
    }

    public interface ILanguageNotificationClient
    {
        void LanguageChanged(ENhLanguage eLanguage);
    }

    public interface ILanguageManager
    {
        void GetNhLanguage(out ENhLanguage eLanguage);
        void SetNhLanguage(ENhLanguage eLanguage);
        void RegisterNotificationClient(ILanguageNotificationClient client);
        void UnregisterNotificationClient(ILanguageNotificationClient client);
    }

    public class LanguageManagerCOMClass : ILanguageManager
    {
        private static readonly object s_mutex = new object();
        private static ENhLanguage s_language = ENhLanguage.enLANG_Default;
        private static readonly List<ILanguageNotificationClient> s_clients = new List<ILanguageNotificationClient>();

        public void GetNhLanguage(out ENhLanguage eLanguage)
        {
            lock (s_mutex)
            {
                eLanguage = s_language;
            }
        }

        /// <summary>
        /// Setting the language already in use tells no client.
        /// </summary>
        public void SetNhLanguage(ENhLanguage eLanguage)
        {
            ILanguageNotificationClient[] clients;
            lock (s_mutex)
            {
                if (s_language == eLanguage)
                    return;
                s_language = eLanguage;
                clients = s_clients.ToArray();
            }
            foreach (ILanguageNotificationClient client in clients)
            {
                client.LanguageChanged(eLanguage);
            }
        }

        public void RegisterNotificationClient(ILanguageNotificationClient client)
        {
            lock (s_mutex)
            {
                s_clients.Add(client);
            }
        }

        public void UnregisterNotificationClient(ILanguageNotificationClient client)
        {
            lock (s_mutex)
            {
                s_clients.Remove(client);
            }
        }
    }
}
