/*
 * Adds Framing and Framing Layer values to the mark parameters and writes them to a Revit element
 * together with the base parameters.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;

public class MarkParametersWithFramingLayer : MarkParameters
{
	public string Framing { get; set; }
	public string FramingLayer { get; set; } = "";

	public MarkParametersWithFramingLayer() { }

	/// <summary>
	/// Writes its own two parameters first, then the base ones; FramingLayer defaults to "" while
	/// Framing stays null until set.
	/// </summary>
	public void Apply(Element element, bool applyFmWoodGrade = false)
	{
		FramingParameterUtils.SetParameterValue(element, "Framing", Framing);
		FramingParameterUtils.SetParameterValue(element, "Framing Layer", FramingLayer);

		base.Apply(element, applyFmWoodGrade);
	}
}
