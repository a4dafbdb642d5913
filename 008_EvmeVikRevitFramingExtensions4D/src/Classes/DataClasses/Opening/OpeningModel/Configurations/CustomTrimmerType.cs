using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations
{
    /// <summary>
    /// The custom joins the trimmer studs on the left and on the right of an opening are framed
    /// with.
    /// </summary>
    public class CustomTrimmerType
    {
        public CustomConnectionBase CustomTypeLeft { get; set; } = new CustomConnectionBase();

        public CustomConnectionBase CustomTypeRight { get; set; } = new CustomConnectionBase();
    }
}
