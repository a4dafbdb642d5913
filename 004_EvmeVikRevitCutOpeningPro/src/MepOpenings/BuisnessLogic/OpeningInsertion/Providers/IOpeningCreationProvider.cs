using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers;

/// <summary>
/// Creates the opening element from the creation data of a pair.
/// </summary>
public interface IOpeningCreationProvider : IValueProvider<OpeningCreationData, OpeningCreationResult>
{
}
