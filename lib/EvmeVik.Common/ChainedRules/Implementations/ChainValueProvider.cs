using System;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.Common.ChainedRules.Implementations
{
    /// <summary>
    /// One link of a chain of rules: when Predicate holds for the item, ValueProvider gives the
    /// value; otherwise the item is handed to NextValueProvider. An item no link takes gives
    /// default.
    /// </summary>
    public class ChainValueProvider<TIn, TOut> : IValueProvider<TIn, TOut>
    {
        public Func<TIn, bool> Predicate { get; set; }
        public IValueProvider<TIn, TOut> ValueProvider { get; set; }
        public IValueProvider<TIn, TOut> NextValueProvider { get; set; }

        public TOut Provide(TIn item)
        {
            if (Predicate != null && Predicate(item))
            {
                return ValueProvider.Provide(item);
            }
            if (NextValueProvider != null)
            {
                return NextValueProvider.Provide(item);
            }
            return default(TOut);
        }
    }
}
