using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.TabsSettings
{
    /// <summary>
    /// One kind of sheathing settings held twice, for the inner and the outer sheathing of a wall.
    /// </summary>
    public class InnerOuterSheathingSettings<T> where T : new()
    {
        public T InnerSheathing { get; set; } = new T();

        public T OuterSheathing { get; set; } = new T();

        public void InitDisplayAttributes()
        {
            if (InnerSheathing is UiGroupCaption inner)
                inner.DisplayName = Localization.GetString("globalCaptionInnerSheating");
            if (OuterSheathing is UiGroupCaption outer)
                outer.DisplayName = Localization.GetString("globalCaptionOuterSheating");
        }
    }
}
