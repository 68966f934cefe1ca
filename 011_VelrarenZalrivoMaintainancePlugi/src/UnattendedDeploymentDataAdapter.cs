/*
 * Exposes an unattended deployment job's settings, stored as strings in its native properties, as
 * typed properties. The constructor looks up all six properties by the paths in PropertyNames and
 * keeps them in fields declared at the end of the class. Each accessor then reads or writes its
 * property, converting booleans and the password flags through the NativePropertiesAdapter.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class UnattendedDeploymentDataAdapter
    {
        /// <summary>
        /// Config paths of the six deployment settings, public so they can be named outside this
        /// class.
        /// </summary>
        public static class PropertyNames
        {
            public const string Domain = "avastcfg://zalrivo/deployment/unattended/Domain";
            public const string PasswordFlags = "avastcfg://zalrivo/deployment/unattended/PasswordFlags";
            public const string Password = "avastcfg://zalrivo/deployment/unattended/Password";
            public const string ForceInstallOnExisting = "avastcfg://zalrivo/deployment/unattended/ForceInstallOnExisting";
            /// <summary>
            /// The constant is named AllNodes, but its path ends in AllNewNodes, the name of the
            /// matching property.
            /// </summary>
            public const string AllNodes = "avastcfg://zalrivo/deployment/unattended/AllNewNodes";
            public const string UserName = "avastcfg://zalrivo/deployment/unattended/Username";
        }

        readonly NativePropertiesAdapter _adapter;

        public UnattendedDeploymentDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if ( nativeProperties == null )
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);

            // The fields are assigned here although they are declared at the bottom of the class;
            // C# allows a field to be used before the text of its declaration.
            _allNewNodesProperty = _adapter.FindProperty(PropertyNames.AllNodes);
            _forceInstallOnExistingProperty = _adapter.FindProperty(PropertyNames.ForceInstallOnExisting);
            _passwordProperty = _adapter.FindProperty(PropertyNames.Password);
            _usernameProperty = _adapter.FindProperty(PropertyNames.UserName);
            _passwordFlagsProperty = _adapter.FindProperty(PropertyNames.PasswordFlags);
            _domainProperty = _adapter.FindProperty(PropertyNames.Domain);
        }

        /// <summary>
        /// A boolean kept as text: the getter parses it with ConvertToBool and the setter writes it
        /// back with ConvertToString.
        /// </summary>
        public bool AllNewNodes
        {
            get
            {
                return _adapter.ConvertToBool(_allNewNodesProperty.PropertyValue);
            }
            set
            {
                _allNewNodesProperty.PropertyValue = _adapter.ConvertToString(value);
            }
        }

        public bool ForceInstallOnExisting
        {
            get
            {
                return _adapter.ConvertToBool(_forceInstallOnExistingProperty.PropertyValue);
            }
            set
            {
                _forceInstallOnExistingProperty.PropertyValue = _adapter.ConvertToString(value);
            }
        }

        /// <summary>
        /// Returned and stored as the raw property string with no conversion, like Username and
        /// Domain.
        /// </summary>
        public string Password
        {
            get
            {
                return _passwordProperty.PropertyValue;
            }
            set
            {
                _passwordProperty.PropertyValue = value;
            }
        }

        public string Username
        {
            get
            {
                return _usernameProperty.PropertyValue;
            }
            set
            {
                _usernameProperty.PropertyValue = value;
            }
        }

        /// <summary>
        /// An int parsed from the stored text on each read; the setter writes the number back as
        /// text.
        /// </summary>
        public int PasswordFlags
        {
            get
            {
                return _adapter.ConvertToInt(_passwordFlagsProperty.PropertyValue);
            }
            set
            {
                _passwordFlagsProperty.PropertyValue = _adapter.ConvertToString(value);
            }
        }

        public string Domain
        {
            get
            {
                return _domainProperty.PropertyValue;
            }
            set
            {
                _domainProperty.PropertyValue = value;
            }
        }

        private NativeProperty _allNewNodesProperty;
        private NativeProperty _forceInstallOnExistingProperty;
        private NativeProperty _passwordProperty;
        private NativeProperty _usernameProperty;
        private NativeProperty _passwordFlagsProperty;
        private NativeProperty _domainProperty;
    }
}
