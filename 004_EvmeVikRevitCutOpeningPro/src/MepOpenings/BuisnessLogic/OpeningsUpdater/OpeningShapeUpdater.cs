/*
 * Keeps an opening's round or rectangular shape in step with its family type when the shape change
 * provider reports a change. In undo or XML-import mode, the model element is switched to the
 * matching type of the other shape, loading the family if it is missing. In any other mode, the
 * pair's stored family, type and form are read back from the element. Null is returned when no
 * change is detected or the type switch does not take place.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.ShapeChanges;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Utilities;
using Autodesk.Revit;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater
{
  public class OpeningShapeUpdater: IOpeningUpdateProvider
  {
    private CoBimCoreManager _coCore;
    private OpeningUpdaterFactoryArgs _args;
    private IChangesProvider _changeProvider;

    public OpeningShapeUpdater(CoBimCoreManager coCore, EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM.ConfigurationVM config, OpeningUpdaterFactoryArgs args, IChangesProvider changeProvider)
    {
      _coCore = coCore;
      _args = args;
      _changeProvider = changeProvider;
    }

    public IOpeningUpdateResult Provide(CutOpeningPro.Models.Pair.ElementPair item)
    {
      IOpeningUpdateResult res = null;
      
      if (!CollectionUtils.IsNullOrEmptyIList(_changeProvider.Provide(item)))
      {
        // In undo or XML-import mode the model element is changed to match the pair; in any other
        // mode the pair is changed to match the element.
        if (_args.Undo || _args.Mode == WorkMode.UpdateFromXmlImport)
        {
          var shapeBeforChanges = _coCore.BimParser.ShapeByOpeningProvider.Provide(item);
          item.oElement.GetFamilyAndTypeName(true);
          // FamilyAndType is expected in the form "Family:Type"; any other number of
          // colon-separated parts skips the switch and leaves the result null.
          var famAndTypeChanged = item.FamilyAndType.Split(new[] {":"}, System.StringSplitOptions.None);
          if (famAndTypeChanged != null && famAndTypeChanged.Length == 2)
          {
            // Swaps the shape word in both names. For a rectangle, "Rectangular" becomes "Round";
            // otherwise "Round" becomes "Rectangular". For example, "Opening Rectangular : Wall
            // Rectangular" turns into "Opening Round : Wall Round".
            famAndTypeChanged[0] = famAndTypeChanged[0]
              .Replace(shapeBeforChanges == OpeningShape.Rectangle ? "Rectangular" : "Round",
                shapeBeforChanges == OpeningShape.Rectangle ? "Round" : "Rectangular");
            famAndTypeChanged[1] = famAndTypeChanged[1]
              .Replace(shapeBeforChanges == OpeningShape.Rectangle ? "Rectangular" : "Round",
                shapeBeforChanges == OpeningShape.Rectangle ? "Round" : "Rectangular");

            var familySymbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(
              famAndTypeChanged[1].Trim(),
              famAndTypeChanged[0].Trim(),
              (IList<Element>)item.oElement.Document
                .GetFamilySymbolsOfCategory(BuiltInCategory.OST_GenericModel),
              false);
            // If the target type is not found in the document, the family named by the first part
            // is loaded and the lookup is repeated once.
            if (familySymbol == null)
            {
              if (CutDocumentManager.LoadOpeningFamilies(
                  _coCore.DocH.CurrentProjectDocument,
                  famAndTypeChanged[0].Trim()
                ))
              {
                familySymbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(
                  famAndTypeChanged[1].Trim(),
                  famAndTypeChanged[0].Trim(),
                  (IList<Element>)item.oElement.Document
                    .GetFamilySymbolsOfCategory(BuiltInCategory.OST_GenericModel),
                  false);
              }
            }

            // A result is produced only when a symbol was found and ChangeTypeId returned a valid
            // id.
            if (familySymbol != null &&
                item.oElement.ChangeTypeId(familySymbol.Id) != ElementId.InvalidElementId)
              res = new OpeningUpdateResult
              {
                Pair = item,
                UpdateResult = ElementChangeTypeResult.Updated
              };
          }
        }
        else
        {
          var formByCurFamSymbol = _coCore.BimParser.ShapeByOpeningProvider.Provide(item);
          item.FamilyAndType = item.oElement.GetFamilyAndTypeName(true);
          item.ElementForm = formByCurFamSymbol;
          item.CurrentElementForm = formByCurFamSymbol;

          res = new OpeningUpdateResult
          {
            Pair = item,
            UpdateResult = ElementChangeTypeResult.Updated
          };
        }
      }          

      return res;
    }
  }
}
