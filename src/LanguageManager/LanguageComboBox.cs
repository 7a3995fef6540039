/*
 * Combo box that lists languages and keeps its selection in step with the language held by the COM
 * language manager. On load, on a visibility change and on a new LanguageList, it rebinds the
 * items and selects the manager's current language. A selection made by the user is sent back to
 * the manager.
 */
using System;
using System.Linq;
using LanguageManagerCOMLib;
using System.Windows.Controls;
using System.Windows;

namespace LanguageManager
{
	public class LanguageComboBox : ComboBox
	{
		#region LanguageList
		public LanguageList LanguageList
		{
			get { return (LanguageList)GetValue(LanguageListProperty); }
			set { SetValue(LanguageListProperty, value); }
		}

		// Using a DependencyProperty as the backing store for LanguageList.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty LanguageListProperty =
			DependencyProperty.Register("LanguageList", typeof(LanguageList), typeof(LanguageComboBox), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnLanguageListChanged)));

		private static void OnLanguageListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((LanguageComboBox)d).UpdateItemSource();
			((LanguageComboBox)d).UpdateSelectedItem();
		}
		#endregion
		public LanguageComboBox()
			: base()
		{
			this.Loaded += new RoutedEventHandler(LanguageComboBox_Loaded);
			this.SelectionChanged += new SelectionChangedEventHandler(LanguageComboBox_SelectionChanged);
			this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(LanguageComboBox_IsVisibleChanged);
		}

		void LanguageComboBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateItemSource();
			UpdateSelectedItem();
		}

		void LanguageComboBox_Loaded(object sender, RoutedEventArgs e)
		{
			UpdateItemSource();
			UpdateSelectedItem();
		}

		void UpdateItemSource()
		{
			this.ItemsSource = LanguageList;
		}

		void UpdateSelectedItem()
		{
			ENhLanguage eLang;
			// Each call creates a new COM object, so the selection shows the manager's language as
			// it stands at that moment.
			ILanguageManager mgr = new LanguageManagerCOMClass();
			mgr.GetNhLanguage(out eLang);
			// Setting SelectedItem can raise SelectionChanged, which sends the language back to
			// the manager.
			this.SelectedItem = new Language(eLang);
		}

		void LanguageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores events that only remove a selection.
			if (e.AddedItems.Count <= 0)
				return;
			
			ENhLanguage lang = ((Language)e.AddedItems[0]).ELang;
			ILanguageManager mgr = new LanguageManagerCOMClass();
			mgr.SetNhLanguage(lang);
		}
	}
}
