/*
 * Fixed Guid identifiers for task types, held in static fields that are parsed when the class is
 * first used. They are kept apart from the job ids in VelrarenJobGuids, whose MirrorDownload and
 * NetworkDiscovery values differ from the ones here. Guid.Parse ignores letter case, so the
 * lower-case strings below parse the same way as the upper-case ones.
 */
using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
	public class VelrarenTaskTypes
	{
        public static Guid MirrorDownload = Guid.Parse("30C47881-3170-4286-A3C3-25FE256EC2F3");
        public static Guid ScanJob = Guid.Parse("BF4E3B1A-4CA1-4123-8AE8-ADCB09021A86");
        public static Guid UninstallJob = Guid.Parse("A833B307-7683-48BA-8352-19E61636FFE7");
        public static Guid UpdateVps = Guid.Parse("CE5E4E6A-E49C-4F8F-8A66-C493E52F06FF");
        public static Guid UpdateProgramVersion = Guid.Parse("0E2ABA6F-08B0-46AC-807F-2E65F39E3343");
        public static Guid MirrorCheck = Guid.Parse("3540399F-1536-4876-B103-29219A2774EF");
        public static Guid LogCleanup = Guid.Parse("d5554d59-4cbd-4e7a-90ed-a4db6710d75b");
        public static Guid LoginCheck = Guid.Parse("F04D06F0-B5AF-4556-A06C-49C558741162");
        public static Guid NetworkDiscovery = Guid.Parse("D4241E66-97C4-4556-A399-D5C856F5A2AA");
        public static Guid UnattendedDeployment = Guid.Parse("D5554D59-4CBD-4E7A-90ED-A4DB6710D75C");
        public static Guid SecurityLicenceCheck = Guid.Parse("8104E0F2-3026-44E9-B677-6923DBC0E19E");
        public static Guid DatabaseCleanup = Guid.Parse("2d4f83c3-1618-4288-9daa-a2525d8a4982");
        public static Guid EmailDeployment = Guid.Parse("9B11A57F-AA53-4fc1-9EA9-6A0E19B8DB2D");
	}
}
