namespace EvmeVik.Common.DataConvertion
{
    /// <summary>
    /// Converts a value between the form the Revit API stores (fromApi true: to the text shown
    /// to the user) and the text the user types (fromApi false: to the API value).
    /// </summary>
    public interface IDataConverter
    {
        object Convert(object value, bool fromApi);
    }
}
