/*
 * Persists per-user application settings as elements of one XML file in a folder under the local
 * application data directory, each element holding its value in a Value attribute. Every public
 * property maps one setting name onto readXmlData and writeXmlData, which share one lock so that
 * reads and writes in this process don't interleave. A read scans the file for the first element
 * with that name and converts the attribute text to the property type through Parse. A write loads
 * the whole document, updates or adds the element and saves it back. The password is stored
 * encrypted for the current Windows user.
 */
using System;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SonicStudioMB
{
	class AppSettings
	{
        /// <summary>
        /// Evaluated once, when the class is first used; CreateDirectory makes the folder if it is
        /// missing and returns the existing one otherwise, so the settings file path has a parent
        /// folder.
        /// </summary>
        public static string tempFolderPath = System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\SS22.2.36").FullName;
        static string settingsFileName = "SonicStudioApp.pref";
        static string settingsFilePath = tempFolderPath + "\\" + settingsFileName;
        /// <summary>
        /// Lock shared by every read and write of the settings file.
        /// </summary>
        static Object mutex = new Object();

        public static bool AWS_AutoLogin
        {
            get
            {
                return readXmlData("AWS_AutoLogin", false);
            }
            set
            {
                writeXmlData("AWS_AutoLogin", value);
            }
        }

        public static string AWS_UserID
        {
            get
            {
                return readXmlData<string>("AWS_UserID", null);
            }
            set
            {
                writeXmlData("AWS_UserID", value);
            }
        }

        public static string AWS_Password
        {
            get
            {
                return unprotectString(readXmlData<string>("AWS_Password", null));
            }
            set
            {
                // Stored as Base64 of the DPAPI-encrypted UTF-8 bytes, so only the same Windows
                // user can decrypt it.
                writeXmlData("AWS_Password", protectString(value));
            }
        }

        static private string protectString(string value)
        {
            if (null == value)
                return null;

            // With null entropy, the current user's key alone protects the data.
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        static private string unprotectString(string stored)
        {
            if (null == stored)
                return null;

            // Text that isn't Base64, or that this user's key can't decrypt, is returned as it
            // stands instead of throwing.
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }


        public static int? MicMode
        {
            get
            {
                return readXmlData<int?>("MicMode", null);
            }
            set
            {
                writeXmlData("MicMode", value);
            }
        }

        public static bool? HeadsetNoiseGateState
        {
            get
            {
                return readXmlData<bool?>("HeadsetNoiseGateState", null);
            }
            set
            {
                writeXmlData("HeadsetNoiseGateState", value);
            }
        }

        public static bool? HeadsetANRState
        {
            get
            {
                return readXmlData<bool?>("HeadsetANRState", null);
            }
            set
            {
                writeXmlData("HeadsetANRState", value);
            }
        }

        public static bool? ExtMicRtkNoiseSupressorState
        {
            get
            {
                // The default true applies only when the element is absent; an element with an
                // empty Value reads back as null.
                return readXmlData<bool?>("ExtMicRtkNoiseSupressorState", true);
            }
            set
            {
                writeXmlData("ExtMicRtkNoiseSupressorState", value);
            }
        }

        public static bool? ExtMicRtkAECState
        {
            get
            {
                return readXmlData<bool?>("ExtMicRtkAECState", null);
            }
            set
            {
                writeXmlData("ExtMicRtkAECState", value);
            }
        }

        public static bool FirstLaunch
        {
            get
            {
                // A missing file or element gives true, but a Value that can't be parsed gives
                // false, because Parse falls back to default(bool) and not to this default.
                return readXmlData("FirstLaunch", true);
            }
            set
            {
                writeXmlData("FirstLaunch", value);
            }
        }

        static private T readXmlData<T>(string name, T defaultValue)
        {
            T data = defaultValue;

            lock (mutex)
            {
                try
                {
                    // Disposed when the try block is left, on an exception as well.
                    using XmlTextReader reader = new XmlTextReader(settingsFilePath);
                    // With no resolver, the reader doesn't fetch external entities or DTDs that
                    // the file refers to.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        reader.MoveToElement();
                        // Any node with this name matches, so the first occurrence in document
                        // order wins.
                        if (true == reader.Name.Equals(name))
                        {
                            data = Parse<T>(reader.GetAttribute("Value"));
                            break;
                        }
                    }

                    reader.Close();
                }
                catch (Exception)
                {
                }

                // Returns the default when the file is missing or malformed, because every
                // exception is swallowed above.
                return data;
            }
        }

        static private void writeXmlData<T>(string name, T value)
        {
            lock (mutex)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                try
                {
                    // A file that can't be loaded is replaced, once saved, by a document holding
                    // only this setting.
                    doc.Load(settingsFilePath);
                }
                catch
                {
                    // If couldn't read back the xml file, reate a new settings
                    // element, and append it to the document
                    XmlElement settingsElement = doc.CreateElement("Settings");
                    doc.AppendChild(settingsElement);
                }

                // get Settings child node
                XmlNode parentNode = doc.DocumentElement;

                // If the xml node already exists, simply change it's attributes
                XmlNode existingChild = parentNode.SelectSingleNode(name);
                // SelectSingleNode treats the name as an XPath relative to the root element, so it
                // finds a direct child of Settings.
                if (null != existingChild)
                {
                    // A null value is written as an empty one, which reads back as null for a
                    // nullable setting and as an empty string for a string one.
                    existingChild.Attributes["Value"].Value = value?.ToString();
                }
                else
                {
                    XmlElement settingInfo = doc.CreateElement(name);
                    // A bool is written as True or False, which BooleanConverter parses back on
                    // the next read.
                    settingInfo.SetAttribute("Value", value?.ToString());
                    parentNode.AppendChild(settingInfo);
                }

                try
                {
                    // A failed save is ignored, so the file keeps its earlier content and later
                    // reads return the previous value.
                    doc.Save(settingsFilePath);
                }
                catch (Exception)
                {
                }
            }
        }

		/// <summary>
		/// Converts text through the type's TypeConverter with the invariant culture; for a
		/// nullable type the converter turns empty text into null. Any failure returns default(T):
		/// MicMode text abc gives null, while a bool setting with text abc gives false.
		/// </summary>
		public static T Parse<T>(string value)
		{
			try
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
				Object obj = converter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
				return (T)obj;
			}
			catch (Exception)
			{
			}

			return default(T);
		}
	}
}
