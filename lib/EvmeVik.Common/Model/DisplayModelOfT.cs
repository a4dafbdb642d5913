namespace EvmeVik.Common.Model
{
    /// <summary>
    /// A display model that carries the value it stands for.
    /// </summary>
    public class DisplayModel<T> : DisplayModel
    {
        public T Value { get; set; }

        public DisplayModel()
        {
        }

        public DisplayModel(string id, string name, T value)
            : base(id, name)
        {
            Value = value;
        }
    }
}
