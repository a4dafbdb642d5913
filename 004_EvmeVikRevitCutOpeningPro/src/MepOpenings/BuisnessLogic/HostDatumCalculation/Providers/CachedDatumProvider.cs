/*
 * Memoises another IHostDatumProvider, keyed by the host's UniqueGuidByLinkInstance. A cached
 * entry is returned only while its IsValid check passes. Otherwise the wrapped provider is asked
 * again and its non-null result replaces the entry. ClearCache and RemoveItem let callers drop
 * entries.
 */
#region Namespaces
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
#endregion
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Providers
{
  public class CachedDatumProvider :
    IHostDatumProvider
  {
    private readonly IHostDatumProvider _datumProvider;

    private readonly Dictionary<string, IHostDatumInfo> _cached =
      new Dictionary<string, IHostDatumInfo>();

    public CachedDatumProvider(
      IHostDatumProvider datumProvider)
    {
      _datumProvider = datumProvider;
    }

    public IHostDatumInfo Provide(ElementPair item)
    {
      if (item?.HostElement?.oElement != null)
      {
        IHostDatumInfo datumInfo = null;
        if (_cached.ContainsKey(item.HostElement.UniqueGuidByLinkInstance) &&
          _cached[item.HostElement.UniqueGuidByLinkInstance] != null)
        {
          datumInfo =
            _cached[item.HostElement.UniqueGuidByLinkInstance];
          if (datumInfo.IsValid())
          {
            return datumInfo;
          }
        }
        // If the rebuild returns null, or no inner provider was given, null is returned and any
        // invalid entry stays in the dictionary.
        datumInfo = _datumProvider?.Provide(item);
        if (datumInfo != null)
        {
          _cached[item.HostElement.UniqueGuidByLinkInstance] = datumInfo;
          return datumInfo;
        }
      }
      return null;
    }

    #region Cache
    public void ClearCache()
    {
      _cached?.Clear();
    }

    public void RemoveItem(string guid)
    {
      try
      {//guid is guid of link instance plus guid of element
        // Unknown keys are ignored.
        if (_cached != null &&
              _cached.ContainsKey(guid))
        {
          _cached.Remove(guid);
        }
      }
      catch (Exception)
      {
      }
    }
    #endregion
  }
}
