/*
 * Hands out successive batches from a collection and wraps to its start at the end. _currentIndex
 * carries the position from one Next call to the next. Each call returns up to batchSize items. It
 * stops early once it is back where the call began, so no item appears twice in one batch. An
 * empty collection or a batch size of zero or less gives an empty batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.Util
{
    public class CircularBatchingTokenizer<T>
    {
        private readonly IEnumerable<T> _internalCollection;
        private readonly int _batchSize;

        private int _currentIndex;

        public CircularBatchingTokenizer(IEnumerable<T> internalCollection, int batchSize)
        {
            _internalCollection = internalCollection;
            _batchSize = batchSize;
            _currentIndex = 0;
        }

        public IEnumerable<T> Next()
        {
            IList<T> buffer = new List<T>();
            int oldIndex = _currentIndex;

            if (_internalCollection.Count() > 0)
            {
                for (int i = 0; i < _batchSize; i++)
                {
                    // The index may equal Count when the previous call ended, so it wraps before
                    // the read, not after.
                    if (_currentIndex > _internalCollection.Count() - 1)
                    {
                        _currentIndex = 0;
                    }
                    buffer.Add(_internalCollection.ElementAt(_currentIndex));
                    _currentIndex++;

                    // With 3 items and batch 2, calls return [0,1], [2,0], [1,2]; with batch 5
                    // from index 0 the loop adds 0,1,2, then 0%3 equals 3%3 and it stops at 3
                    // items.
                    if (oldIndex % _internalCollection.Count() == _currentIndex % _internalCollection.Count())
                    {
                        break;
                    }
                }
            }

            return buffer;
        }

    }
}
