using System;

namespace EvmeVik.CollectionExtensions
{
    /// <summary>
    /// A value that may be missing. Value gives default when it is; Do runs only on a value.
    /// </summary>
    public class Maybe<T>
    {
        private readonly bool _hasValue;

        private Maybe(bool hasValue, T value)
        {
            _hasValue = hasValue;
            Value = value;
        }

        public T Value { get; }

        public bool HasValue
        {
            get { return _hasValue && Value != null; }
        }

        public static Maybe<T> Some(T value)
        {
            return new Maybe<T>(true, value);
        }

        public static Maybe<T> None()
        {
            return new Maybe<T>(false, default(T));
        }

        /// <summary>
        /// Runs the action on the value, if there is one (a Some of null counts as none).
        /// </summary>
        public void Do(Action<T> action)
        {
            if (HasValue)
            {
                action(Value);
            }
        }
    }
}
