/*
 * Gives typed access to an operation refresh timeout and a reschedule interval, both stored as
 * integer text in native properties that are found once in the constructor.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;
  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

	public class DefinitionsUpdateData
	{
    #region Public Fields


    /// <summary>
    /// Plain fields not tied to any native property; nothing in this class reads or writes them.
    /// </summary>
    public int ServerPort;
    public string ServerName;

    #endregion

    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private readonly NativeProperty _operationRefreshProperty;
    private NativeProperty _rescheduleInterval;

    #endregion

    #region Constructors and Destructors

    public DefinitionsUpdateData(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("nativeProperties");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
      _operationRefreshProperty = _adapter.FindProperty(PropertyNames.RefreshTimeout);
      _rescheduleInterval = _adapter.FindProperty(PropertyNames.RescheduleInterval);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Read and Write Property OperationRefreshTimeout 
    /// </summary>
    public int OperationRefreshTimeout
    {
      // int.Parse throws FormatException on non-numeric text, unlike RescheduleInterval below.
      get { return int.Parse(_operationRefreshProperty.PropertyValue); }
      set { _operationRefreshProperty.PropertyValue = value.ToString(); }
    }

    public int RescheduleInterval
    {
      get
      {
        try
        {
          // Non-numeric text reads as 0; only FormatException is caught, so a value beyond the int
          // range still throws.
          return int.Parse(_rescheduleInterval.PropertyValue);
        }
        catch (FormatException)
        {
          return 0;
        }
      }
      set { _rescheduleInterval.PropertyValue = value.ToString(); }

    }
    #endregion

    /// <summary>
    /// Paths that the constructor looks up.
    /// </summary>
    public static class PropertyNames
    {
      public const string RescheduleInterval = "avastcfg://zalrivo/mirror/RescheduleInterval";
      public const string RefreshTimeout = "avastcfg://zalrivo/mirror/OperationRefreshTimeout";
    }
  }
}
