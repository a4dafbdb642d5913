namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.Rotate
{
    public static class ViewSectionRotationExtensions
    {
        /// <summary>
        /// The old "-Rotate180" is the same half turn as Rotate180; every other value stays.
        /// </summary>
        public static ViewSectionRotation MigrateMinusRotate180IfNeeded(this ViewSectionRotation rotation)
        {
            return rotation == ViewSectionRotation.MinusRotate180 ? ViewSectionRotation.Rotate180 : rotation;
        }
    }
}
