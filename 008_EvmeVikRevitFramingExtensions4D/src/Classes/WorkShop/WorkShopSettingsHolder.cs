namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// Workshop settings shared by the workshop tools. The makeshift views controller imports it statically and uses none of its members.
    /// </summary>
    public static class WorkShopSettingsHolder
    {
    }
}
