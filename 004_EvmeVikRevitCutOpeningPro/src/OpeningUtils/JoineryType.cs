/*
 * Three joinery choices: None at 0, the default, then Auto and AutoStruct.
 */
namespace EvmeVik.Revit.CutOpeningPro.OpeningUtils;

public enum JoineryType
{
	None = 0,
	Auto,
	AutoStruct
}
