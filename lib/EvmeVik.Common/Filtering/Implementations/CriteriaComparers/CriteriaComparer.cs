using System;
using EvmeVik.Common.Filtering.Interfaces;

namespace EvmeVik.Common.Filtering.Implementations.CriteriaComparers
{
    /// <summary>
    /// A criteria given by its name, its persisted Guid and the comparison it makes.
    /// </summary>
    public class CriteriaComparer<TValue> : ICriteriaComparer<TValue>
    {
        private readonly Func<TValue, TValue, bool> _matches;

        public CriteriaComparer(string name, string guid, Func<TValue, TValue, bool> matches)
        {
            Name = name;
            Guid = guid;
            _matches = matches;
        }

        public string Name { get; }
        public string Guid { get; }

        public bool Matches(TValue value, TValue criteria)
        {
            return _matches(value, criteria);
        }
    }
}
