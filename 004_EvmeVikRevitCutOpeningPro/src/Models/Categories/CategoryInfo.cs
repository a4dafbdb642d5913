namespace EvmeVik.Revit.CutOpeningPro.Models.Categories
{
	using Autodesk.Revit.DB;

	/// <summary>
	/// The category of a cutting element, kept by its id so it is stored with the pair.
	/// </summary>
	public class CategoryInfo
	{
		public int Id;

		public CategoryInfo() { }

		public CategoryInfo(Element el) {
			if (el?.Category != null) {
				Id = el.Category.Id.IntegerValue;
			}
		}
	}
}
