using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.ViewModels
{
    /// <summary>
    /// Provides access to community settings of the device.
    /// </summary>
    public class CommunitySettingsViewModel : ManagedClientSettingsViewModel
    {
        /// <summary>
        /// Cached on first read of ParticipateInCommunity.
        /// </summary>
        private NativeProperty _participateInCommunityProperty;

        /// <summary>
        /// Gets or sets value of Participate in Community setting
        /// </summary>
        public bool ParticipateInCommunity 
        {
            get
            {
                if (_participateInCommunityProperty == null)
                {
                    // The setting is stored as a string in the client configuration and converted
                    // to and from bool on each access.
                    _participateInCommunityProperty = FindProperty("avastcfg://velraren5/Common/PropertyCommunity");
                }
                return ConvertToBool(_participateInCommunityProperty.PropertyValue);
            }
            set
            {
                // Stores the value in the client's property and notifies bindings, so the view
                // reflects the change.
                _participateInCommunityProperty.PropertyValue = ConvertToString(value);
                RaisePropertyChanged("ParticipateInCommunity");
            }
        }

        /// <summary>
        /// Creates new instance of <see cref="CommunitySettingsViewModel"/>.
        /// </summary>
        public CommunitySettingsViewModel(IEnumerable<NativeProperty> nativeProperties)
            : base(nativeProperties)
        { }

    }
}
