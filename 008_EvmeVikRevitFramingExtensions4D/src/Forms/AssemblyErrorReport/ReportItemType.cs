namespace EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    /// <summary>
    /// What an entry of the assembly report says: an assembly was created, or what went wrong.
    /// </summary>
    public enum ReportItemType
    {
        AssemblyCreated,
        NoAssemblyRotationTransformSet,
        AssemblyViewCreationNotAllowed,
        CalculateAssemblyWeightFailed,
        MainElementHasNoMaterial,
        MainElementMaterialDoesNotMatchAnyFaceMaterial,
        SettingAssemblyViewNameFailed,
        TitleBlockNotFoundInCurentProject
    }
}
