/*
 * Extension methods that prepare a Job in place: they reset its basic fields, and they find or
 * create the schedule items and native properties it holds, looking them up by item id or by path.
 */
using System.Linq;
using Velraren.Zalrivo.Model;
using System;

namespace Velraren.Zalrivo.Service {
    internal static class JobInstallHelper {
        public static void Init(this Job job, string name, string notes, Guid ttId) {
            job.Name = name;
            job.Notes = notes;
            job.TaskTypeId = ttId;
            job.AfterJobInt = 0;
            job.BeforeJobInt = 0;
        }
        public static ScheduleItem DefaultScheduleItem(this Job job, Guid defaultItemId) {
            // SingleOrDefault throws if two schedule items share this id, so the job's list must
            // keep item ids unique.
            ScheduleItem res = job.ScheduleItems.Where(rsi => (rsi.ItemId == defaultItemId)).SingleOrDefault();
            if (res == null) {
                res = new ScheduleItem() {
                    ItemId = defaultItemId,
                };
                job.ScheduleItems.Add(res);
            }
            return res;
        }
        public static void UpdateProperty(this Job job, string path, string property) {
            // Only properties with no task type match, so a task-type property on the same path is
            // left untouched.
            var nativeProp = (from np in job.NativeProperties
                              where ((np.PropertyPath == path) && (np.TaskType == null))
                              select np).SingleOrDefault() ;
            if (nativeProp == null) {
                nativeProp = new NativeProperty() {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = path,
                    Job = job,
                    TaskType = null,
                };
            }
            // The value is set whether the property was found or just built.
            nativeProp.PropertyValue = property;            
        }
    }
}
