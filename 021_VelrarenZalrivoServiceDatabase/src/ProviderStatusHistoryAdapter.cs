/*
 * Cuts a string of "@"-delimited records into chunks no longer than the configured maximum,
 * cutting only right after a delimiter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Database
{
    public class ProviderStatusHistoryAdapter
    {
        private const string Delim = "@";

        private readonly int _maxBatchSize;

        public ProviderStatusHistoryAdapter(int maxBatchSize)
        {
            _maxBatchSize = maxBatchSize;
        }

        /// <summary>
        /// Each pass searches backward from the chunk's last allowed index for the nearest "@",
        /// emits the text up to and including it, and starts the next chunk after it. Once the rest
        /// fits, it is emitted whole. With a maximum of 5, "ab@cd@efgh" gives "ab@", "cd@" and
        /// "efgh". If a window holds no "@", the loop ends and returns only the chunks found so
        /// far.
        /// </summary>
        public string[] Parse(string batchData)
        {
            List<string> res = new List<string>();
            
            int start = 0;
            int end = _maxBatchSize - 1;
            while (true)
            {
                if (_maxBatchSize >= batchData.Length - start)
                {
                    res.Add(batchData.Substring(start));
                    break;
                }
                
                end = batchData.LastIndexOf(Delim, start + end, end);
                if (end == -1)
                {
                    break;
                }

                res.Add(batchData.Substring(start, end - start + 1));
                start = end + 1;

                end = _maxBatchSize - 1;
            }

            return res.ToArray();
        }
    }
}
