using EvmeVik.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace EvmeVik.Revit.CutOpeningPro.Enums;

/// <summary>
/// Change found for an opening when it is revised against the model. INVALID at zero marks a value
/// that was never set.
/// </summary>
public enum ElementChangeType
{
    INVALID = 0,
    None,          //No change on opening
    Delete,        //Delete opening
    Add,           //Open needs to be added
    Reinserted,    //Opening restored into a model
    /// <summary>
    /// Members have implicit sequential values, so new ones should go at the end to keep stored
    /// values stable.
    /// </summary>
    TemporaryUnjoined,
    ChangePosition, //The position of the opening is changed
    ChangeDimension, //The size of the opening is changes
    ChangeDepth, //The depth of the opening is changed
    NotFound, // The opening is not founded, try add it
    ChangeForm, //The form o the openig is changed
    ChangeHost, //The host of the opening is changed
    ChangeCutOffset, //The cutting element offset is changed
    ChangeInsulationThickness, //The insulation thickness is changed
    Unjoin,    //Unjoin the elements
    ChangedType,
    ChangePositionType,
    ChangePositionSize,
    Deleted,   //Deleted opening, recreate it
    NotConnected,
    InvalidChangeType,
    NotFoundStructuralHost,
    NotFoundInReadFile, //Cut element is not found in read file
    DeletedLinkedWindow,
    DeletedLinkedFileInstance,
    ChangedConnectedElements,
    CuttingElementChangedPosition,
    CuttingElementChangedDimensions,
    ChangedOpeningType,
    ChangedSystemType,
    ChangedServiceType,
    ChangedSystemName,
    ChangedSystemClassification,
    ChangeElevation,
    CuttingElementNotFound, //Not found in the read model cutting element
    IdentityDataParameterValue, //Is the Identity data parameter value changed
}
