/*
 * Image-changing tab whose tag, caption, image folder and base name are all passed in by the
 * caller instead of being fixed in a subclass constructor.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Repository.UI.Images;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class GenericMouseMoveChangeImageTabProviderBase: MouseMoveChangeImageTabBase
    {
        public GenericMouseMoveChangeImageTabProviderBase(string tag, string displayName, string baseImagePath, string baseImageName)
        {
            TAG = tag;
            DisplayName = displayName;
            BaseImagePath = baseImagePath;
            BaseImageName = baseImageName;

            // Called only after all four values are stored, because it builds the default image
            // paths from them.
            SetDefaultImages();   
        }
    }
}
