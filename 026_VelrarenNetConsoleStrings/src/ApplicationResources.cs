using System;

namespace Velraren.Net.Console.Strings
{
  /// <summary>
  /// Fixed names and namespaces that are compiled in as constants and read from no resource file.
  /// </summary>
  public static class ApplicationResources
  {
    /// <summary>
    /// Name of product.
    /// </summary>
    public const string ProductName = "velraren! Administration Console";

    /// <summary>
    /// Name of main service. Cannot be localized!
    /// </summary>
    public const string MainServiceName = "velraren! Administration Console";

    /// <summary>
    /// Description of main service
    /// </summary>
    public const string MainServiceDescription = "velraren! Administration Console server process. This is a critical process for protecting all your computers.";

    /// <summary>
    /// Name of namespace for Zalrivo connection point
    /// </summary>
    public const string ZalrivoConnectionPointNamespace = "http://velraren.example/AC/ZalrivoConnectionPoint/";

    /// <summary>
    /// Name of manager service. Cannot be localized!
    /// </summary>
    public const string ManagerServiceName = "velraren! Administration Console Monitor";

    /// <summary>
    /// Description of manager service
    /// </summary>
    public const string ManagerServiceDescription = "velraren! Administration Console Monitor is a critical service for providing your managed velraren! clients their updates.";

    /// <summary>
    /// Manager service namespace
    /// </summary>
    public const string ManagerServiceNamespace = "http://velraren.example/AC/ManagerService/";

    /// <summary>
    /// Mirror service namespace
    /// </summary>
    public const string MirrorServiceNamespace = "http://velraren.example/AC/MirrorService/";

    /// <summary>
    /// Name of website host service
    /// </summary>
    public const string WebsiteHostServiceName = "velraren! Administration Console Website Host";

    /// <summary>
    /// Description of website host service
    /// </summary>
    public const string WebsiteHostServiceDescription = "velraren! Administration Console Website Host is necessary to provide user interface for your velraren! Administration Console server.";

    /// <summary>
    /// Zalrivo service namespace
    /// </summary>
    public const string ZalrivoServiceNamespace = "http://velraren.example/AC/ZalrivoService/";

    /// <summary>
    /// Name of vendor
    /// </summary>
    public const string VendorName = "Velraren";

    /// <summary>
    /// Name of vendor in lowercase
    /// </summary>
    public const string VendorNameLowercase = "velraren";

    /// <summary>
    /// Unlike the service namespaces above, this one has a www host, a year segment and no trailing
    /// slash.
    /// </summary>
    public const string ModelNamespace = "http://www.velraren.example/2011/zalrivo";
  };
}
