// Stand-in: the interfaces of the effect-settings service that belongs to the audio device's
// driver, which can't be had here. Only the members that the program calls are declared.
using System;

namespace NahimicSettingsControlLib
{
    /// <summary>
    /// The settings that a profile holds, each with one value.
    /// </summary>
    public enum ENahimicSetting
    {
        GlobalOnOff,
        EqualizerOnOff,
        EqualizerPreset,
        BassBoostOnOff,
        BassBoostLevel,
        SmartEqOnOff,
        SmartEqLevel,
        ReverbOnOff,
        ReverbPreset,
        ReverbLevel,
        SurroundOnOff,
        VoiceClarityOnOff,
        VoiceClarityLevel,
    }

    /// <summary>
    /// One effect profile of the settings service.
    /// </summary>
    public interface INSProfile
    {
        void GetName(out string name);
        void CanBeDeleted(out bool deletable);
        void GetSettingValue(ENahimicSetting eSetting, out float value);
        void SetSettingValue(ENahimicSetting eSetting, float value);
    }

    /// <summary>
    /// Told by the settings service of every change to its profiles, applications and global
    /// settings.
    /// </summary>
    public interface INSNotificationClient
    {
        void ProfileAdded(Guid profileId);
        void ProfileChanged(Guid profileId);
        void ProfileRemoved(Guid profileId);
        void ProfileSettingChanged(Guid profileId, ENahimicSetting eSetting);
        void ApplicationAdded(Guid appId);
        void ApplicationChanged(Guid appId);
        void ApplicationRemoved(Guid appId);
        void ApplicationSettingChanged(Guid appId, ENahimicSetting eSetting);
        void ApplicationStreamListChanged(Guid appId);
        void GlobalSettingChanged(ENahimicSetting eSetting);
        void GlobalStreamListChanged();
    }

    /// <summary>
    /// The effect-settings service: its profiles and the clients told of their changes.
    /// </summary>
    public interface INahimicSettings
    {
        void GetProfileCount(out int count);
        void GetProfile(int index, out INSProfile profile);
        void AddProfile(string name, out INSProfile profile);
        void RemoveProfile(INSProfile profile);
        void RegisterNotificationClient(ref INSNotificationClient client);
        void UnregisterNotificationClient(ref INSNotificationClient client);
    }
}
