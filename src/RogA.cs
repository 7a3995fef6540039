using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using NahimicSettingsControlLib;
using NahimicSettingsWPFControls;

namespace SonicStudioMB
{
    /// <summary>
    /// A snapshot of one effect profile: its name, whether it can be deleted and the value of each
    /// of its settings. It is stored as XML.
    /// </summary>
    public class RogA
    {
        public string Name { get; set; }

        public bool CanBeDeleted { get; set; }

        public List<RogASetting> Settings { get; set; } = new List<RogASetting>();

        /// <summary>
        /// Copies every setting of the profile, and whether it can be deleted.
        /// </summary>
        public void InitSettings(INSProfile profile)
        {
            bool deletable;
            profile.CanBeDeleted(out deletable);
            CanBeDeleted = deletable;

            Settings.Clear();
            foreach (ENahimicSetting eSetting in Enum.GetValues(typeof(ENahimicSetting)))
            {
                float value;
                profile.GetSettingValue(eSetting, out value);
                Settings.Add(new RogASetting { Setting = eSetting, Value = value });
            }
        }

        /// <summary>
        /// Writes the settings into the first profile of the settings service named Name, adding
        /// one when none is.
        /// </summary>
        public void SaveToProfile()
        {
            INahimicSettings settings = NahimicSettingsControl.s_NahimicSettings;
            INSProfile target = null;

            int profileCount;
            settings.GetProfileCount(out profileCount);
            for (int i = 0; i < profileCount && target == null; ++i)
            {
                INSProfile profile;
                settings.GetProfile(i, out profile);
                string profileName;
                profile.GetName(out profileName);
                if (profileName == Name)
                {
                    target = profile;
                }
            }

            if (target == null)
            {
                settings.AddProfile(Name, out target);
            }

            foreach (RogASetting setting in Settings)
            {
                target.SetSettingValue(setting.Setting, setting.Value);
            }
        }

        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(RogA));

        public string ToXml()
        {
            using (StringWriter writer = new StringWriter())
            {
                s_serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static RogA FromXml(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (RogA)s_serializer.Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// One setting of a RogA and its value.
    /// </summary>
    public class RogASetting
    {
        [XmlAttribute]
        public ENahimicSetting Setting { get; set; }

        [XmlAttribute]
        public float Value { get; set; }
    }
}
