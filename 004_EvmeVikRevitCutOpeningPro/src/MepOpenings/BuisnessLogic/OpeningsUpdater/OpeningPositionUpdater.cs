using System.Collections.Generic;
using System.Linq;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.PositionChanges;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  /// <summary>
  /// Keeps the opening's insertion point in step between the stored pair and the placed element.
  /// </summary>
  public class OpeningPositionUpdater : IOpeningUpdateProvider
  {
    private CoBimCoreManager _docH;
    private OpeningUpdaterFactoryArgs _args;
    private List<IChangesProvider> _changeProviders;

    public OpeningPositionUpdater(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, List<IChangesProvider> changeProviders)
    {
      _docH = docH;
      _args = args;
      _changeProviders = changeProviders;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
      /* фактически большой костыль, но с учетом требования выполнения Undo работающим заданием на синхронизацию*/
      /* а также решения интегрировать импорт и тут тоже это единственный путь пройден
       * так как при извлечении данных из Xml синхронизация собранных данных не работает 
       * в связи с тем, что, если произведены изменения в позиции отверстия,
       * то при их извлечениии, код концепутально не отличим от отмены этих же действий
       * при их последующей отмене с помощью Undo */
      /* в связи с этим для решения этой ситуации пришлось заменить стандарные действия по выгрузке новых данных из хоста
       * действиями по выставлению нового значения позиции, извлеченного из Xml-файла */

      IOpeningUpdateResult res = null;
      if (_changeProviders.Any(x => !CollectionUtils.IsNullOrEmptyIList(x.Provide(item))))
      {
        // On undo or XML import the stored point wins and is written onto the element, because
        // restoring a position cannot be told apart from undoing it. Otherwise the element's
        // current point is read back into the pair. The element location is cast to a
        // LocationPoint.
        if (_args.Undo || _args.Mode == WorkMode.UpdateFromXmlImport)
          ((item.oElement.Location as Autodesk.Revit.DB.LocationPoint)).Point = item.InsertedPoint.GetXYZ();
        else
          item.InsertedPoint = new XYZPoint(((Autodesk.Revit.DB.LocationPoint) item.oElement.Location).Point);

        res = new OpeningUpdateResult
        {
          Pair = item,
          UpdateResult = ElementChangeTypeResult.Updated
        };
      }

      return res;
    }
  }
}
