/*
 * Creates one assembly view of the kind a configuration item names and applies that item's
 * settings to it. The three detail kinds are tested first through extension checks and marked as
 * detail, so the switch over the remaining kinds is skipped for them. Each branch creates the view
 * through AssemblyViewUtils, or through FrameAssemblyUtilities for single-category schedules, and
 * then calls SetViewByConfig with the assembly-level config and data. Sheets alone take extra
 * steps: a title block lookup, a sheet number and a warning logged when a named title block is
 * missing from the project. The method returns null when the kind matches no branch, when no sheet
 * is to be created, or when creation throws.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using EvmeVik.Revit.FramingExtensions4D.Resources.ML;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views;

public static class AssemblyViewCreator
{
    public static View CreateAssemblyView(Autodesk.Revit.DB.Document doc, ElementId assId, AssemblyViewConfigItem config, AssemblyViewConfig assemblyConfig, AssemblyData assemblyData)
    {
        // Stays null for any kind not handled below.
        View v = null;


        try
        {
            // Set by the detail branches so the switch does not run again for a kind already
            // handled.
            var isDetail = false;

            if (config.AssemblieViewType.IsDetailSectionA())
            {
                isDetail = true;
                v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.DetailSectionA);
                config.SetViewByConfig(v, assemblyConfig, assemblyData);
            }
            else if (config.AssemblieViewType.IsDetailSectionB())
            {
                isDetail = true;
                v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.DetailSectionB);
                config.SetViewByConfig(v, assemblyConfig, assemblyData);
            }
            else if (config.AssemblieViewType.IsPlanDetail())
            {
                isDetail = true;
                v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.HorizontalDetail);
                config.SetViewByConfig(v, assemblyConfig, assemblyData);
            }


            // The elevation cases use the same detail section call as the detail kinds and differ
            // only in the orientation passed.
            if (!isDetail)
                switch (config.AssemblieViewType)
                {
                    case RevitAssemblyViewType.ScheduleMaterialakeoff:
                        v = AssemblyViewUtils.CreateMaterialTakeoff(doc, assId);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);

                        break;

                    case RevitAssemblyViewType.SchedulePartList:
                        v = AssemblyViewUtils.CreatePartList(doc, assId);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);

                        break;

                    
                    case RevitAssemblyViewType.Sheet:

                        // Null when the item is not a sheet configuration; the sheet is then
                        // created with a null title block id.
                        var conf = config as AssemblyViewSheetConfigItem;

                        ElementId titleBlockId = null;

                        // When this check fails no sheet is created, v stays null and nothing is
                        // logged.
                        if (config.IsCreateViewOrCreateFreeView(WorkshopViewType.AssemblyView))
                        {

                            if (conf != null)
                                titleBlockId = conf.GetTitleBlockId(doc);

                            var sheet = AssemblyViewUtils.CreateSheet(doc, assId, titleBlockId);
                            config.SetViewByConfig(sheet, assemblyConfig, assemblyData);
                            // The sheet number is set from the assembly instance after the
                            // configured settings are applied.
                            AssemblyViewSheetConfigItem.SetSheetNumberStatic(sheet,
                                doc.GetElement(assId) as AssemblyInstance, conf);

                            v = sheet;

                            // A title block name that is set but gave no id means the lookup
                            // failed; the sheet has still been created, and the warning names the
                            // full title block name.
                            if (conf != null && !string.IsNullOrWhiteSpace(conf.TitleBlockName) &&
                                titleBlockId == null)
                                AssemblyErrorLoger.Log(ReportItemType.TitleBlockNotFoundInCurentProject, v,
                                    string.Format(
                                        SmartAssembliesML.GetString(SmartAssemblies.warnTitleBlockNotFoundInCurentProject),
                                        conf.TitleBlockFullName));
                        }

                        break;

                    case RevitAssemblyViewType.TreeDOrtho:
                        v = AssemblyViewUtils.Create3DOrthographic(doc, assId);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);

                        break;

                    case RevitAssemblyViewType.ElevationBack:
                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationBack);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);

                        break;
                    case   RevitAssemblyViewType.ElevationBottom:

                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationBottom);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);



                        break;
                    case   RevitAssemblyViewType.ElevationFront:
                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationFront);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);
                        break;
                    case   RevitAssemblyViewType.ElevationLeft:
                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationLeft);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);
                        break;
                    case   RevitAssemblyViewType.ElevationRight:
                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationRight);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);
                        break;
                    case   RevitAssemblyViewType.ElevationTop:
                        v = AssemblyViewUtils.CreateDetailSection(doc, assId, AssemblyDetailViewOrientation.ElevationTop);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);
                        break;

                    case RevitAssemblyViewType.SingleCategorySchedule:
                        v = FrameAssemblyUtilities.CreateSingleSchedule(doc, assId, config);
                        config.SetViewByConfig(v, assemblyConfig, assemblyData);

                        break;
               }
        }
        catch
        {
        }

        // Because v is assigned before SetViewByConfig runs, an exception while applying settings
        // still returns the created but unconfigured view, while an exception during creation
        // returns null.
        return v;
    }

    
}
