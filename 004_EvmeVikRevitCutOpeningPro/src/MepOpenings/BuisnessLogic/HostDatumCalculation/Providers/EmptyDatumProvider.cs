/*
 * Null-object provider: Provide returns null for every pair and both cache members do nothing, so
 * hosts routed here get no datum info.
 */
#region Namespaces

using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers
{
  public class EmptyDatumProvider :
    IHostDatumProvider
  {
    public IHostDatumInfo Provide(ElementPair item)
    {
      return null;
    }
    #region Cache
    public void ClearCache()
    {
    }

    public void RemoveItem(string guid)
    {
    }
    #endregion
  }
}
