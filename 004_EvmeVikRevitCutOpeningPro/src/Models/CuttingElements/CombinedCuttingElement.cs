namespace EvmeVik.Revit.CutOpeningPro.Models.CuttingElements
{
	using System.Collections.Generic;

	/// <summary>
	/// One cutting element made of several: the MEP curves and fittings of a bundle that cut the
	/// host together. It takes the element data of its fitting; CuttingElements holds the parts.
	/// </summary>
	public class CombinedCuttingElement : CuttingElement
	{
		public List<CuttingElement> CuttingElements { get; set; }

		public CombinedCuttingElement() { }

		public CombinedCuttingElement(List<CuttingElement> cuttingElements) {
			CuttingElements = cuttingElements;
		}
	}
}
