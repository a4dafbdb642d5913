using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.Extentions.Common.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.GlobalParameters;
using EvmeVik.Common.ValueProviders.Interfaces;
using IValueProvider = EvmeVik.Common.ValueProviders.Interfaces.IValueProvider<EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.ElementPairAndCuttingElement, EvmeVik.Revit.Extentions.Common.StorageClasses.InsertElementData>;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers
{
  /// <summary>
  /// Davalec danik dlya zapolneniya InsertElementData u CuttingElement dannimi iz ostalnix modell'kh
  /// </summary>
  /// <seealso cref="EvmeVik.Common.ValueProviders.Interfaces.IValueProvider{EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.GlobalParameters.ElementPairAndCuttingElement, EvmeVik.Revit.Extentions.Common.StorageClasses.InsertElementData}" />
  public class IfcInsertElementDataCachedProvider : IIfcInsertElementDataProvider, IValueProvider
  {
    /// <summary>   Менеджер от Core проекта. </summary>
    private CoBimCoreManager _coCore;

    /// <summary>   провайдер цеплятор. </summary>
    private IValueProvider _provider;

    /// <summary>   Dictionary storing already fulfiled informtion. </summary>
    private Dictionary<string, InsertElementData> _cached = new Dictionary<string, InsertElementData>();

    /// <summary>   Конструктор. </summary>
    ///
    /// <param name="coCore">   Менеджер Core проекта. </param>
    public IfcInsertElementDataCachedProvider(CoBimCoreManager coCore)
    {
      _coCore = coCore;
      _provider = new IfcInsertElementDataProvider(coCore);
    }

    #region API

    /// <summary>   Заполнение IfcElementData. </summary>
    ///
    /// <param name="args"> Объект, что заполняем. </param>
    ///
    /// <returns>   True если удалось найти и заполнить данные об элементе. </returns>
    public bool FillIfcElementData(ElementPairAndCuttingElement args)
    {
      args.Ce.IFCElementData = Provide(args);

      // No data means the element cannot be cut, so the pair is marked excluded and callers get
      // false.
      if (args.Ce.IFCElementData == null)
      {
        args.Pair.ExcludeCategory = ExcludeCategory.NotSupportedElement;
        args.Pair.ExcludeReason = ExcludeReason.NotSupportedCuttingElement;
        return false;
      }

      // Shape, category and dimensions are set only when size vectors exist; otherwise data is
      // kept but the element keeps its previous shape and dimensions.
      if (args.Ce.IFCElementData.WHVectors != null)
      {
        if (args.Ce.IFCElementData.Shape == Shape.Rectangular)
        {
          args.Ce.ProfileShape = ProfileShape.Rectangular;
        }
        else
        {
          // Any shape other than rectangular is treated as round.
          args.Ce.ProfileShape = ProfileShape.Round;
        }

        // Category is resolved before dimensions, as the dimension provider receives the whole
        // cutting element.
        args.Ce.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(args.Ce, args.Pair.ElementForm);

        args.Ce.Dimensions = _coCore.BimParser.DimensionsInfoCachedProvider.Provide(args.Ce);
      }

      return args.Ce.IFCElementData != null;
    }

    /// <summary>   Получает требуемое значения по входному аргументу. </summary>
    ///
    /// <param name="item"> Аргумент ввода. </param>
    ///
    /// <returns>   The provided <see cref="InsertElementData"/>. </returns>
    public InsertElementData Provide(ElementPairAndCuttingElement item)
    {
      // A null entry counts as a miss, so a failed lookup is retried on every call rather than
      // served from the cache; the key is the element's GUID combined with its link instance.
      if (_cached.ContainsKey(item.Ce.UniqueGuidByLinkInstance) && _cached[item.Ce.UniqueGuidByLinkInstance] != null)
      {
        return _cached[item.Ce.UniqueGuidByLinkInstance];
      }

      // else создаем и все заполняем, после сохраняем
      var cache = _provider?.Provide(item);
      // Null results are stored too, overwriting any earlier null under the same key; the check
      // above still treats them as uncached.
      _cached[item.Ce.UniqueGuidByLinkInstance] = cache;

      return cache;
    }

    #endregion
  }
}
