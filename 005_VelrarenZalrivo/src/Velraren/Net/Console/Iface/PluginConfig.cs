/*
 * Abstract WPF UserControl base for job plugin configuration panels. AssignJob stores the job and
 * then runs the OnJobAssigned hook for subclasses. Validation is delegated to the DataContext when
 * it implements IValidatable; otherwise the panel reports itself valid with no results and no
 * errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Iface
{
    public abstract class PluginConfig : UserControl, IValidatable
    {
        protected Job Job { get; private set; }

        public void AssignJob(Job job)
        {
            this.Job = job;
            // Job is set before the hook runs, so overrides can already read it.
            OnJobAssigned();
        }

        public virtual void OnJobAssigned()
        {
        }

        public virtual string[] GetErrors()
        {
            return new string[0];
        }

        public virtual bool IsValid
        {
            // A DataContext that is null or does not implement IValidatable counts as valid.
            get { return !(this.DataContext is IValidatable) || (this.DataContext as IValidatable).IsValid; }
        }

        public ICollection<ValidationResult> Validate(bool validateAllProperties)
        {
            IValidatable validatable = this.DataContext as IValidatable;

            if (validatable != null)
            {
                return validatable.Validate(validateAllProperties);
            }

            // Without a validatable DataContext, a new empty list is returned rather than null.
            return new List<ValidationResult>();
        }
    }
}
