using System.Globalization;
using EvmeVik.Common.DataConvertion;

namespace EvmeVik.Common.Filtering.Implementations.StringValueConverters
{
    /// <summary>
    /// Numbers (in the API's internal units): typed text, with a point or a comma as decimal
    /// separator, becomes a double (an int when isInteger), or null when it is not a number.
    /// </summary>
    public class NumberValueConverter : IDataConverter
    {
        private readonly bool _isInteger;

        public NumberValueConverter(bool isInteger)
        {
            _isInteger = isInteger;
        }

        public object Convert(object value, bool fromApi)
        {
            if (fromApi)
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);

            if (!double.TryParse(value?.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return null;
            if (_isInteger)
                return (int)System.Math.Round(number);
            return number;
        }
    }
}
