/*
 * Adapts the log cleanup aggression level, stored as integer text in one native property, to the
 * CleanupAgressionLevel enum.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;
  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

	public class LogCleanerDataAdapter
	{
    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private NativeProperty _agressionLevelProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Throws on a null list; the lookup itself happens on first use of AgressionLevel.
    /// </summary>
    public LogCleanerDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
    }




    #endregion

    #region Public Properties

    public CleanupAgressionLevel AgressionLevel
    {
      get
      {
        if (_agressionLevelProperty == null)
        {
          // Looked up on the first access, whether read or write.
          _agressionLevelProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/logCleanup/AgressionLevel");
        }
        // The integer is cast without a range check, so an undefined number comes back as an enum
        // value that names no member.
        return (CleanupAgressionLevel)_adapter.ConvertToInt(_agressionLevelProperty.PropertyValue);
      }
      set
      {
        if (_agressionLevelProperty == null)
        {
          _agressionLevelProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/logCleanup/AgressionLevel");
        }
        // The setter writes the enum's integer value as text.
        _agressionLevelProperty.PropertyValue= _adapter.ConvertToString((int)value);
      }
    }

    #endregion
	}
}
