using System;
using System.Collections.Generic;
using System.Globalization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// One record of a provider status history batch.
    /// </summary>
    public class ProviderStatusBatchData
    {
        public DateTime Date { get; set; }

        public long Scanned { get; set; }

        public long Infected { get; set; }
    }

    /// <summary>
    /// Reads a provider status history batch: records end with "@" (as ProviderStatusHistoryAdapter
    /// splits them), and each record is "date;scanned;infected" with the date in invariant
    /// round-trip form, for example "2024-01-31T14:05:00.0000000Z;120;2@".
    /// </summary>
    public class ProviderStatusBatchParser
    {
        public IList<ProviderStatusBatchData> Parse(string rawData)
        {
            var result = new List<ProviderStatusBatchData>();
            foreach (var record in rawData.Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var fields = record.Split(';');
                if (fields.Length != 3)
                {
                    throw new FormatException(string.Format("Invalid provider status record '{0}'.", record));
                }
                result.Add(new ProviderStatusBatchData
                {
                    Date = DateTime.Parse(fields[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    Scanned = long.Parse(fields[1], CultureInfo.InvariantCulture),
                    Infected = long.Parse(fields[2], CultureInfo.InvariantCulture)
                });
            }
            return result;
        }
    }
}
