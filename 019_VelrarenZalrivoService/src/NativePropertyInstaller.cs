/*
 * Writes a fixed set of default settings to the configuration database. Each setting is a path
 * string paired with a text value. Install goes through a hard-coded list and calls UpdateOrCreate
 * once for each path. That helper loads the stored record for the path, or builds a new one. It
 * takes the value from the caller's override map when the path is a key there, and from the
 * default otherwise, then sets the scope fields. The prepared records collect in a list and go to
 * the database in one SaveProperties call at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// All reads and writes go through Database.ConfigurationDatabase. An instance keeps no state
    /// apart from the override map. Each call to Install therefore rebuilds the whole list and
    /// writes it again. On each run, a stored value that the map does not cover goes back to the
    /// default given in this class.
    /// </summary>
    internal class NativePropertyInstaller : DatabaseEntityInstaller
    {

        /// <summary>
        /// Override values keyed by full property path, including the scheme prefix and any literal
        /// placeholder tokens in it. When a path is a key here, its entry beats the hard-coded
        /// default in UpdateOrCreate. Lookups use the dictionary's own key comparer. With the
        /// default comparer, a key must match the path exactly, case included.
        /// </summary>
        readonly IDictionary<string, string> _properties;

        /// <summary>
        /// Takes the database for the base class and the override map. The map is not checked here.
        /// A null map is accepted at this point and only fails when the first UpdateOrCreate call
        /// calls ContainsKey on it. That throws before SaveProperties runs, so nothing from that
        /// Install run is written.
        /// </summary>
        public NativePropertyInstaller(IZalrivoDatabase database, Dictionary<string, string> propertyDictionary) : base(database)
        {
            // The reference is stored, not copied. Entries the caller adds to or removes from that
            // same dictionary before Install runs are seen by the lookups.
            _properties = propertyDictionary;
        }

        /// <summary>
        /// Each UpdateOrCreate call runs one LoadProperties query, so the store is read once per
        /// entry before the single write at the end. Because the write comes last, an exception
        /// thrown while the list is being built leaves the store untouched by this run. On a repeat
        /// run, records returned by LoadProperties are reused with the PropertyId they were loaded
        /// with instead of being given new ones.
        /// </summary>
        public void Install()
        {
            // Keeps the prepared records in call order, which is also the order of the array
            // passed to SaveProperties. UpdateOrCreate never returns null, because a missing
            // record is replaced by a new one. Every Add therefore appends a real record.
            var results = new List<NativeProperty>();
            // The ***ProviderINI*** token stays as literal text in the path: neither this method
            // nor UpdateOrCreate substitutes anything into it. These entries pass RootNodeGroupId
            // and no task type. UpdateOrCreate writes both scope fields, so TaskTypeId ends up
            // null even on a loaded record that had one.
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ActionOnPackedFile", "onlyfile", nodeGroupId: NodeGroup.RootNodeGroupId));
            // An empty default is stored as an empty string, not skipped. UpdateOrCreate handles
            // it like any other value, and an override entry for the same path replaces it.
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/NetAlert", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/OverwriteReport", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/PerformActionOnStartup", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ProviderEnabled", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // This action text belongs only to the root-scoped provider path. The task-scoped
            // VirusAction, SuspiciousAction and PUPAction entries further down default to empty
            // strings. They sit under different paths, so they are separate records and neither
            // set changes the other.
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/PUPAction", "trezor iffailed delete", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/Report", "TXT", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ReportName", "*", nodeGroupId: NodeGroup.RootNodeGroupId));
            // Semicolon-separated lists like this are stored as one string. Nothing here splits,
            // trims or checks the parts, so an override must give the whole list in the same form.
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ReportRecords", "Start;Stop;Infected;HardErrors", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ScanFullFiles", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ScanIgnoreTargeting", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ScanPackers", "EXE;WinExec;Streams;Drop", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ScanPUP", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ShowAppliedActionNotification", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/ShowInfo", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/SuspiciousAction", "trezor iffailed delete", nodeGroupId: NodeGroup.RootNodeGroupId));
            // Numeric settings are passed as text and stored unchanged, with no parsing or range
            // check. An override holding a non-numeric string reaches the database as given. The
            // per-task TaskSensitivity and the BootTimeScanSensitivity entries have the same
            // default, but each is an independent record.
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/TaskSensitivity", "80", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/UseCodeEmulation", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://***ProviderINI***/Common/VirusAction", "trezor iffailed delete", nodeGroupId: NodeGroup.RootNodeGroupId));

            // The AntiSpamShield block uses the same root-scoped pattern. Only the path string
            // decides which stored record is loaded, so reordering these lines changes only the
            // order of the saved array, not which records are touched.
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AddAddressBookToWhitelist", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AddRecipientsAutomatically", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AddRecipientsOnlyDomain", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarLeft", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarPosition", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // A negative number is an ordinary string default here, and its minus sign is kept as
            // part of the text.
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarRowIndex", "-1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarTop", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/AntispamToolbarVisibility", "-1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/CustomThresholdValue", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            // Values with spaces and punctuation are stored verbatim. The same goes for the
            // subject marker texts further down.
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/JunkFolder", "velraren! Junk", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/LiveFeed", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/MarkSubject", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/MoveToJunkFolder", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/RuleUpdate", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/RuleUpdatePeriod", "300", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/SubjectForSpamMsg", "*** SPAM ***", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://AntiSpamShield/AntiSpam/Threshold", "2", nodeGroupId: NodeGroup.RootNodeGroupId));

            // General agent settings for the velraren5 section, root-scoped like the blocks above.
            results.Add(UpdateOrCreate("avastcfg://velraren5/AAVM/CheckFullScreenApps", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/AAVM/ShowTaskbarIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/AAVM/StartupRootkitScan", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // This key name repeats one from the ProviderINI block, but the full path is
            // different. LoadProperties therefore finds a different record, and the two values are
            // stored and overridden separately. An override key must spell out the exact section
            // to reach the one it means.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/ActionOnPackedFile", "onlyfile", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/AutoDeleteSessions", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/BootTimeScanAreas", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/BootTimeScanPackers", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/BootTimeScanPUP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/BootTimeScanSensitivity", "80", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/CleanUpScanLogs", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/CleanUpScanLogsTemp", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/DebugLogging", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/DisableIaccessible", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/Exclude", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            // UpdateOrCreate always assigns PropertyValue. Unless the override map has this path,
            // each Install resets the stored text to "0", even if something else wrote a different
            // value here since the last run.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/InstallTime", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/LateServiceStart", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/LoggingLevel", "5", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/LogMaxSize", "4096", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/LoopScanning", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/MAPIPassword", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/MAPIProfile", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/NetAlert", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/Password", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordEnabled", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordChest", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordProt", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordProtSettings", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordScan", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordScanSettings", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordSettings", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordUI", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PasswordUpdate", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/ProgramUpdate", "Ask", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyCommunity", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarAntiSpam", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarAutoUpdate", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarBehav", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarDefsVer", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarFirewall", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarFS", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarIM", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarMail", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarNS", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarP2P", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarProgVer", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarSS", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertyPowerbarWeb", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertySilent", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/PropertySilentFullscreen", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/ShowChrome", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsEnabled", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsFirewall", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsPUP", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsScan", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsSuspic", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsUpdate", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsVirus", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SoundsVoiceover", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/SubmitFileToViruslab", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/UnderlyingScreensaver", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/VPSUpdate", "Auto", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/WindowMovementSpeed", "5", nodeGroupId: NodeGroup.RootNodeGroupId));
            // In the Communication section, SMTPPort has a numeric default while the server,
            // sender, user name and password entries default to empty strings. Content for those
            // can only come from the override map under their full paths, since this method gives
            // none.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/MaximumSendSize", "16384", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPAuth", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPFrom", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPPort", "25", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPServer", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPUserName", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Communication/SMTPUserPassword", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            // The Confirmation keys appear in text order, not numeric order: Confirm1, then
            // Confirm10 to Confirm19, then Confirm2, Confirm20, Confirm3 and so on. Each call
            // stands on its own, so this only affects where each record sits in the saved array.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm0", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm1", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm10", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm11", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm12", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm13", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm14", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm15", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm16", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm17", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm18", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm19", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm2", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm20", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm3", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm4", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm5", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm6", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm7", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm8", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Confirmation/Confirm9", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Chest/MaxSize", "256", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/AskReboot", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/Progress", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/RunningMode", "Normal", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/SuppressUpdatedInfo", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/SuppressUpdateErrorInfo", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/iAVS/TrayIcon", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/InetWD/AssumeAlwaysConnected", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/InetWD/UpdatePeriod", "240", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/InetWD/UseRAS", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Languages/Engine", "1033", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Quick/ShowResults", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Scanner/RawBootTimeScan", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Scanner/SkipSignatureChecks", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/SelfDefense/SelfDefense", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Simple/SkinUseLayeredWindows", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/UserInterface/AnimateIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/UserInterface/AutoDelete", "30", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/UserInterface/ShellExtensionIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/UserInterface/ShowSpecialTasks", "0", nodeGroupId: NodeGroup.RootNodeGroupId));

            // Accounts, IgnoreAddress and the remote iframe exclusions start empty. Any content
            // for them must come from the override map, because the defaults here give none.
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/Accounts", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/AutoRedirect", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/DetectUnprotectedSSL", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicAttachmentCheck", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicLocalIframe", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicRemoteIframe", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicRemoteIframeExclusions", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicWhitespaceSequenceAttName", "20", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/HeuristicWhitespaceSequenceAttNameCheck", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/IgnoreAddress", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/IgnoreLocalhost", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // The plain and SSL ports are separate keys and separate records: 143 and 993 here,
            // then 119 and 563, and 110 and 995 below. Overriding one does not change its partner.
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ImapRedirectPort", "143", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ImapRedirectPortSSL", "993", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/InsertNoteCleanMsgIn", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/InsertNoteCleanMsgOut", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/InsertNoteInfectedMsgIn", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/InsertNoteInfectedMsgOut", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/MarkSubjectForSuspiciousMsg", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/MarkSubjectForVirusMsg", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/NntpRedirectPort", "119", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/NntpRedirectPortSSL", "563", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/PopRedirectPort", "110", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/PopRedirectPortSSL", "995", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ScanArchivedMessagesMSO", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ScanAttachmentDuringAttachingMSO", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ScanInbound", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ScanNews", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ScanOutbound", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ShowSplashScreenMSO", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/ShowTrayIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // Two port numbers joined by a comma are stored as a single value. Nothing here splits
            // them, so an override for this path must give the whole comma-separated list.
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/SmtpRedirectPort", "25,587", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/SmtpRedirectPortSSL", "465", nodeGroupId: NodeGroup.RootNodeGroupId));
            // The subject marker texts keep their asterisks and spaces exactly as written. An
            // override replaces the whole string.
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/SubjectForSuspiciousMsg", "*** SUSPICIOUS ***", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://EmailShield/EmailScanner/SubjectForVirusMsg", "*** VIRUS ***", nodeGroupId: NodeGroup.RootNodeGroupId));

            // The ExchangeShield block mixes empty list-like entries, numeric flags and fixed text
            // for the notification sender and subject. All are written root-scoped like the blocks
            // above.
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/AddressesOtherPeople", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/BlockingFilenameReplacement", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/BlockingNames", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/BlockingReplaceWith", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/EnableAttachmentBlockingByName", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/EnableProactiveScanning", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // InfectedItems and UntestableItems keys form parallel sets with different defaults.
            // The action is "1" here and "0" for untestable items. NotifyOtherPeople is "1" here
            // and "0" there. Changing one set does not affect the other.
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/InfectedItemsAction", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/InfectedItemsChangeObjectIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/InfectedItemsNotifyMessageRecipients", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/InfectedItemsNotifyMessageSender", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/InfectedItemsNotifyOtherPeople", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/LoggingLevel", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/NotificationsSender", "velraren-ex", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/NotificationsSubject", "velraren! Alert", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/ScanAtTransportLevel", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/ScanMessagesInBackground", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/ScanMessagesOnAccess", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/ScanRTFBodies", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/TryToCleanInfectedObjects", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/UntestableItemsAction", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/UntestableItemsChangeObjectIcon", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/UntestableItemsNotifyMessageRecipients", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/UntestableItemsNotifyMessageSender", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://ExchangeShield/Exchange/UntestableItemsNotifyOtherPeople", "0", nodeGroupId: NodeGroup.RootNodeGroupId));

            // Each custom-extension switch in FileSystemShield comes with a list key:
            // ScanOnOpenCustomExtensions with its List, and the same for write. The two halves are
            // written separately. An override that fills only a list leaves its switch at the
            // default "0".
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanAutorun", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanDiskette", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanDLLOnLoad", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanExceptions", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnExecute", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnOpenAllFiles", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnOpenCustomExtensions", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnOpenCustomExtensionsList", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnOpenDocuments", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnWriteAllFiles", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnWriteCustomExtensions", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnWriteCustomExtensionsList", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanOnWriteDefault", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/ScanScriptsOnExecute", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/SkipSystemDlls", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/UsePersistentCache", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://FileSystemShield/FileSystem/UseTransientCache", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // One flag per client name under IMShield/Messenger, all with the default "1". Each
            // client key is its own record and can be overridden alone.
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/AIM", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Digsby", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Gadu-Gadu", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/gaimPidgin", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/GoogleTalk", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/ICQ", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/IM2", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Infium", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/KonnektIM", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Miranda", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/mIRC", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/MSN", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Odigo", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/PalTalk", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/PsiJabber", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/QIP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/QQ", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/SIM", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Skype", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Tlen", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Trillian", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/WengoPhone", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/XFire", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://IMShield/Messenger/Yahoo", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // All four NetworkShield flags default to "1" and are written root-scoped like the
            // others.
            results.Add(UpdateOrCreate("avastcfg://NetworkShield/NetworkShield/Logging", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://NetworkShield/NetworkShield/SendBlockedUrlStats", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://NetworkShield/NetworkShield/ShowMessage", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://NetworkShield/NetworkShield/ShowPopup", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // The per-client flags under P2PShield/P2P all default to "1" except one entry further
            // down, which defaults to "0". A different value for any client is given through the
            // override map under its full path.
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/ABC", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Ares", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/AzureusVuze", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/BearShare", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/BitComet", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/BitLord", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/BitPump", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/BitTorrent", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/CZDCPP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/DirectConnect", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/DirectConnectPP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/eDonkey", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/eMule", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/FrostWire", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/iDCPP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/iMesh", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Kazaa", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/KazaaLite", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/KCeasy", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/LimeWire", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Lphant", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Morpheus", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/OperaDCPP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Overnet", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Qtrax", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Shareaza", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/SoulSeek", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/StrongDCPP", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/uTorrent", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/WinMX", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Winny2", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://P2PShield/P2P/Zultrax", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // The next three entries are single settings from three further sections, written in
            // the same root-scoped way.
            results.Add(UpdateOrCreate("avastcfg://ScriptShield/ScriptShield/ShowSplashScreen", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://SharepointShield/Sharepoint/LoggingLevel", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://SharepointShield/Sharepoint/UncleanableItemsAction", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // WebShield pairs switches with list values. ExcludedTypes is "1" with a
            // semicolon-separated list of MIME type patterns. ExcludedURLs and the HttpScanParam
            // extension and type switches are "0", with empty lists.
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/AutoRedirect", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/BlockedURLs", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/ExcludedTypes", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/ExcludedTypesList", "image/gif;image/png;audio/*;video/*", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/ExcludedURLs", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/ExcludedURLsList", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpRedirectPort", "80", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpScanParamExtensions", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpScanParamExtensionsList", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpScanParamFlag", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpScanParamType", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/HttpScanParamTypeList", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/IgnoreAddress", "", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/IgnoreLocalhost", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/IntelligentStreamScanning", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/URLBlocking", "0", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://WebShield/WebScanner/WebScanning", "1", nodeGroupId: NodeGroup.RootNodeGroupId));

            // Update-mirror settings go after the other velraren5 Common entries but are saved in
            // the same single batch, so their position in the list does not change the outcome.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/UpdateFromMirror", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/UpdateFromInternetIfMirrorFails", "1", nodeGroupId: NodeGroup.RootNodeGroupId));
            // The mirror address is built on every call by joining the scheme prefix, the value of
            // Net.FullyQualifiedDomainName and the ":5033" suffix, so it follows whatever name the
            // host reports during this run. For a host named mirror01, the parts are the prefix,
            // then mirror01, then :5033. The argument is evaluated before UpdateOrCreate runs, so
            // the name is read even when an override replaces the value. If reading the name
            // throws, Install stops before saving.
            results.Add(UpdateOrCreate("avastcfg://velraren5/Common/MirrorURL", "http://" + Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName + ":5033", nodeGroupId: NodeGroup.RootNodeGroupId));

            // From here on, entries are scoped by task type instead of node group: taskTypeId is
            // ScanJob and nodeGroupId stays null. UpdateOrCreate writes that null, so a loaded
            // record that had a node group loses it. The ***TaskGUID*** token stays literal, and
            // these records are looked up and stored under that exact text.
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile", "onlyfile", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Comment", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ConsultUsn", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/DefaultTask", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Deleted", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Job", "Scan", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Label", "Ðóèíí???? ïðîâåðêà ñèñòåìû", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/LastScanPath", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/LocalizedLabel", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/NetAlert", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/OverwriteReport", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/PopulateUsn", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Priority", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/PUPAction", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            // The per-task Report default differs from the root-scoped provider entry: "TXT"
            // there, "None" here. The two live under different paths and do not affect each other.
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/Report", "None", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ReportName", "*", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ReportRecords", "Start;Stop;Infected;HardErrors", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanAreas", "AllHarddisks", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanExclusions", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanFor", "Standard;Polymorphic;Macro", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanFullFiles", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanLinks", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanPackers", "EXE;WinExec;Streams;Drop", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanPUP", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanResults", "Infected;HardErrors;Excluded", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanType", "Content", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ScanTypes", "Default", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/ShutDownMachine", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/SpecialTask", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/StoreResults", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/SuspiciousAction", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/TaskImage", "custom", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/TaskSensitivity", "80", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/TemporaryTask", "0", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", "1", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/VirusAction", "", taskTypeId: VelrarenTaskTypes.ScanJob));
            results.Add(UpdateOrCreate("avastcfg://velraren5/***TaskGUID***/WakeUpMachine", "0", taskTypeId: VelrarenTaskTypes.ScanJob));

            // Two entries scoped to the LoginCheck task type, under a separate zalrivo/system
            // path. Like every other value, their numeric defaults are stored as text.
            results.Add(UpdateOrCreate("avastcfg://zalrivo/system/LogonCheck/RepeatInterval", "15", taskTypeId: VelrarenTaskTypes.LoginCheck));
            results.Add(UpdateOrCreate("avastcfg://zalrivo/system/LogonCheck/BaseHour", "8", taskTypeId: VelrarenTaskTypes.LoginCheck));

          
            // This single write covers every record built above, both those loaded from the store
            // and those created new. The array is a copy of the list taken at this point. Each
            // record already carries either its loaded PropertyId or a fresh one.
            Database.ConfigurationDatabase.SaveProperties(results.ToArray());
        }

        /// <summary>
        /// Returns a record for propertyPath ready to save, without writing it. The value comes
        /// from the override map if the path is a key there, and from propertyValue otherwise. A
        /// value already stored in the database never survives. Both scope fields are always set
        /// from the arguments, so leaving one out clears it. Example: with no override for
        /// velraren5/Communication/SMTPPort and a stored record holding "2525", the result keeps
        /// its PropertyId but holds "25", with NodeGroupId set to RootNodeGroupId and TaskTypeId
        /// null.
        /// </summary>
        private NativeProperty UpdateOrCreate(string propertyPath, string propertyValue, Guid? nodeGroupId = null, Guid? taskTypeId = null)
        {
            // Queries by path, with Guid.Empty as the first argument, and takes only the first
            // result. If several records come back for the path, only the first is updated and
            // returned, and this call leaves the rest as they are.
            var property = Database.ConfigurationDatabase.LoadProperties(Guid.Empty, propertyPath).FirstOrDefault();
            // Null means the query found nothing for this path. On the first Install run against
            // an empty store, every entry takes this branch.
            if (property == null)
            {
                // A new record gets a fresh Guid and the path. Its value and scope are filled in
                // below exactly as for a loaded record, so both branches leave the method with the
                // same fields set.
                property = new NativeProperty
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = propertyPath
                };
            }
            // The override check is an exact key lookup through the map's comparer. A path that
            // differs in case or in its placeholder tokens misses, and the default is used
            // instead.
            if (_properties.ContainsKey(propertyPath))
                {
                // The override value is taken as is, including an empty string or null. A null is
                // not replaced by the default.
                property.PropertyValue = _properties[propertyPath];
                    }
                else
                {
                // Used only when the map has no key for this path. It also replaces whatever value
                // the loaded record held.
                property.PropertyValue = propertyValue;
            }
            
            // Install passes exactly one of the two scope arguments on each call. Every returned
            // record therefore has either a node group or a task type set, with the other null.
            property.NodeGroupId = nodeGroupId;
            property.TaskTypeId = taskTypeId;
            // The record comes back unsaved, and nothing reaches the database until Install calls
            // SaveProperties. Calling this method alone changes nothing in the store.
            return property;
        }
    }
}
