/*
 * Holds one editable email address and validates it against a pattern. It also exposes whether the
 * address is empty.
 */
#region

using Velraren.Net.Console.Infrastructure.Common;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    public class EmailAddressViewModel : ViewModelBase
    {
        private string _address;

        [RegularExpression(@"^([a-zA-Z0-9]+([\.+_-][a-zA-Z0-9]+)*)@(([a-zA-Z0-9]+((\.|[-]{1,2})[a-zA-Z0-9]+)*)\.[a-zA-Z]{2,6})$",
        ErrorMessage = "@L0577")]
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                RaisePropertyChanged("Address");
                // IsEmpty is computed from Address, so it is raised here as well.
                RaisePropertyChanged("IsEmpty");
            }
        }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Address); }
        }

        public EmailAddressViewModel(string address)
        {
            // The constructors set the field directly and raise no change notifications.
            _address = address;
        }

        public EmailAddressViewModel()
        {
            _address = string.Empty;
        }
    }
}
