using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// A workshop view configuration as the view placement code needs it (assembly views and
    /// smart views alike).
    /// </summary>
    public interface IViewConfig
    {
        /// <summary>
        /// True when the front and back views of the host are swapped.
        /// </summary>
        bool GetReverseFrontBackViews(FramingHost frameHost);
    }
}
