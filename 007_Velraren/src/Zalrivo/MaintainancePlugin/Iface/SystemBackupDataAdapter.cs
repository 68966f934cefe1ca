/*
 * Exposes a system backup job's settings: whether the database and license are backed up, and the
 * file strategy. The three native properties are looked up once in the constructor and held in
 * readonly fields. The booleans and the enum are converted to and from stored text through
 * NativePropertiesAdapter.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System;
  using System.Collections.Generic;
  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

	public class SystemBackupDataAdapter
	{
    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private readonly NativeProperty _backupDatabaseProperty;
    private readonly NativeProperty _backupLicenseProperty;
    private readonly NativeProperty _backupFileStrategyProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Rejects a null list, then looks up all three properties by the paths in PropertyNames.
    /// </summary>
    public SystemBackupDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
      _backupDatabaseProperty = _adapter.FindProperty(PropertyNames.BackupDatabase);
      _backupLicenseProperty = _adapter.FindProperty(PropertyNames.BackupLicense);
      _backupFileStrategyProperty = _adapter.FindProperty(PropertyNames.BackupFileStrategy);
    }


    #endregion

    #region Public Properties

    public bool BackupDatabase
    {
      // Bool text goes through ConvertToBool and ConvertToString, so reading and writing both use
      // the adapter's format.
      get { return _adapter.ConvertToBool(_backupDatabaseProperty.PropertyValue); }
      set { _backupDatabaseProperty.PropertyValue = _adapter.ConvertToString(value); }
    }

    public bool BackupLicense
    {
      get { return _adapter.ConvertToBool(_backupLicenseProperty.PropertyValue); }
      set { _backupLicenseProperty.PropertyValue = _adapter.ConvertToString(value); }
    }

    public BackupFileStrategy BackupFileStrategy
    {
      // The enum is held as integer text and cast back without checking that the number names a
      // member.
      get { return (BackupFileStrategy)_adapter.ConvertToInt(_backupFileStrategyProperty.PropertyValue); }
      set { _backupFileStrategyProperty.PropertyValue= _adapter.ConvertToString((int)value); }
    }

    #endregion

    /// <summary>
    /// Paths the constructor uses, also open to other code.
    /// </summary>
    public static class PropertyNames
    {
      public const string BackupDatabase = "avastcfg://zalrivo/maintainance/systemBackup/BackupDatabase";
      public const string BackupLicense = "avastcfg://zalrivo/maintainance/systemBackup/BackupLicense"; 
      public const string BackupFileStrategy = "avastcfg://zalrivo/maintainance/systemBackup/BackupFileStrategy"; 
    }
  }
}
