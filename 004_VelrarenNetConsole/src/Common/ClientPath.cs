using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Provides path to the application for the client.
    /// </summary>
    public class ClientPath : ObservableObject
    {
        #region private fields
        private string _path;

        private bool _isCustom;
        #endregion

        #region public properties
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                RaisePropertyChanged("Path");
                // IsEmpty depends on Path, so both notifications are raised together.
                RaisePropertyChanged("IsEmpty");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ClientPath"/> is empty.
        /// </summary>
        /// <value><c>true</c> if empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            // Null and an empty string both count as empty.
            get { return string.IsNullOrEmpty(Path); }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ClientPath"/> is custom.
        /// </summary>
        /// <value><c>true</c> if custom; otherwise, <c>false</c>.</value>
        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                _isCustom = value;
                RaisePropertyChanged("IsCustom");
            }
        } 
        #endregion

        /// <summary>
        /// The field is set directly, so no change notification fires during construction.
        /// </summary>
        public ClientPath(string path)
        {
            _path = path;
        }

        public ClientPath()
        {
            // Starts as an empty string, so IsEmpty is true and Path is never null for this
            // constructor.
            _path = string.Empty;
        } 
    }
}
