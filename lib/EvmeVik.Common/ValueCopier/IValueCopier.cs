namespace EvmeVik.Common.ValueCopier
{
    /// <summary>
    /// Copies values from a source onto a target; returns whether it succeeded.
    /// </summary>
    public interface IValueCopier<TFrom, TTo>
    {
        bool Copy(TFrom from, TTo to);
    }
}
