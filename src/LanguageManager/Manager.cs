/*
 * Loads localized XAML resource dictionaries into a given ResourceDictionary and reloads them when
 * the COM language manager reports a language change. InitializeUILanguage must run first: it
 * registers this object for notifications and merges the default language, then the current one if
 * it differs. Each later change merges another dictionary and raises LanguageChangedEvent.
 */
using System;
using LanguageManagerCOMLib;
using System.Windows;

namespace LanguageManager
{
	public class Manager : ILanguageNotificationClient
	{
		public enum LocalizationResourceType
		{
			LocalizationFileGenerated,
			DefaultMVSLocalizationFiles,
		}

		/// <summary>
		/// Leaves locType at its first value, LocalizationFileGenerated.
		/// </summary>
		public Manager()
		{ 
			
		}

		public Manager(LocalizationResourceType locType)
		{
			this.locType = locType;
		}

		public void InitializeUILanguage(ResourceDictionary resources)
		{
			// Calling this twice without UninitializeUILanguage in between throws.
			if (isInitialized)
			{
				throw new Exception("LanguageManager Already iniatialized!");
			}

			this.resources = resources;

			languageManagerCOM = new LanguageManagerCOMClass();
			languageManagerCOM.RegisterNotificationClient((ILanguageNotificationClient)this);
			ENhLanguage lang;
			languageManagerCOM.GetNhLanguage(out lang);
			//reset resource to default language to ensure to have fallback to the english resourc against ressource not found
			//first pass for the "en" localization. 
			LoadResources(resources, ENhLanguage.enLANG_Default);
			// Dictionaries merged later take precedence, so keys in the current language override
			// the default ones while missing keys still resolve from the default.
			if (lang != ENhLanguage.enLANG_Default)
				LoadResources(resources, lang);

			isInitialized = true;
		}

		public void UninitializeUILanguage()
		{
			languageManagerCOM.UnregisterNotificationClient((ILanguageNotificationClient)this);

			// Merged dictionaries stay in place; only notifications stop, and initialization is
			// allowed again.
			isInitialized = false;

		}
		public void SetNhLanguage(ENhLanguage lang)
		{
			// Does nothing before InitializeUILanguage has created the COM object.
			if (null != languageManagerCOM)
				languageManagerCOM.SetNhLanguage(lang);

		}
		#region ILanguageNotificationClient Members

		public void LanguageChanged(ENhLanguage eLanguage)
		{
			LoadResources(resources, eLanguage);

			if (LanguageChangedEvent != null)
				LanguageChangedEvent(this, new EventArgs());
		}

		public event EventHandler LanguageChangedEvent;

		#endregion


		ResourceDictionary resources;
		ILanguageManager languageManagerCOM;
		bool isInitialized;
		private LocalizationResourceType locType;

		void LoadResources(ResourceDictionary destResources, ENhLanguage eLang)
		{
			ResourceDictionary styleResources = new ResourceDictionary();
			Language lang = new Language(eLang);
			string resourceFileName = null;
			// For a code name C, the file is Localization\Localization.C.xaml, or
			// Localization\C\LocalizationDictionary.C.xaml for the other resource type.
			if (LocalizationResourceType.LocalizationFileGenerated == locType)
				resourceFileName = "Localization\\" + "Localization." + lang.CodeName + ".xaml";
			else if (LocalizationResourceType.DefaultMVSLocalizationFiles == locType)
				resourceFileName = "Localization\\" + lang.CodeName + "\\" + "LocalizationDictionary." + lang.CodeName + ".xaml";

			string assemblyName = typeof(Manager).Assembly.GetName().Name;
			string resource = "pack://application:,,,/" + assemblyName + ";component/" + resourceFileName;
			Uri uri = new Uri(resource);
			
			// A resource that can't be loaded is skipped, leaving the dictionaries merged earlier
			// to answer lookups.
			try
			{
				styleResources.Source = uri;
				destResources.MergedDictionaries.Add(styleResources);
			}
			catch (Exception)
			{

			}

		}
	}
}
