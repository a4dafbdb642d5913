using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Resources
{
    /// <summary>
    /// The smart details texts, looked up by key in the product's localized texts.
    /// </summary>
    public class ResourceSmartDetails
    {
        public static ResourceSmartDetails ResourceManager { get; } = new ResourceSmartDetails();

        public string GetString(string name)
        {
            return Localization.GetString(name);
        }
    }
}
