namespace Ac.Products
{
    /// <summary>
    /// A named value attached to a component in the package file.
    /// </summary>
    public class Parameter
    {
        public Parameter(string key, string value)
        {
            Key = key ?? "";
            Value = value ?? "";
        }

        public string Key { get; private set; }

        public string Value { get; private set; }
    }
}
