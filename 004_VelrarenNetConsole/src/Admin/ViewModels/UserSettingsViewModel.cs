/*
 * Exposes the logged-in user's language setting for binding. The constructor loads the list of
 * available languages and takes the application's current user. Assigning a new language code
 * writes it onto that user and raises change notifications. It then switches the application
 * language, starts an asynchronous save of the user and accepts the user's changes.
 */
using System;
using System.Collections.ObjectModel;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    public class UserSettingsViewModel : Infrastructure.Common.ViewModelBase
    {
        private Velraren.Zalrivo.Model.User _currentUser;
        public Velraren.Zalrivo.Model.User CurrentUser 
        {
            get { return _currentUser; }
            set
            {
                _currentUser = value;
                RaisePropertyChanged("CurrentUser");
            }
        }
         
        /// <summary>
        /// The getter returns an empty string when no user is set. The setter writes straight
        /// through to CurrentUser, so a user must be assigned before the code is set.
        /// </summary>
        public string CurrentLanguageCode
        {
            get {
                if (CurrentUser == null)
                    return string.Empty;

                return CurrentUser.LanguageCode;
            }
            set
            {
                CurrentUser.LanguageCode = value;
                RaisePropertyChanged("CurrentLanguageCode");
                OnCurrentLanguageCodeChanged();
            }
        }
        
        private ObservableCollection<Language> _languages;
        public ObservableCollection<Language> Languages
        {
            get
            {
                if (_languages == null)
                    _languages = new ObservableCollection<Language>();

                return _languages;
            }
            set
            {
                _languages = value;
                RaisePropertyChanged("Languages");
                // Also notifies CurrentLanguageCode, so bindings on the code read it again after
                // the list it is chosen from is replaced.
                RaisePropertyChanged("CurrentLanguageCode");
            }
        }

        public UserSettingsViewModel()
            : base()
        {
            Languages = Language.GetLanguages();
            CurrentUser = ZalrivoApplication.Current.CurrentUser;
            
        }


        private void OnCurrentLanguageCodeChanged()
        {
            ZalrivoApplication.Current.ChangeLanguage(CurrentLanguageCode);
            ZalrivoApplication.ZalrivoConnectionPoint.SaveUserAsync(this.CurrentUser);
            // AcceptChanges runs as soon as SaveUserAsync has been started, not when the save
            // completes.
            CurrentUser.AcceptChanges();
        }
    }
}
