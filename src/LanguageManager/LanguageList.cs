using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using LanguageManagerCOMLib;

namespace LanguageManager
{
	/// <summary>
	/// The languages of the language service that have a Localization file compiled into this
	/// assembly.
	/// </summary>
	public class LanguageList : List<Language>
	{
		public LanguageList()
		{
			HashSet<string> resourceNames = ReadResourceNames();
			foreach (ENhLanguage eLang in Enum.GetValues(typeof(ENhLanguage)))
			{
				Language lang = new Language(eLang);
				if (resourceNames.Contains("localization/localization." + lang.CodeName + ".baml"))
					Add(lang);
			}
		}

		/// <summary>
		/// The names in the assembly's compiled XAML resources, lower case, e.g.
		/// "localization/localization.en.baml".
		/// </summary>
		static HashSet<string> ReadResourceNames()
		{
			HashSet<string> names = new HashSet<string>();
			var assembly = typeof(LanguageList).Assembly;
			using (Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources"))
			{
				if (stream == null)
					return names;

				using (ResourceReader reader = new ResourceReader(stream))
				{
					IDictionaryEnumerator entries = reader.GetEnumerator();
					while (entries.MoveNext())
						names.Add(((string)entries.Key).ToLowerInvariant());
				}
			}
			return names;
		}
	}
}
