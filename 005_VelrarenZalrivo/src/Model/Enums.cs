/*
 * Declares the model's shared enumerations, interfaces, delegates and a regex constant: catalog
 * change kinds, schedule days, months and occurrences, node, task, subscription and provider
 * statuses, report formats, power actions and job change notifications. Most enum members carry a
 * Localization attribute whose key selects display text. Members without one, such as
 * NodeStatusEnum.Invisible, get no key. Several enums fix explicit numeric values, and the flag
 * enums give each day, month or state its own bit so values combine with bitwise OR. The final
 * enum is declared in a second namespace within this same file.
 */
using System;
using System.Runtime.Serialization;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Members are serialized by name through the data contract serializer, so renaming one changes
    /// the value that the other side of the contract must read.
    /// </summary>
    [DataContract]
    public enum ComputerCatalogChange
    {
        [EnumMember] NodeAdded,
        [EnumMember] NodeUpdated,
        [EnumMember] NodeRemoved,

        [EnumMember] NodeGroupAdded,
        [EnumMember] NodeGroupUpdated,
        [EnumMember] NodeGroupDeleted,
        [EnumMember] NodeStatusUpdated,
        [EnumMember] NodeMergedToDefaultGroup,
        [EnumMember] NodeSynchronizationStatusChanged,
        [EnumMember] MultipleNodesDeleted,
    }

    /// <summary>
    /// Each day is a separate bit, so a schedule can hold several days combined with OR; All is
    /// 1+2+4+8+16+32+64 = 127, every day set.
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        [Localization("L0114")] None = -1,
        [Localization("L0144")] Monday = 1,
        [Localization("L0145")] Tuesday = 2,
        [Localization("L0146")] Wednesday = 4,
        [Localization("L0147")] Thursday = 8,
        [Localization("L0148")] Friday = 16,
        [Localization("L0149")] Saturday = 32,
        [Localization("L0143")] Sunday = 64,
        [Localization("L0150")] All = 127,
    }

    /// <summary>
    /// Each month takes one bit from 1 to 2048; All is 4095, the sum of all twelve bits, and None
    /// is 0, no bit set.
    /// </summary>
    [Flags]
    public enum MonthsEnum
    {
        [Localization("L0114")] None = 0,
        [Localization("L0151")] January = 1,
        [Localization("L0152")] February = 2,
        [Localization("L0153")] March = 4,
        [Localization("L0154")] April = 8,
        [Localization("L0155")] May = 16,
        [Localization("L0156")] June = 32,
        [Localization("L0157")] July = 64,
        [Localization("L0158")] August = 128,
        [Localization("L0159")] September = 256,
        [Localization("L0160")] October = 512,
        [Localization("L0161")] November = 1024,
        [Localization("L0162")] December = 2048,
        [Localization("L0150")] All = 4095,
    }

    /// <summary>
    /// Values are explicit rather than positional; All is 7, the OR of Second (1), Third (2) and
    /// Fourth (4).
    /// </summary>
    [Flags]
    public enum OccurrenceOrder
    {
        [Localization("L0163")] First = 0,
        [Localization("L0164")] Second = 1,
        [Localization("L0165")] Third = 2,
        [Localization("L0166")] Fourth = 4,
        [Localization("L0167")] Last = 8,
        [Localization("L0168")] Odd = 2,
        [Localization("L0169")] Even = 5,
        [Localization("L0150")] All = 7,
    }

    /// <summary>
    /// Status of node
    /// </summary>
    public enum NodeStatusEnum
    {
        [Localization("L0134")] NodeGreen,
        [Localization("L0135")] NodeAmber,
        [Localization("L0136")] NodeRed,
        [Localization("L0133")] Unknown,
        /// <summary>
        /// Unlike the other statuses, Invisible carries no Localization attribute.
        /// </summary>
        Invisible,
    }

    public enum NodeSessionResult
    {
        [Localization("L0938")] Success,
        [Localization("L0939")] TimelimitExceeded,
        [Localization("L0940")] Unreachable,
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 of an unset field matches no named pattern.
    /// </summary>
    public enum ReoccurencePattern
    {
        [Localization("L0139")] Once = 1,
        [Localization("L0140")] Daily = 2,
        [Localization("L0141")] Weekly = 3,
        [Localization("L0142")] Monthly = 4,
        [Localization("L0427")] Immediatelly = 5
    }

    public enum PowerManagementAfter
    {
        None,
        Shutdown,
        Hibernate,
        StandBy,
        Reboot
    }

    /// <summary>
    /// The two wake-up methods are separate bits and can be set together as 3.
    /// </summary>
    [Flags]
    public enum PowerManagementBefore
    {
        WakeOnLan = 1,
        BiosWakeUp = 2
    }

    public enum TimePreference
    {
        System,
        Server
    }

    public enum ReportFormat
    {
        [Localization("L0654")] Pdf,
        [Localization("L0655")] Word,
        [Localization("L0656")] Excel,
        [Localization("L0657")] PowerPoint,
        [Localization("L0658")] Html,
        [Localization("L0659")] Rtf,
        /// <summary>
        /// These aliases share the underlying values of Word, Excel and PowerPoint, so a value
        /// parsed from either name compares equal.
        /// </summary>
        Docx = Word,
        Xlsx = Excel,
        Pptx = PowerPoint
    }

    public enum SubscriptionStatus
    {
        [Localization("L0678")] WaitingForTrial,
        [Localization("L0679")] Trial,
        [Localization("L0680")] TrialExpired,
        [Localization("L0681")] Active,
        [Localization("L0682")] ActiveLowLicenseCount,
        [Localization("L0683")] Expired,
        [Localization("L0684")] Blacklisted,
        /// <summary>
        /// From here on members have no Localization attribute, and numbering continues implicitly
        /// after Blacklisted (6), so Undefined is 7; inserting a member above shifts every later
        /// value.
        /// </summary>
        Undefined,
        InsufficientClients,
        InsufficientClientsWarning,
        Ok,
        ToBeExpired,
        RenewalPending,
        UpgradePending,
        Perpetual,
        Grace,
        Cancelled,
    }

    public enum SystemMessageLevel
    {
        [Localization("L1037")] SalesMessage = 0,
        [Localization("L1038")] SystemInformation = 1,
        [Localization("L1039")] Warning = 2,
        [Localization("L1040")] Error = 3,
    }

    public enum TaskStatus
    {
        [Localization("L0171")] Idle,
        [Localization("L0172")] Running,
        [Localization("L0850")] RunPending,
    }

    public enum TaskResultStatus
    {
        [Localization("L0856")] SUCCESS,
        [Localization("L0857")] SUCCESS_WARNING,
        [Localization("L0858")] TIMELIMIT_EXCEEDED,
        [Localization("L0859")] FAIL,
        [Localization("L1018")] STOPPED
    }

    /// <summary>
    /// Each state is its own bit starting at 1, so 0 means no state and a state is tested with
    /// bitwise AND.
    /// </summary>
    [Flags]
    public enum ObjectState
    {
        Unchanged = 1,
        Added = 2,
        Modified = 4,
        Deleted = 8,
    }

    public interface IObjectWithChangeTracker
    {
        ObjectChangeTracker ChangeTracker { get; }
    }

    public interface INotifyComplexPropertyChanging
    {
        event EventHandler ComplexPropertyChanging;
    }

    public static class RegexLibrary
    {
        /// <summary>
        /// Matches either a \\server\share root, where the share may contain space-separated
        /// tokens, or a drive letter with colon, followed by backslash-separated segments that
        /// exclude the listed reserved characters, with an optional trailing backslash.
        /// </summary>
        public const string LocalUncPath =
            @"^((\\\\[a-zA-Z0-9-]+\\[a-zA-Z0-9`~!@#$%^&(){}'._-]+([ ]+[a-zA-Z0-9`~!@#$%^&(){}'._-]+)*)|([a-zA-Z]:))(\\[^ \\/:*?""<>|]+([ ]+[^ \\/:*?""<>|]+)*)*\\?$";
    }

    public enum JobChangeType
    {
        Created,
        PropertiesUpdated,
        StatusUpdated,
        ResultStatusUpdated,
        Deleted,
    }

    /// <summary>
    /// Receives the affected job together with the kind of change from JobChangeType.
    /// </summary>
    public delegate void JobChangeDelegate(Job changedJob, JobChangeType changeType);

    public delegate void JobRequestDelegate(Job requestedJob);

    public enum ProviderStatusEnum
    {
        Inactive,
        StartWaiting,
        Paused,
        Started,
    }

    public interface IDatabaseEntity
    {
        /// <summary>
        /// Typed as object so one interface covers entities whatever their key type.
        /// </summary>
        object PrimaryKey { get; }
    }
}

namespace Velraren.Net.Console.Iface
{
    /// <summary>
    /// Declared in the console interface namespace, not the model namespace, although it shares
    /// this file.
    /// </summary>
    public enum FilterOption
    {
        Included,
        Excluded
    }
}
