/*
 * Base class for filter view models. It holds a display name and a dirty flag, each raising a
 * change notice for bindings, plus a Clear that resets the flag. Subclasses can override IsDirty
 * and Clear to derive dirtiness from their own state.
 */
using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Common
{
    public class FilterViewModel : ObservableObject
    {
        #region private fields
        private string _displayName; 
        #endregion

        #region constructor
        protected FilterViewModel(string displayName)
        {
            DisplayName = displayName;
        } 
        #endregion

        #region public properties

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        private bool _isDirty;
        public virtual bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                RaisePropertyChanged("IsDirty");
            }
        } 
        #endregion

        #region public methods
        /// <summary>
        /// Resets through the IsDirty setter, so bindings are notified.
        /// </summary>
        public virtual void Clear()
        {
            IsDirty = false;
        }
        #endregion
    }
}
