namespace EvmeVik.Revit.CutOpeningPro.Models.Borders
{
	/// <summary>
	/// The spline a flexible cutting element runs along; stored with the cutting element.
	/// </summary>
	public class HermiteSplineLine
	{
	}
}
