/*
 * Names each source of a system message as a string constant. GetSystemMessageSources returns all
 * ten constants in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Zalrivo.Model
{
    // constants
    public static class SystemMessageSource
    {
        public const String Installer = "@L0903";
        public const String Scheduler = "@L0904";
        public const String LicenseManager = "@L0905";
        public const String Mirror = "@L0906";
        public const String Scan = "@L0907";
        public const String Security = "@L0908";
        public const String Discovery = "@L0943";
        public const String Deployment = "@L0980";
        public const String DatabaseCleanup = "@L0741";
        public const String Troubleshooter = "@L1013";

        public static IEnumerable<String> GetSystemMessageSources()
        {
            // Builds a new list on each call, so changes to one result do not affect later calls.
            return new List<String>{Installer, Scheduler, LicenseManager, Mirror, Scan, Security, Discovery, Deployment, DatabaseCleanup, Troubleshooter};
        }
    }
}
