// Stand-in: an in-memory copy of the effect-settings service that belongs to the audio device's
// driver, which can't be had here. It holds the profiles and their settings for as long as the
// process runs and tells the registered clients of each add, remove and setting change.
using System;
using System.Collections.Generic;

namespace NahimicSettingsControlLib
{
    /// <summary>
    /// Starts with one built-in profile that cannot be deleted; added profiles can be.
    /// </summary>
    public class NahimicSettings : INahimicSettings
    {
        private readonly object _mutex = new object();
        private readonly List<NSProfile> _profiles = new List<NSProfile>();
        private readonly List<INSNotificationClient> _clients = new List<INSNotificationClient>();

        public NahimicSettings()
        {
            _profiles.Add(new NSProfile(this, "Default", false));
        }

        public void GetProfileCount(out int count)
        {
            lock (_mutex)
            {
                count = _profiles.Count;
            }
        }

        public void GetProfile(int index, out INSProfile profile)
        {
            lock (_mutex)
            {
                profile = _profiles[index];
            }
        }

        public void AddProfile(string name, out INSProfile profile)
        {
            NSProfile added = new NSProfile(this, name, true);
            lock (_mutex)
            {
                _profiles.Add(added);
            }
            profile = added;
            Notify(client => client.ProfileAdded(added.Id));
        }

        /// <summary>
        /// The built-in profile, or one that is not in the list, is left as it is.
        /// </summary>
        public void RemoveProfile(INSProfile profile)
        {
            NSProfile removed = profile as NSProfile;
            lock (_mutex)
            {
                if (removed == null || !removed.Deletable || !_profiles.Remove(removed))
                    return;
            }
            Notify(client => client.ProfileRemoved(removed.Id));
        }

        public void RegisterNotificationClient(ref INSNotificationClient client)
        {
            lock (_mutex)
            {
                _clients.Add(client);
            }
        }

        public void UnregisterNotificationClient(ref INSNotificationClient client)
        {
            lock (_mutex)
            {
                _clients.Remove(client);
            }
        }

        /// <summary>
        /// Calls each client outside the lock, so a client may unregister from its callback.
        /// </summary>
        internal void Notify(Action<INSNotificationClient> call)
        {
            INSNotificationClient[] clients;
            lock (_mutex)
            {
                clients = _clients.ToArray();
            }
            foreach (INSNotificationClient client in clients)
            {
                call(client);
            }
        }
    }

    /// <summary>
    /// A profile of the stand-in service; a setting never written reads 0.
    /// </summary>
    class NSProfile : INSProfile
    {
        private readonly NahimicSettings _owner;
        private readonly string _name;
        private readonly Dictionary<ENahimicSetting, float> _values = new Dictionary<ENahimicSetting, float>();

        public NSProfile(NahimicSettings owner, string name, bool deletable)
        {
            _owner = owner;
            _name = name;
            Deletable = deletable;
            Id = Guid.NewGuid();
        }

        public Guid Id { get; private set; }
        public bool Deletable { get; private set; }

        public void GetName(out string name)
        {
            name = _name;
        }

        public void CanBeDeleted(out bool deletable)
        {
            deletable = Deletable;
        }

        public void GetSettingValue(ENahimicSetting eSetting, out float value)
        {
            lock (_values)
            {
                _values.TryGetValue(eSetting, out value);
            }
        }

        public void SetSettingValue(ENahimicSetting eSetting, float value)
        {
            lock (_values)
            {
                _values[eSetting] = value;
            }
            _owner.Notify(client => client.ProfileSettingChanged(Id, eSetting));
        }
    }
}
