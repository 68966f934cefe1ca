using System.Text.RegularExpressions;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Reads the progress that SQL Server reports in the informational messages of a backup or a
    /// restore ("10 percent processed.").
    /// </summary>
    public class InfoMessageParser
    {
        private static readonly Regex ProgressPattern = new Regex(@"^\s*(\d{1,3}) percent processed", RegexOptions.IgnoreCase);

        /// <summary>
        /// The percentage, or null for any other message.
        /// </summary>
        public int? ParseProgress(string message)
        {
            var match = ProgressPattern.Match(message ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }
            return int.Parse(match.Groups[1].Value);
        }
    }
}
