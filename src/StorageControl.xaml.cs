/*
 * Lets the user export deletable sound profiles to local or cloud storage and import them back,
 * and opens the related folders. On load it builds a RogA preview for each deletable profile in
 * the shared NahimicSettingsControl.s_NahimicSettings. It also registers for change notifications
 * and hands one LocalRogAStorage and one CloudRogAStorage to its views. Any profile notification
 * rebuilds the previews on the dispatcher. Export saves asynchronously and counts the callbacks
 * down to clear a busy flag, while import writes stored RogAs back to profiles synchronously.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using System.Diagnostics;

using Microsoft.Win32;

using NahimicSettingsControlLib;
using NahimicSettingsWPFControls;


namespace SonicStudioMB
{
    /// <summary>
    /// Interaction logic for StorageControl.xaml
    /// </summary>
    public partial class StorageControl : UserControl, NahimicSettingsControlLib.INSNotificationClient, INotifyPropertyChanged
    {

        // INotifyPropertyChanged implementation...
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no one is subscribed, so setters are safe to call before any binding
        /// exists.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
		{
			if (null != PropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        ObservableCollection<RogA> _profilePreviews = new ObservableCollection<RogA>();
        /// <summary>
        /// The setter replaces the whole collection and raises the change, so bindings switch to
        /// the new instance instead of following edits to the old one.
        /// </summary>
        public ObservableCollection<RogA> ProfilePreviews
        {
            get
            {
                return _profilePreviews;
            }
            set
            {
                _profilePreviews = value;
                NotifyPropertyChanged("ProfilePreviews");
            }
        }

        /// <summary>
        /// There is one instance of each storage for the control's lifetime; the views and the
        /// export methods all work through these same objects.
        /// </summary>
        CloudRogAStorage _cloudStorage = new CloudRogAStorage();
        LocalRogAStorage _localStorage = new LocalRogAStorage();

        public StorageControl()
        {
            InitializeComponent();

            // Making the control its own data context lets the XAML bind directly to
            // ProfilePreviews, the busy flags and IsStorageReady.
            this.DataContext = this;

            // Each preview's delete request bubbles up to the list; DeleteRequest is given the
            // preview that raised it as its sender.
            ProfilePreviewList.AddHandler(RogAUserControl.DeleteRequestEvent, new RoutedEventHandler((s, e) => DeleteRequest(e.OriginalSource, e)));
        }

        /// <summary>
        /// Rebuilds the list from scratch in index order from 0 to count minus 1. Profiles whose
        /// CanBeDeleted reports false are skipped, so only user profiles appear. With a count of
        /// zero the previews become an empty collection.
        /// </summary>
        private void UpdateProfilePreviews()
        {
            ObservableCollection<RogA> profiles = new ObservableCollection<RogA>();
            
            int profileCount;
            NahimicSettingsControl.s_NahimicSettings.GetProfileCount(out profileCount);
            for (int i = 0; i < profileCount; ++i)
            {
                INSProfile profile;
                NahimicSettingsControl.s_NahimicSettings.GetProfile(i, out profile);
                string profileName;
                profile.GetName(out profileName);

                bool deletable;
                profile.CanBeDeleted(out deletable);
                if (!deletable)
                {
                    continue;
                }

                RogA rogA = new RogA();
                rogA.Name = profileName;
                rogA.InitSettings(profile);

                profiles.Add(rogA);
			}

            // Assigning through the property raises ProfilePreviews, so the list is replaced in
            // one step rather than item by item.
            ProfilePreviews = profiles;
        }

        /// <summary>
        /// The previews are built before the client registers, and the storages are assigned to the
        /// views before the PropertyChanged handler is attached to the cloud storage.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateProfilePreviews();

            INSNotificationClient notificationClient = this;
            NahimicSettingsControl.s_NahimicSettings.RegisterNotificationClient(ref notificationClient);

            LocalRogAView.RogAStorage = _localStorage;
            WebRogAView.RogAStorage = _cloudStorage;
            LoginView.CloudStorage = _cloudStorage;
            // Any property change on the cloud storage is passed on as IsStorageReady, because
            // readiness is computed from that storage.
            LoginView.CloudStorage.PropertyChanged += CloudStorage_PropertyChanged;
        }

        private void CloudStorage_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("IsStorageReady");
        }

        /// <summary>
        /// This undoes the registration made in UserControl_Loaded, so the settings object stops
        /// calling back into an unloaded control.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
			INSNotificationClient notificationClient = this;
            NahimicSettingsControl.s_NahimicSettings.UnregisterNotificationClient(ref notificationClient);
        }

        #region INSNotificationClient implementation

        /// <summary>
        /// Queues the rebuild on the control's dispatcher at DataBind priority. The bound
        /// ObservableCollection is then replaced on the UI thread, whichever thread raises the
        /// notification.
        /// </summary>
        private void Dispatch_UpdateprofilePreveiews()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action)(() => UpdateProfilePreviews()));
        }

        public void ProfileAdded(Guid profileId)
        {
            Dispatch_UpdateprofilePreveiews();
        }
        public void ProfileChanged(Guid profileId)
        {
            Dispatch_UpdateprofilePreveiews();
        }
        public void ProfileRemoved(Guid profileId)
        {
            Dispatch_UpdateprofilePreveiews();
        }
        public void ProfileSettingChanged(Guid profileId, ENahimicSetting eSetting)
        {
            Dispatch_UpdateprofilePreveiews();
        }

        /// <summary>
        /// Application and global notifications do not change the profile list, so these handlers
        /// do nothing.
        /// </summary>
        public void ApplicationAdded(Guid appId)
        {
        }

        public void ApplicationChanged(Guid appId)
        {
        }

        public void ApplicationRemoved(Guid appId)
        {
        }

        public void ApplicationSettingChanged(Guid appId, ENahimicSetting eSetting)
        {
        }

        public void ApplicationStreamListChanged(Guid appId)
        {
        }

        public void GlobalSettingChanged(ENahimicSetting eSetting)
        {
        }
        public void GlobalStreamListChanged()
        {
        }
        
        #endregion

        #region Import/Export

        // Local to Web
        private void SynchronizeButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            Console.WriteLine("IsEnabled = " + btn.IsEnabled);
            // Tab index 0 is local and index 1 is cloud. The popup border for the selected storage
            // is shown and the other is hidden; any other index hides both.
            if (LocalWebTabControl.SelectedIndex == 0)
            {
                SonicStudio2LocalBorder.Visibility = Visibility.Visible;
                SonicStudio2CloudBorder.Visibility = Visibility.Hidden;
            }
            else if (LocalWebTabControl.SelectedIndex == 1)
            {
                SonicStudio2CloudBorder.Visibility = Visibility.Visible;
                SonicStudio2LocalBorder.Visibility = Visibility.Hidden;
            }
            else
            {
                SonicStudio2CloudBorder.Visibility = Visibility.Hidden;
                SonicStudio2LocalBorder.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Counts the local saves still pending. It is set before any save starts and counted down
        /// in LocalRogASaved.
        /// </summary>
        int nbLocalRogAToExport = 0;        
        private void SaveRogAsToLocal()
        {
            nbLocalRogAToExport = ProfilePreviews.Count;
            // With no profile to save no callback comes, so the export ends here.
            if (nbLocalRogAToExport == 0)
                IsLocalExporting = false;
            foreach (RogA profile in ProfilePreviews)
            {
                _localStorage.SaveRogA(profile, true, LocalRogASaved);
            }
        }
        
        /// <summary>
        /// Counts the cloud saves still pending. It is set before any save starts and counted down
        /// in CloudRogASaved.
        /// </summary>
        int nbCloudRogAToExport = 0;
        private void SaveRogAsToCloud()
        {
            nbCloudRogAToExport = ProfilePreviews.Count;
            // With no profile to save no callback comes, so the export ends here.
            if (nbCloudRogAToExport == 0)
                IsCloudExporting = false;
            foreach (RogA profile in ProfilePreviews)
            {
                _cloudStorage.SaveRogA(profile, true, CloudRogASaved);
            }
        }
        
        /// <summary>
        /// The save callback, run on the application dispatcher. The count drops once per callback
        /// whatever success reports. When it reaches zero, the export flag is cleared and both
        /// popups are hidden. Example: with 3 previews, the third callback ends the export.
        /// </summary>
        public void LocalRogASaved(bool success, RogA profile)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action)(() =>
            {
                profile.CanBeDeleted = true;
                LocalRogAView.AddRogA(profile);

                nbLocalRogAToExport--;
                if (nbLocalRogAToExport == 0)
                {
                    IsLocalExporting = false;
                    SonicStudio2CloudBorder.Visibility = System.Windows.Visibility.Hidden;
                    SonicStudio2LocalBorder.Visibility = System.Windows.Visibility.Hidden;
                }
            }));
        }
        /// <summary>
        /// Works the same way as LocalRogASaved, but adds to the web view and counts down the cloud
        /// total.
        /// </summary>
        public void CloudRogASaved(bool success, RogA profile)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action)(() =>
            {
                profile.CanBeDeleted = true;
                WebRogAView.AddRogA(profile);

                nbCloudRogAToExport--;
                if (nbCloudRogAToExport == 0)
                {
                    IsCloudExporting = false;
                    SonicStudio2CloudBorder.Visibility = System.Windows.Visibility.Hidden;
                    SonicStudio2LocalBorder.Visibility = System.Windows.Visibility.Hidden;
                }
            }));
        }

        private void OpenFolder(string folderPath)
        {
            // A folder path opens only through the shell, which Process.Start no longer uses by
            // default.
            Process.Start(new ProcessStartInfo(folderPath) { UseShellExecute = true });
        }

        private void FolderButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFolder(LocalRogAStorage.StorageFolderPath);
        }

        /// <summary>
        /// Looks first under the native Uninstall path, then under Wow6432Node, where 32-bit
        /// installs register on 64-bit Windows. It returns null when neither key exists. The key
        /// opens read-only, and the caller must close it.
        /// </summary>
        private RegistryKey GetWebStorageRegistryKey()
        {
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey storageKey = lm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\WebStorage", RegistryKeyPermissionCheck.Default);
            if (storageKey != null)
            {
                return storageKey;
            }
            else
            {
                return lm.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\WebStorage", RegistryKeyPermissionCheck.Default);
            }
        }

        /// <summary>
        /// Returns null when the key is missing. It also returns null when InstallLocation is
        /// absent, because GetValue then yields null.
        /// </summary>
        private string GetWebStorageFolder()
        {
            string result = null;
            RegistryKey key = GetWebStorageRegistryKey();
            if (key != null)
            {
                result = (string)key.GetValue("InstallLocation");
                key.Close();
            }
            return result;
        }

        /// <summary>
        /// Only the presence of the uninstall key counts as installed; the folder value is not
        /// checked.
        /// </summary>
        private bool IsWebStorageInstalled()
        {
            RegistryKey key = GetWebStorageRegistryKey();
            if (key != null)
            {
                key.Close();
                return true;
            }

            return false;
        }

        private void OpenWebStorageFolder()
        {
            string folder = GetWebStorageFolder();
            if (folder != null)
            {
                OpenFolder(folder);
            }
        }

        /// <summary>
        /// When WebStorage is not found, the click does nothing.
        /// </summary>
        private void AsusWebStorageFolderButton_Click(object sender, RoutedEventArgs e)
        {
            if (IsWebStorageInstalled())
            {
                OpenWebStorageFolder();
            }
        }
        #endregion /// Import/Export

        /// <summary>
        /// Only a sender whose exact type is RogAUserControl is handled. The profile is found by
        /// name, and the first deletable profile with that name is removed. The preview object
        /// itself is then removed from the list.
        /// </summary>
        private void DeleteRequest(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(RogAUserControl))
            {
                RogAUserControl rogAUserControl = (RogAUserControl)sender;

                int profileCount;
                NahimicSettingsControl.s_NahimicSettings.GetProfileCount(out profileCount);
                for (int i = 0; i < profileCount; ++i)
                {
                    INSProfile profile;
                    NahimicSettingsControl.s_NahimicSettings.GetProfile(i, out profile);
                    string profileName;
                    profile.GetName(out profileName);

                    if (profileName == rogAUserControl.RogA.Name)
                    {
                        bool deletable;
                        profile.CanBeDeleted(out deletable);
                        if (deletable)
                        {
                            NahimicSettingsControl.s_NahimicSettings.RemoveProfile(profile);
                            ProfilePreviews.Remove(rogAUserControl.RogA);
                            break;
                        }
                    }
                }
            }
        }

        bool _IsLocalImporting = false;
        /// <summary>
        /// This property and the three busy flags below raise PropertyChanged on every set, even
        /// when the value does not change.
        /// </summary>
        public bool IsLocalImporting
        {
            get 
            {
                return _IsLocalImporting;
            }
            set
            {
                _IsLocalImporting = value;
                NotifyPropertyChanged("IsLocalImporting");
            }
        }

        bool _IsLocalExporting = false;
        public bool IsLocalExporting
        {
            get 
            {
                return _IsLocalExporting;
            }
            set
            {
                _IsLocalExporting = value;
                NotifyPropertyChanged("IsLocalExporting");
            }
        }

        bool _IsCloudImporting = false;
        public bool IsCloudImporting
        {
            get
            {
                return _IsCloudImporting;
            }
            set
            {
                _IsCloudImporting = value;
                NotifyPropertyChanged("IsCloudImporting");
            }
        }

        bool _IsCloudExporting = false;
        public bool IsCloudExporting
        {
            get
            {
                return _IsCloudExporting;
            }
            set
            {
                _IsCloudExporting = value;
                NotifyPropertyChanged("IsCloudExporting");
            }
        }

        /// <summary>
        /// Each RogA in the local view is written back to a profile on the UI thread. Both popups
        /// are hidden when the loop finishes.
        /// </summary>
        private void ImportLocalButton_Click(object sender, RoutedEventArgs e)
        {
            IsLocalImporting = true; 
            foreach (RogA rogA in LocalRogAView.RogAList)
            {
                rogA.SaveToProfile();
            }
            IsLocalImporting = false;
            SonicStudio2CloudBorder.Visibility = System.Windows.Visibility.Hidden;
            SonicStudio2LocalBorder.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ExportLocalButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag stops a second export from starting while callbacks are still pending; the
            // last callback clears it.
            if (!IsLocalExporting)
            {
                IsLocalExporting = true;
                SaveRogAsToLocal();
            }
        }

        private void ImportCloudButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the loop and cleared after it, all within this single
            // synchronous handler.
            if (!IsCloudImporting)
            {
                IsCloudImporting = true;
                    foreach (RogA rogA in WebRogAView.RogAList)
                    {
                        rogA.SaveToProfile();
                    }
                IsCloudImporting = false;
                SonicStudio2CloudBorder.Visibility = System.Windows.Visibility.Hidden;
                SonicStudio2LocalBorder.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void ExportCloudButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag stops a second export from starting while callbacks are still pending; the
            // last callback clears it.
            if (!IsCloudExporting)
            {
                IsCloudExporting = true;
                SaveRogAsToCloud();
            }
        }

        private void SonicStudio2CloudBorderCloseButton_Click(object sender, RoutedEventArgs e)
        {
            SonicStudio2CloudBorder.Visibility = System.Windows.Visibility.Hidden;
        }

        private void SonicStudio2LocalBorderCloseButton_Click(object sender, RoutedEventArgs e)
        {
            SonicStudio2LocalBorder.Visibility = System.Windows.Visibility.Hidden;
        } 

        /// <summary>
        /// The value follows the selected tab: 0 reads the local storage, 1 reads the cloud
        /// storage, and any other index gives false. It is raised again on tab changes and on cloud
        /// storage changes.
        /// </summary>
        public bool IsStorageReady
        {
            get
            {
                if (LocalWebTabControl.SelectedIndex == 0)
                {
                    return _localStorage.IsReady;
                }
                else if (LocalWebTabControl.SelectedIndex == 1)
                {
                    return _cloudStorage.IsReady;
                }
                else
                {
                    return false;
                }
            }
        }

        private void LocalWebTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NotifyPropertyChanged("IsStorageReady");
        }
    }
}
