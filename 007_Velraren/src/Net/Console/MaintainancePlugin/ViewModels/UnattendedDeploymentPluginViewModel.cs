#region

using System.Collections.Generic;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.MaintainancePlugin.Iface;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    /// <summary>
    /// Exposes the unattended deployment settings held by the data adapter: the account the
    /// deployment runs under and the nodes it targets.
    /// </summary>
    public class UnattendedDeploymentPluginViewModel : ViewModelBase
    {
        /// <summary>
        /// The adapter holds all the state; these properties keep none of their own, so changes
        /// made on the adapter directly raise no notification.
        /// </summary>
        private readonly UnattendedDeploymentDataAdapter _unattendedDeploymentDataAdapter;

        public string Domain
        {
            get { return _unattendedDeploymentDataAdapter.Domain; }
            set
            {
                // The adapter is written before the change is raised, so a binding that reads back
                // sees the new value. The event fires on every set, even an unchanged value.
                _unattendedDeploymentDataAdapter.Domain = value;
                RaisePropertyChanged("Domain");
            }
        }

        public string Username
        {
            get { return _unattendedDeploymentDataAdapter.Username; }
            set
            {
                _unattendedDeploymentDataAdapter.Username = value;
                RaisePropertyChanged("Username");
            }
        }

        public string Password
        {
            get { return _unattendedDeploymentDataAdapter.Password; }
            set
            {
                _unattendedDeploymentDataAdapter.Password = value;
                RaisePropertyChanged("Password");
            }
        }

        public bool ForceInstallOnExisting
        {
            get { return _unattendedDeploymentDataAdapter.ForceInstallOnExisting; }
            set
            {
                _unattendedDeploymentDataAdapter.ForceInstallOnExisting = value;
                RaisePropertyChanged("ForceInstallOnExisting");
            }
        }

        public bool AllNewNodes
        {
            get { return _unattendedDeploymentDataAdapter.AllNewNodes; }
            set
            {
                _unattendedDeploymentDataAdapter.AllNewNodes = value;
                RaisePropertyChanged("AllNewNodes");
            }
        }

        public UnattendedDeploymentPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            // Created once and never replaced, so every property reads and writes the same
            // adapter.
            _unattendedDeploymentDataAdapter = new UnattendedDeploymentDataAdapter(nativeProperties);
        }
    }
}
