using System;
using System.Globalization;
using LanguageManagerCOMLib;

namespace LanguageManager
{
	/// <summary>
	/// One language of the language service, with the code that names its Localization file.
	/// </summary>
	public class Language
	{
		public Language(ENhLanguage eLang)
		{
			ELang = eLang;
		}

		public ENhLanguage ELang { get; private set; }

		/// <summary>
		/// The code in the Localization file names, e.g. "en" in Localization.en.xaml.
		/// </summary>
		public string CodeName
		{
			get
			{
				switch (ELang)
				{
					case ENhLanguage.enLANG_French:
						return "fr";
					case ENhLanguage.enLANG_German:
						return "de";
					case ENhLanguage.enLANG_Spanish:
						return "es";
					default:
						return "en";
				}
			}
		}

		/// <summary>
		/// Two Languages are equal when their ELang is.
		/// </summary>
		public override bool Equals(object obj)
		{
			Language other = obj as Language;
			return other != null && other.ELang == ELang;
		}

		public override int GetHashCode()
		{
			return ELang.GetHashCode();
		}

		/// <summary>
		/// The language's own name for itself, as the combo box shows it.
		/// </summary>
		public override string ToString()
		{
			return CultureInfo.GetCultureInfo(CodeName).NativeName;
		}
	}
}
