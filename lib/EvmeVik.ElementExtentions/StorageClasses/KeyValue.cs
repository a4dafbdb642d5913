namespace EvmeVik.ElementExtentions.StorageClasses
{
    /// <summary>
    /// A key with the text shown for it, and a tag for what goes with it.
    /// </summary>
    public class KeyValue
    {
        public KeyValue()
        {
        }

        public KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
