/*
 * Extends IValueProvider from ElementPair to IHostDatumInfo, adding ClearCache and RemoveItem,
 * which is keyed by a guid string.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation;

public interface IHostDatumProvider : IValueProvider<ElementPair, IHostDatumInfo>
{
    void ClearCache();

    void RemoveItem(string guid);
}
