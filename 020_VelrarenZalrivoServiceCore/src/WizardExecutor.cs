/*
 * Turns a completed setup wizard into catalog and scheduler changes. Execute first puts the
 * computers the wizard marks as managed into the root node group and every other catalog computer
 * into the unmanaged group, then merges both sets into the catalog. It then picks a task type from
 * the deployment choice. When there is one, it builds a job repeating every four hours, which
 * either targets the root group for unattended deployment or carries email settings, and passes it
 * to the scheduler's UpdateJob. The WizardContext property is read at each step, so setting it
 * before Execute changes the outcome.
 */
using System;
using System.Linq;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Service.Core
{
    public class WizardExecutor
    {
        private readonly IComputerCatalog _computerCatalog;
        private readonly IScheduler _scheduler;

        /// <summary>
        /// Every argument is required; any null throws ArgumentNullException before anything is
        /// stored.
        /// </summary>
        public WizardExecutor(WizardContext wizardContext, IComputerCatalog computerCatalog, IScheduler scheduler)
        {
            if (wizardContext == null)
            {
                throw new ArgumentNullException("wizardContext");
            }

            if (computerCatalog == null)
            {
                throw new ArgumentNullException("computerCatalog");
            }

            if (scheduler == null)
            {
                throw new ArgumentNullException("scheduler");
            }

            WizardContext = wizardContext;
            _computerCatalog = computerCatalog;
            _scheduler = scheduler;
        }

        public WizardContext WizardContext
        {
            get;
            set;
        }

        public void Execute()
        {
            // Order matters here. Moving computers throws InvalidOperationException when no
            // managed computers are given, so no job is created then, and the unattended job
            // relies on the managed computers already being in the root group.
            MoveComputersToProperGroups();
            CreateProperJob();
        }

        private void MoveComputersToProperGroups()
        {
            if (WizardContext.ManagedComputers == null || WizardContext.ManagedComputers.Count < 1)
            {
                throw new InvalidOperationException("No managed computers specified.");
            }

            var computers = _computerCatalog.GetNodes(false).ToList();
            var managedComputers = WizardContext.ManagedComputers.ToList();
            // Except uses Node's default equality and also drops duplicates. For example, catalog
            // nodes A, B and C with managed A leave B and C as unmanaged.
            var unmanagedComputers = computers.Except(managedComputers).ToList();

            foreach (var managedComputer in managedComputers)
            {
                managedComputer.OwnerGroupId = NodeGroup.RootNodeGroupId;
            }

            foreach (var unmanagedComputer in unmanagedComputers)
            {
                // Only unmanaged computers get StartTracking, and it is called before their group
                // id changes.
                unmanagedComputer.StartTracking();
                unmanagedComputer.OwnerGroupId = NodeGroup.UnmanagedNodeGroupId;
            }

            _computerCatalog.MergeNodes(managedComputers.Concat(unmanagedComputers), true);
        }

        private void CreateProperJob()
        {
            Guid taskTypeId = GetTaskTypeId();
            // Guid.Empty means the wizard choice needs no job, so the scheduler is left untouched.
            if (taskTypeId == Guid.Empty)
            {
                return;
            }

            // Single throws unless exactly one native-property task type has this id.
            var taskType =
                _scheduler.TasksTypesWithNativeProperties.Single(x => x.Id == taskTypeId);
            var job = new Job
                      {
                          TaskTypeId = taskType.Id,
                      };
            // The job repeats on a four-hour interval: one daily item per four hours of the day,
            // the first starting now, each window closing as the next one opens.
            var interval = TimeSpan.FromHours(4);
            var firstStart = DateTime.UtcNow;
            // The offsets are 0, 4, 8, 12, 16 and 20 hours, giving six items, because 24 is not
            // below one day. For example, a start at 09:00 UTC gives 09:00, 13:00, 17:00, 21:00,
            // 01:00 and 05:00.
            for (var offset = TimeSpan.Zero; offset < TimeSpan.FromDays(1); offset += interval)
            {
                job.ScheduleItems.Add(new ScheduleItem
                                      {
                                          Reoccurence = ReoccurencePattern.Daily,
                                          Days = DaysOfWeek.All,
                                          StartTime = firstStart + offset,
                                          Span = interval
                                      });
            }
            job.TransformIntoTaskType(taskType);
            // Of the ids GetTaskTypeId returns, UnattendedDeployment takes this branch and
            // EmailDeployment takes the else branch.
            if (job.TaskTypeId == VelrarenTaskTypes.UnattendedDeployment)
            {
                ProductEdition.FromProductCode(WizardContext.ProductCode);
                job.Name = "@L0851";
                job.Notes = "@L0852";
                // The adapter works over job.NativeProperties; a null wizard password becomes an
                // empty string.
                var unattendedDeploymentDataAdapter =
                    new UnattendedDeploymentDataAdapter(job.NativeProperties)
                          {
                              ForceInstallOnExisting = true,
                              Domain = WizardContext.Domain,
                              Username = WizardContext.Username,
                              Password = WizardContext.Password ?? string.Empty
                          };
                // The deployment plugin reboots after install only when the job's after-job
                // action is a reboot; otherwise the installer prompts as it decides.
                job.AfterJob = WizardContext.RebootAfterInstall == true
                                   ? PowerManagementAfter.Reboot
                                   : PowerManagementAfter.None;

                // Targeting is narrowed from all nodes to the root group, where
                // MoveComputersToProperGroups put the managed computers. Single throws if the
                // catalog has no root group or more than one.
                job.TargetAllNodes = false;
                NodeGroup rootGroup =
                    _computerCatalog.Groups.Where(
                        x => x.NodeGroupId == NodeGroup.RootNodeGroupId).Single();
                job.TargetNodeGroups.Add(rootGroup);
            }
            else
            {
                job.Name = "@L0751";
                job.Notes = "@L0752";
                // A null Language becomes an empty string, while a null EmailRecipients makes
                // ToArray throw.
                var emailBasedDeploymentDataAdapter =
                    new EmailBasedDeploymentDataAdapter(job.NativeProperties)
                    {
                        Language = WizardContext.Language ?? string.Empty,
                        Recipients = WizardContext.EmailRecipients.ToArray()
                    };
            }

            _scheduler.UpdateJob(job);
        }

        private Guid GetTaskTypeId()
        {
            var taskTypeId = Guid.Empty;
            // Unattended maps to UnattendedDeployment. Interactive maps to EmailDeployment only
            // for the long-term licensing email reminder and to Guid.Empty otherwise. Any other
            // value throws ArgumentOutOfRangeException.
            switch (WizardContext.DeploymentType)
            {
                case DeploymentType.Unattended:
                    taskTypeId = VelrarenTaskTypes.UnattendedDeployment;
                    break;
                case DeploymentType.Interactive:
                    if (WizardContext.InteractiveDeploymentType ==
                        InteractiveDeploymentType.LongTermLicensingEmailReminder)
                    {
                        taskTypeId = VelrarenTaskTypes.EmailDeployment;
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException("Unknown deployment type: " + WizardContext.DeploymentType);
            }

            return taskTypeId;
        }
    }
}
