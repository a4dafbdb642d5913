using EvmeVik.Common.DataConvertion;

namespace EvmeVik.Common.Filtering.Implementations.StringValueConverters
{
    /// <summary>
    /// Text values: the API value and the typed text are the same.
    /// </summary>
    public class TextValueConverter : IDataConverter
    {
        public object Convert(object value, bool fromApi)
        {
            return value?.ToString();
        }
    }
}
