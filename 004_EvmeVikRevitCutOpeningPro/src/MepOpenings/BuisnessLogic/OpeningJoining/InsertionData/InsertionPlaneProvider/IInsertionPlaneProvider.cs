using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.InsertionData.InsertionPlaneProvider;

/// <summary>
/// Gives the plane a joined opening is inserted on.
/// </summary>
public interface IInsertionPlaneProvider : IValueProvider<JoinOpeningInsertionData, Plane>
{
}
