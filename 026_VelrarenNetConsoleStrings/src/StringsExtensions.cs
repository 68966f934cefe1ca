/*
 * Extension helpers that resolve text through the Strings resource table: Lookup turns
 * "@"-prefixed values into resource lookups, and GetDebugString tags a looked-up string with its
 * key.
 */
namespace Velraren.Net.Console.Strings {
using System;
using System.Globalization;
using System.Linq;
using System.Resources;

using Velraren.Net.Console.Iface;
using Velraren.Zalrivo.Util;

public static class StringsExtensions
{
  private static readonly MultiTemplateFormatter _formatter = new MultiTemplateFormatter(typeof(Strings));

  public static string GetDebugString(this ResourceManager manager, string key, CultureInfo cultureInfo)
  {
    return string.Format("[{0}] {1}", key, manager.GetString(key, cultureInfo));
  }

  public static string Lookup(this string value)
  {
    if (value == null) return string.Empty;

    if (value.StartsWith("@"))
    {
      // TrimStart removes every leading '@', so "@@L1775" looks up "L1775", while "@" alone leaves
      // an empty key and is returned unchanged.
      var key = value.TrimStart('@');
      return !string.IsNullOrEmpty(key) ? Strings.ResourceManager.GetString(key) : value;
    }
    else
    {
      return value;
    }
  }

  /// <summary>
  /// Gets the formatter.
  /// </summary>
  /// <value>
  /// The formatter.
  /// </value>
  public static MultiTemplateFormatter Formatter
  {
    get { return _formatter; }
  }
}}
