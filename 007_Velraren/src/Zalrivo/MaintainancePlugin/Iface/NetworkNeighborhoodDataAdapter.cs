/*
 * Adapts the network discovery group names, kept as one comma-separated string in a native
 * property that is found on first use.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;

  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

  public class NetworkNeighborhoodDataAdapter
	{
    /// <summary>
    /// Separator that NetworkGroupNames uses to split the stored string.
    /// </summary>
    public const char SEPARATOR = ',';

    #region Constants and Fields

    private readonly NativePropertiesAdapter _adapter;
    private NativeProperty _networkGroupNamesProperty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Only a null list is rejected here.
    /// </summary>
    public NetworkNeighborhoodDataAdapter(IEnumerable<NativeProperty> nativeProperties)
    {
      if (nativeProperties == null)
      {
        throw new ArgumentNullException("Native properties must not be null!");
      }

      _adapter = new NativePropertiesAdapter(nativeProperties);
    }



    #endregion

    #region Public Properties

    public string NetworkGroupNamesPropertyValue
    {
      get
      {
        if (_networkGroupNamesProperty == null)
        {
          // Lazy lookup; the setter performs the same lookup when needed.
          _networkGroupNamesProperty = _adapter.FindProperty(PropertyNames.NETWORK_GROUP_NAMES);
        }

        return _networkGroupNamesProperty.PropertyValue;
      }
      set
      {
        if (_networkGroupNamesProperty == null)
        {
          _networkGroupNamesProperty = _adapter.FindProperty(PropertyNames.NETWORK_GROUP_NAMES);
        }

        // The text is stored as given; joining names with SEPARATOR is up to the caller.
        _networkGroupNamesProperty.PropertyValue = value;
      }
    }

    public IList<string> NetworkGroupNames
    {
      // The split array is returned as the list. Example: "g1,g2" gives two names, and an empty
      // value gives one empty name.
      get { return NetworkGroupNamesPropertyValue.Split(SEPARATOR); }
    }

    #endregion

    /// <summary>
    /// Exposes the path used for the lookup.
    /// </summary>
    public static class PropertyNames
    {
      public const string NETWORK_GROUP_NAMES = "avastcfg://zalrivo/catalog/NetDiscovery/NetworkGroups";
    }

  }
}
