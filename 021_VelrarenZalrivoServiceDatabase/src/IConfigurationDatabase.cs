using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Storage for native properties, configuration classes, license data, statistics and component
    /// exclusions.
    /// </summary>
    public interface IConfigurationDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {
        /// <summary>
        /// Loads single property with given propertypath and returns the property with the largest resolve index (least important).
        /// If the property exists as configured property (has entry in ConfigurationNodeGroup db) directly on the given node, it always takes the precedence
        /// </summary>
        /// <param name="propertyPath">path to property</param>
        /// <param name="nodeGroupId">id of group</param>
        /// <param name="taskTypeId">optional task type id, if set point the task definition and only native properties will be returned.</param>
        /// <param name="jobId">jobId, used when retrieving properties for a specific instance of the job. If this parameter is set, the nodeGroupId parameter is ignored (doesn't make sense).</param>
        /// <param name="tx"></param>
        NativeProperty LoadProperty(string propertyPath, Guid? nodeGroupId, Guid? taskTypeId, Guid? jobId, IContextTransaction tx = null);

        /// <summary>
        /// Loads the properties of one computer whose paths match the wildcard.
        /// </summary>
        NativeProperty[] LoadProperties(Guid comptuerId, string wildcard);

        NativeProperty[] LoadProperties(string[] propertyPaths, IContextTransaction tx = null);

        NativeProperty[] LoadTaskDefinition(Guid taskGuid);

        /// <summary>
        /// The new() constraint lets the implementation create a default instance when nothing is
        /// stored.
        /// </summary>
        T LoadConfiguration<T>() where T : IConfigurationClass, new();

        object LoadConfiguration(Type type);

        void SaveConfiguration(IConfigurationClass zalrivoServerConfiguration);

        void DeleteConfiguration(IConfigurationClass configurationClass, IContextTransaction tx = null);

        ProductEdition LoadProductEdition();

        void SaveProductEdition(string productEdition);

        Guid LoadInstallationId();

        void SaveInstallationId(Guid installationId);

        void SaveProperties(NativeProperty[] properties, IContextTransaction tx = null);

        void SaveLastMirrorUpdate(DateTime utcLastUpdate, int status, int error);

        MirrorInfo LoadCurrentMirrorInfo();

        IEnumerable<NativeProperty> GetDeletedProperties(IContextTransaction tx = null);

        /// <summary>
        /// Save license file to database
        /// </summary>
        /// <param name="insertTime">time load license to db</param>
        /// <param name="licenceFile">bytes of file</param>
        /// <returns></returns>
        bool SaveUpdateLicenceInfo(DateTime insertTime, byte[] licenceFile);

        /// <summary>
        /// Get utc time of last license update
        /// </summary>
        DateTime GetLastLicenseUpdate();

        /// <summary>
        /// Tells if low license was been hit previously
        /// </summary>
        /// <returns></returns>
        bool LowLicensePreviouslyHit();

        /// <summary>
        /// Loads all needed statistics to one structure so there are at least less calls to server and njot that there is not so many calls to database with so many variables
        /// </summary>
        StatisticsSnapshot LoadStatistics(ILicenceProvider licenceProvider);

        /// <summary>
        /// Reset statistics:
        /// 1/ CurrentlyVisibleComputerCount = count(Nodes where LastUpdate is from newest update)
        /// 2/ CurrentlyVelrarenInstalledComputerCount = count(Nodes where LastUpdate is from newest update and IsVelrarenInstalled=true)
        /// 3/ LowLicenceHit = don't change
        /// </summary>
        void ResetStatistics();

        /// <summary>
        /// The meaning of the operation code is defined by the implementation.
        /// </summary>
        void AuditOperation(int operation);

        DateTime? GetFirstLicenseInsertionDate();

        IEnumerable<NativeProperty> GetNativePropertiesForNodeGroup(Guid nodeGroupId);

        IEnumerable<NativeProperty> GetProviderPropertiesForNode(Guid computerId, string providerName);

        Configuration GetConfigurationItem(string key, IContextTransaction tx);

        /// <summary>
        /// Call these after changing properties outside the save methods, so that readers do not
        /// keep getting cached values.
        /// </summary>
        void InvalidatePropertiesForNodeGroupCache(Guid nodeGroupId);
        void InvalidateGlobalPropertiesCache();

        /// <summary>
        /// Gets all the components excluded for deployment.
        /// </summary>
        /// <returns>IEnumerable with all the exluded <see cref="VelrarenComponent"/>.</returns>
        IEnumerable<VelrarenComponent> GetExcludedComponents();

        /// <summary>
        /// Saves the excluded components.
        /// </summary>
        /// <param name="choosenComponents">IEnumerable with the choosen <see cref="VelrarenComponent"/>.</param>
        void SaveExcludedComponents(IEnumerable<VelrarenComponent> choosenComponents);

        /// <summary>
        /// Deletes native properties of previous installations of tasks with same TaskType ID (which are identical in its implementation)
        /// </summary>
        /// <param name="taskType">Task Type Id</param>
        void DeleteObsoleteTaskTypeNativeProperties(Guid taskType);

        /// <summary>
        /// Returns ready-to use list of native properties containing property templates for default parameters
        /// </summary>
        /// <param name="path">path prefix for native properties</param>
        /// <returns></returns>
        IEnumerable<NativeProperty> GetNativeProperties(string path);

        /// <summary>
        /// Deletes native properties with key entered in propertiesToRemove param
        /// </summary>
        /// <param name="propertiesToRemove"></param>
        void DeleteNativeProperties(params string[] propertiesToRemove);

        /// <summary>
        /// Clears values of native propertes with keys filtered in propertyKeysToEmpty, so no longer it exists in DB
        /// </summary>
        /// <param name="propertyKeysToEmpty">string property keys</param>
        void EmptyNativeProperties(params string[] propertyKeysToEmpty);
    }
}
