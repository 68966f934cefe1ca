/*
 * Exposes the database cleanup aggression setting as an enum over a native property that stores it
 * as integer text.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System;
  using System.Collections.Generic;
  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

  public class DatabaseCleanupDataAdapter
  {
        #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private NativeProperty _cleanupAgressionProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Rejects a null list; the cleanup property is found on first use of CleanupAgression.
    /// </summary>
    public DatabaseCleanupDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
    }
    #endregion

    #region Public Properties

    public DatabaseCleanupAgression CleanupAgression
    {
      get
      {
        if (_cleanupAgressionProperty == null)
        {
          // Resolved on first access; the setter resolves this field too when it is still empty.
          _cleanupAgressionProperty = _adapter.FindProperty(PropertyNames.CLEANUP_AGRESSION);
        }
        // The int is cast straight to the enum, so a number with no matching member still comes
        // back as that number.
        return (DatabaseCleanupAgression)_adapter.ConvertToInt(_cleanupAgressionProperty.PropertyValue);
      }
      set
      {
        if (_cleanupAgressionProperty == null)
        {
          _cleanupAgressionProperty = _adapter.FindProperty(PropertyNames.CLEANUP_AGRESSION);
        }
        // The enum is stored as its integer value converted to text.
        _cleanupAgressionProperty.PropertyValue= _adapter.ConvertToString((int)value);
      }
    }
    #endregion

    /// <summary>
    /// Exposes the property path so other code can refer to the same setting.
    /// </summary>
    public static class PropertyNames
    {
      public const string CLEANUP_AGRESSION = "avastcfg://zalrivo/DbMaintainance/DbCleanup/CleanupAgression";
    }
  }
}
