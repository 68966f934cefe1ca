using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.ViewModels
{
    /// <summary>
    /// Provides access to Basic settings of the device.
    /// </summary>
    public class BasicSettingsViewModel : ManagedClientSettingsViewModel
    {
        /// <summary>
        /// Each property is looked up once by its configuration path on first read and then reused.
        /// </summary>
        private NativeProperty _animateIconProperty;
        private NativeProperty _showTaskbarProperty;

        /// <summary>
        /// Gets or sets value of Animate Icon setting
        /// </summary>
        public bool AnimateIcon
        {
            get
            {
                // The lookup happens on first read rather than in the constructor, so a page that
                // never reads a setting never searches for it.
                if (_animateIconProperty == null)
                {
                    _animateIconProperty = FindProperty("avastcfg://velraren5/UserInterface/AnimateIcon");
                }
                return ConvertToBool(_animateIconProperty.PropertyValue);
            }
            set
            {
                // Writes the new value into the client's own property object, not a copy kept by
                // this view model, then notifies bindings.
                _animateIconProperty.PropertyValue = ConvertToString(value);
                RaisePropertyChanged("AnimateIcon");
            }
        }

        /// <summary>
        /// Gets or sets value of Show Taskbar Icon setting
        /// </summary>
        public bool ShowTaskbarIcon 
        {
            get
            {
                if (_showTaskbarProperty == null)
                {
                    // The taskbar icon setting lives under a different configuration section than
                    // the animation setting.
                    _showTaskbarProperty = FindProperty("avastcfg://velraren5/AAVM/ShowTaskbarIcon");
                }
                return ConvertToBool(_showTaskbarProperty.PropertyValue);
            }
            set
            {
                _showTaskbarProperty.PropertyValue = ConvertToString(value);
                RaisePropertyChanged("ShowTaskbarIcon");
            }

        }

        /// <summary>
        /// Creates new instance of <see cref="BasicSettingsViewModel"/>.
        /// </summary>
        public BasicSettingsViewModel(IEnumerable<NativeProperty> nativeProperties)
            : base(nativeProperties)
        { }
    }
}
