/*
 * Fixed Guid identifiers for named jobs, held in static fields that are parsed when the class is
 * first used. They are separate from the task type ids in VelrarenTaskTypes. MirrorDownload and
 * NetworkDiscovery appear in both classes with different values, so a comparison must use the
 * class that matches the kind of id being checked.
 */
using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
	public class VelrarenJobGuids
	{
        public static Guid MirrorDownload = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC02");
        public static Guid NetworkDiscovery = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC00");
        public static Guid QuickScan = Guid.Parse("EC4ECEDA-3E3B-4027-ABFE-29A5122D64D6");
        public static Guid SelectFolderScan = Guid.Parse("C6156735-F7A2-4387-94A7-0479004A7310");
        public static Guid RemovableMediaScan = Guid.Parse("A9682249-08E7-4BBF-B870-EFBC63AA2888");
        public static Guid FullScan = Guid.Parse("7C4966F0-D502-412D-A636-ACCC39A24BB2");
        public static Guid LicenceCheck = Guid.Parse("67C12AD9-AC73-4025-B4C2-F9833BCB6966");
        public static Guid RemoveUnusedLogs = Guid.Parse("49B531D7-ACCB-4790-BEDA-2E3226206B3B");
        public static Guid SystemVpsCheck = Guid.Parse("A2ACD817-0678-430A-874B-69C05E04CE85");
        public static Guid NodeLoginsCheck = Guid.Parse("29BC29C4-67DE-403D-A4A1-771D63581AF8");
        public static Guid UnattendedInstallAll = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC01");
        public static Guid UnattendedInstallSelected = Guid.Parse("0EFF7377-8A6A-4FC1-9A1F-502153EDE74E");
		public static Guid CleanUnusedDatabaseEntries = Guid.Parse("5EA8E9C4-542F-49CD-BB27-0D0552D00D02");
    }
}
