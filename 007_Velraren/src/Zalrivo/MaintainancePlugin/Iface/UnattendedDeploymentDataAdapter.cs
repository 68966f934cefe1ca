/*
 * Adapts the unattended deployment settings: whether all new nodes get the install, forced install
 * on existing nodes, credentials, password flags and domain. The six native properties are found
 * once in the constructor. Each property reads or writes its stored text, converting the booleans
 * and the integer through NativePropertiesAdapter.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;

  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

  public class UnattendedDeploymentDataAdapter
	{
    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private NativeProperty _allNewNodesProperty;
    private NativeProperty _forceInstallOnExistingProperty;
    private NativeProperty _passwordProperty;
    private NativeProperty _usernameProperty;
    private NativeProperty _passwordFlagsProperty;
    private NativeProperty _domainProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Throws for a null list; all six lookups happen here, using the same paths that PropertyNames
    /// lists.
    /// </summary>
    public UnattendedDeploymentDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
      _allNewNodesProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/AllNewNodes");
      _forceInstallOnExistingProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/ForceInstallOnExisting");
      _passwordProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/Password");
      _usernameProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/Username");
      _passwordFlagsProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/PasswordFlags");
      _domainProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/unattended/Domain");
    }

    #endregion

    #region Public Properties

    public bool AllNewNodes
    {
      get
      {
        return _adapter.ConvertToBool(_allNewNodesProperty.PropertyValue);
      }
      // Writes the bool in the text form that ConvertToString gives, which ConvertToBool reads
      // back.
      set { _allNewNodesProperty.PropertyValue= _adapter.ConvertToString(value); }
    }

    public bool ForceInstallOnExisting
    {
      get
      {
        return _adapter.ConvertToBool(_forceInstallOnExistingProperty.PropertyValue);
      }
      set { _forceInstallOnExistingProperty.PropertyValue= _adapter.ConvertToString(value); }
    }

    public string Password
    {
      // Password, Username and Domain pass the stored text through unchanged, with no conversion.
      get { return _passwordProperty.PropertyValue; }
      set { _passwordProperty.PropertyValue = value; }
    }

    public string Username
    {
      get { return _usernameProperty.PropertyValue; }
      set { _usernameProperty.PropertyValue = value; }
    }

    public int PasswordFlags
    {
      // Integer text converted through the adapter; the class gives no meaning to the individual
      // flag values.
      get { return _adapter.ConvertToInt(_passwordFlagsProperty.PropertyValue); }
      set { _passwordFlagsProperty.PropertyValue = _adapter.ConvertToString(value); }
    }

    public string Domain
    {
      get { return _domainProperty.PropertyValue; }
      set { _domainProperty.PropertyValue = value; }
    }


    #endregion

    /// <summary>
    /// Constants naming the same paths as the literals in the constructor; AllNodes refers to the
    /// AllNewNodes path and UserName to the Username path.
    /// </summary>
    public static class PropertyNames
    {
      public const string Domain = "avastcfg://zalrivo/deployment/unattended/Domain";
      public const string PasswordFlags = "avastcfg://zalrivo/deployment/unattended/PasswordFlags"; 
      public const string Password = "avastcfg://zalrivo/deployment/unattended/Password"; 
      public const string ForceInstallOnExisting = "avastcfg://zalrivo/deployment/unattended/ForceInstallOnExisting";
      public const string AllNodes = "avastcfg://zalrivo/deployment/unattended/AllNewNodes"; 
      public const string UserName = "avastcfg://zalrivo/deployment/unattended/Username";
    }
  }
}
