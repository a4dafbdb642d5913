namespace EvmeVik.Common.Model
{
    /// <summary>
    /// An item shown by name and identified by Id (for example a Revit type by its UniqueId).
    /// Two models are equal when their Ids are.
    /// </summary>
    public class DisplayModel
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public DisplayModel()
        {
        }

        public DisplayModel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// The "none" choice, with Id -1.
        /// </summary>
        public static DisplayModel GetNone()
        {
            return new DisplayModel("-1", "<None>");
        }

        public override bool Equals(object obj)
        {
            return obj is DisplayModel other && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }
    }
}
