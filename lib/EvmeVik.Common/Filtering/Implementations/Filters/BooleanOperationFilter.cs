using System.Collections.Generic;
using EvmeVik.Common.BooleanOperations;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.Filters
{
    /// <summary>
    /// Filters joined from left to right, each by its boolean operation with the result of the
    /// ones before it (the first one's operation is not used). Without filters every item
    /// belongs.
    /// </summary>
    public class BooleanOperationFilter<T> : IFilter<T>
    {
        private readonly List<KeyValuePair<IFilter<T>, BooleanOperation>> _filters = new List<KeyValuePair<IFilter<T>, BooleanOperation>>();

        public void Add(IFilter<T> filter, BooleanOperation booleanOperation)
        {
            _filters.Add(new KeyValuePair<IFilter<T>, BooleanOperation>(filter, booleanOperation));
        }

        public bool Belongs(T item)
        {
            if (_filters.Count == 0)
                return true;

            bool belongs = _filters[0].Key.Belongs(item);
            for (int i = 1; i < _filters.Count; i++)
            {
                if (_filters[i].Value == BooleanOperation.And)
                    belongs = belongs && _filters[i].Key.Belongs(item);
                else
                    belongs = belongs || _filters[i].Key.Belongs(item);
            }
            return belongs;
        }
    }
}
