using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.OffsetChanges;
using EvmeVik.Revit.CutOpeningPro.Models;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  /// <summary>
  /// Keeps cut, top, bottom and depth offsets in step between the pair and the element's
  /// parameters.
  /// </summary>
  public class OpeningOffsetsUpdater: IOpeningUpdateProvider
  {
    private CoBimCoreManager _docH;
    private OpeningUpdaterFactoryArgs _args;
    private IChangesProvider _changeProvider;

    public OpeningOffsetsUpdater(CoBimCoreManager docH, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
    {
      _docH = docH;
      _args = args;
      _changeProvider = changeProvider;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
    /* фактически большой костыль, но с учетом требования выполнения Undo работающим заданием на синхронизацию*/
    /* а также решения интегрировать импорт и тут тоже это единственный путь пройден
     * так как при извлечении данных из Xml синхронизация собранных данных не работает 
     * в связи с тем, что, если произведены изменения в смещениях отверстия,
     * то при их извлечениии, код концепутально не отличим от отмены этих же действий
     * при их последующей отмене с помощью Undo */
    /* в связи с этим для решения этой ситуации пришлось заменить стандарные действия по выгрузке новых данных из хоста
     * действиями по выставлению нового значения смещений, извлеченного из Xml-файла */
      IOpeningUpdateResult res = null;
      if (!CollectionUtils.IsNullOrEmptyIList(_changeProvider.Provide(item)))
      {
        // On undo and XML import the stored offsets are written to the element instead of being
        // read from it.
        if (_args.Undo || _args.Mode == WorkMode.UpdateFromXmlImport)
        {
          //если это задание на отверстие по фиксированным размерам
          //то необходимо временно его перевести на задание по смещениям
          //дополнительно потребуется обновить смещения
          //и вернуть задание по фиксированным размерам
          if (item.OpeningDimensionsType == OpeningSizeType.DefinedSize)
          {
            item.CutOffset = 0;
            item.AdditionalTopCutOffset = 0;
            item.AdditionalBottomCutOffset = 0;
            item.OpeningDimensionsType = OpeningSizeType.ByOffset;
            item.SetOffsets();
            item.OpeningDimensionsType = OpeningSizeType.DefinedSize;
          }
          else
          {
            item.SetOffsets();
          }
          
        }
        else
        {
          // A user edit of the offsets makes the opening offset-driven. All four values are then
          // read from the element's parameters as non-nullable doubles.
          item.OpeningDimensionsType = OpeningSizeType.ByOffset;
          item.CutOffset = item.oElement.GetMultiLanguageParameterValueAsDoubleNotNullable(GlobalParametersOpenings.ParameterName_CutOffset);
          item.AdditionalTopCutOffset = item.oElement.GetMultiLanguageParameterValueAsDoubleNotNullable(GlobalParametersOpenings.ParameterName_Additional_Top_Cut_Offset);
          item.AdditionalBottomCutOffset = item.oElement.GetMultiLanguageParameterValueAsDoubleNotNullable(GlobalParametersOpenings.ParameterName_Additional_Bottom_Cut_Offset);
          item.DepthOffset = item.oElement.GetMultiLanguageParameterValueAsDoubleNotNullable(GlobalParametersOpenings.ParameterName_DepthOffset);
        }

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
