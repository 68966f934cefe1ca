using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core.EngineAdapters
{
    /// <summary>
    /// Turns stored native properties into the property bags sent to engines. Stored paths keep
    /// placeholders where the engine has a name of its own: ***TaskGUID*** for the task section,
    /// which the engine names by the task GUID in braces, and ***ProviderINI*** for settings
    /// shared by all providers, which each provider keeps in its own INI.
    /// </summary>
    public static class EngineAdapter
    {
        private const string TaskGuidPlaceholder = "***TaskGUID***";

        /// <summary>
        /// The task definition of a job: its stored properties, with the schedule taken from the
        /// job's schedule items instead of from stored schedule properties, all in the job's own
        /// task section.
        /// </summary>
        public static VelrarenProperties CreateVelrarenJobNativePropertiesForTransport(Job job, IEnumerable<NativeProperty> nativeProperties)
        {
            if (job == null)
                throw new ArgumentNullException("job");

            string taskSection = job.JobId.ToString("B");
            var stored = (nativeProperties ?? Enumerable.Empty<NativeProperty>())
                .Where(p => p.Deleted != true && !JobSchedulePropertyAdapter.SplitProperties.Contains(p.PropertyPath));

            var result = new VelrarenProperties();
            foreach (var property in stored.Concat(job.CreateScheduleNativeProperties()))
            {
                AddFirst(result, property.PropertyPath.Replace(TaskGuidPlaceholder, taskSection), property.PropertyValue);
            }
            return result;
        }

        /// <summary>
        /// Global properties for an engine: each setting shared by all providers is sent once for
        /// every given shield the console manages, under that shield's INI. Where a path occurs
        /// twice, the first occurrence is sent, so node group properties, which come first, win
        /// over global ones, and a provider's own setting wins over the shared one.
        /// </summary>
        public static VelrarenProperties CreateVelrarenNativePropertiesForTransport(IEnumerable<NativeProperty> nativeProperties, IEnumerable<Shield> shields)
        {
            var providerNames = (shields ?? Enumerable.Empty<Shield>())
                .Where(s => !s.Internal && !s.IsObsolete() && !String.IsNullOrEmpty(s.VelrarenName))
                .Select(s => s.VelrarenName)
                .Distinct()
                .ToList();

            var properties = (nativeProperties ?? Enumerable.Empty<NativeProperty>()).Where(p => p.Deleted != true).ToList();
            var result = new VelrarenProperties();
            foreach (var property in properties.Where(p => !IsSharedProviderSetting(p)))
            {
                AddFirst(result, property.PropertyPath, property.PropertyValue);
            }
            foreach (var property in properties.Where(IsSharedProviderSetting))
            {
                foreach (var providerName in providerNames)
                {
                    AddFirst(result, ForProvider(property.PropertyPath, providerName), property.PropertyValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Properties of one provider: its own settings and the settings shared by all providers,
        /// placed under its INI. A provider's own setting wins over the shared one of the same
        /// path.
        /// </summary>
        public static VelrarenProperties CreateVelrarenNativePropertiesForTransport(IEnumerable<NativeProperty> providerProperties, string providerName)
        {
            if (String.IsNullOrEmpty(providerName))
                throw new ArgumentException("Provider name is required.", "providerName");

            var properties = (providerProperties ?? Enumerable.Empty<NativeProperty>()).Where(p => p.Deleted != true).ToList();
            var result = new VelrarenProperties();
            foreach (var property in properties.Where(p => !IsSharedProviderSetting(p)).Concat(properties.Where(IsSharedProviderSetting)))
            {
                AddFirst(result, ForProvider(property.PropertyPath, providerName), property.PropertyValue);
            }
            return result;
        }

        private static bool IsSharedProviderSetting(NativeProperty property)
        {
            return property.PropertyPath.Contains(PropertyAdapterBase.CommonProviderSettingIdentifier);
        }

        private static string ForProvider(string propertyPath, string providerName)
        {
            return propertyPath.Replace(PropertyAdapterBase.CommonProviderSettingIdentifier, providerName);
        }

        /// <summary>
        /// Adds the value unless the bag already holds the path.
        /// </summary>
        private static void AddFirst(VelrarenProperties properties, string propertyPath, string propertyValue)
        {
            if (!properties.Strings.ContainsKey(propertyPath))
            {
                properties.Strings.Add(propertyPath, propertyValue);
            }
        }
    }
}
