/*
 * Registers a scan task type with the task framework through the class attribute, and supplies the
 * default configuration entries for new tasks of that type. The attribute links the task to a
 * front-end configuration type in a separate assembly through two private constants.
 * GetDefaultProperties builds a new list on every call: each entry gets a freshly generated id, a
 * path under one common prefix, and a string value. Beyond the static logger, nothing is kept
 * between calls, so the method can be called in any order and any number of times.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using log4net;


namespace Velraren.Zalrivo.ScanPlugin.Iface
{
    /// <summary>
    /// Attribute arguments must be compile-time constants, which is why the front-end assembly and
    /// type names below are const rather than static readonly. typeof(ScanPlugin) points the
    /// description back at this class. Stoppable is set as a named property after all the
    /// positional arguments.
    /// </summary>
    [TaskDescription(
        "@L1008",
      "@L1009",
      "@L1010",
        "BF4E3B1A-4CA1-4123-8AE8-ADCB09021A86",
      "@L0987",
        typeof(ScanPlugin),
      FrontEndAssembly,
        FrontEndType,
        false, true, "icon_scan_custom", false, false, Stoppable = true
      )]
    public class ScanPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        /// <summary>
        /// The logger is named after the declaring type, found by reflection when the type
        /// initializes, so the name follows the class even though no type name is written here.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Name of the configuration type in the front-end assembly, passed to the attribute above.
        /// </summary>
        private const string FrontEndType = "ScanPluginConfig";

        /// <summary>
        /// Name of the assembly that holds that configuration type, also passed to the attribute
        /// above.
        /// </summary>
        private const string FrontEndAssembly = "Velraren.Net.Console.ScanPlugin";


        public override void Execute(Job job, IPluginContext context)
        {
            throw new NotImplementedException("Scan plugin is not implemented.");
        }

        /// <summary>
        /// Implements IDefaultTaskPropertiesProvider. Every call returns a new list of 41 entries
        /// with new PropertyId values, so a caller can change or keep the result without affecting
        /// later calls. Two calls give equal paths and values but different ids.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // Entries are added in case-insensitive alphabetical order of the last path segment,
            // for example PopulateUsn, Priority, PUPAction. That order makes a duplicate key easy
            // to spot; nothing here checks for duplicates.
            var defaultProperties = new List<NativeProperty>();
            
            // Every path has the same prefix, including the "***TaskGUID***" segment, and differs
            // only in its final segment, which names the setting.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile", PropertyValue = "onlyfile" });
            // Every value is text, so on/off flags are the strings "0" and "1". Here, for example,
            // AutomaticallyApplyActionsDuringScan gets "0".
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan", PropertyValue = "0" });
            // string.Empty still adds the entry with an empty value. A setting with no default is
            // therefore present in the list, not missing from it.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Comment", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ConsultUsn", PropertyValue = "1" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/DefaultTask", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Deleted", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Job", PropertyValue = "Scan" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Label", PropertyValue = "????" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/LastScanPath", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/LocalizedLabel", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/NetAlert", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/OverwriteReport", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", PropertyValue = "1" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/PopulateUsn", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Priority", PropertyValue = "1" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/PUPAction", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/Report", PropertyValue = "None" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ReportName", PropertyValue = "*" });
            // A multi-valued setting is a single string with items separated by semicolons. This
            // one holds four items: Start, Stop, Infected and HardErrors.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ReportRecords", PropertyValue = "Start;Stop;Infected;HardErrors" });
            // ScanAreas takes a single named value, not a flag or a list.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanAreas", PropertyValue = "AllHarddisks" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanExclusions", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanFor", PropertyValue = "Standard;Polymorphic;Macro" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanFullFiles", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanLinks", PropertyValue = "1" });
            // Same semicolon format as ScanReports above, here four packer-related items: EXE,
            // WinExec, Streams, Drop.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanPackers", PropertyValue = "EXE;WinExec;Streams;Drop" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanPUP", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanResults", PropertyValue = "Infected;HardErrors;Excluded" });
            // ScanType ("Content") and ScanTypes ("Default") are separate keys that differ only by
            // the trailing s, and each has its own value.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanType", PropertyValue = "Content" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ScanTypes", PropertyValue = "Default" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/ShutDownMachine", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/SpecialTask", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/StoreResults", PropertyValue = "1" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/SuspiciousAction", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/TaskImage", PropertyValue = "custom" });
            // Numeric settings are also stored as text: TaskSensitivity is the string "80", not an
            // integer, so a consumer has to parse it.
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/TaskSensitivity", PropertyValue = "80" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/TemporaryTask", PropertyValue = "0" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", PropertyValue = "1" });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/VirusAction", PropertyValue = string.Empty });
            defaultProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://velraren5/***TaskGUID***/WakeUpMachine", PropertyValue = "0" });
            // The List built above is returned through IEnumerable, in the order its entries were
            // added.
            return defaultProperties;
        }

    }
}
