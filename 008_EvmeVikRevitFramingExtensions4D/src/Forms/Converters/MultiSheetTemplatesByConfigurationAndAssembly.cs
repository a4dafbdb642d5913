/*
 * A WPF multi-binding converter, used inline as a XAML markup extension, that narrows a list of
 * view and sheet entries for assembly-view settings. Filtering runs only when values[1] is the
 * Sheet assembly view type. It removes entries whose element is not a sheet, then entries tagged
 * for a configuration other than the string in values[2]. When the config items in values[3]
 * qualify, it also removes entries belonging to an assembly other than the one of the main sheet
 * item's view template. Failures during the assembly step are swallowed and keep the earlier
 * filtering; in every other case the unfiltered first value is returned.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.EnumerationExtension;
using static EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions.MultilangEnumerationExtensionOrdered;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop.MarkupExtension;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using Autodesk.Revit.DB;
using ElementId = Autodesk.Revit.DB.ElementId;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiSheetTemplatesByConfigurationAndAssembly : System.Windows.Markup.MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                if (values.Length > 1)
                {
                    List<ElementAndIdAndName> List = (values[0] as List<ElementAndIdAndName>).ToList();

                    // For any view type other than Sheet, or a value of another type, control
                    // falls to the end and values[0] is returned unfiltered.
                    if (values[1] is RevitAssemblyViewType && (RevitAssemblyViewType)values[1] == RevitAssemblyViewType.Sheet)
                    {
                        // Entries without an element are kept; entries whose element is not a
                        // ViewSheet are removed.
                        List.RemoveAll(x => x.Elem != null && x.Elem is ViewSheet == false);

                        if (values[2] is string)
                        {
                            // Keeps invalid-id entries, untagged entries and entries whose
                            // AditionalData equals the configuration string in values[2].
                            List.RemoveAll(x => x.ElementID != ElementId.InvalidElementId && x.AditionalData != null && x.AditionalData != values[2].ToString());
                        }

                        if (values[3] != null)
                        {

                            try
                            {
                                

                                ObservableCollection<AssemblyViewConfigItem> TheList = values[3] as ObservableCollection<AssemblyViewConfigItem>;

                                if (TheList != null)
                                {
                                    // Sheet config items that are set to create a view or a free
                                    // view for the assembly view type.
                                    var SheetConfigItems = TheList.Where(x => x is AssemblyViewSheetConfigItem && x.IsCreateViewOrCreateFreeView(WorkshopViewType.AssemblyView)  );

                                    // Sheet config items whose view template is set and points at
                                    // a valid element.
                                    var SheetConfigItemsWithViewTemplate = TheList.Where(x => x is AssemblyViewSheetConfigItem).Where(y=> y.ViewTemplate != null).Where(z=> z.ViewTemplate.ViewTemplateId != ElementId.InvalidElementId);


                                    // The assembly filter runs only when at least one sheet item
                                    // has a valid template and the number of sheet items creating
                                    // a view is not exactly one. For example, two creating items
                                    // with one template gives a filtered list, while a single
                                    // creating item skips this step.
                                    if (SheetConfigItems.Count() != 1 && SheetConfigItemsWithViewTemplate.Count() != 0)
                                    {

                                        try
                                        {

                                            // First throws when no item matches; the inner catch
                                            // then leaves the list as it already is.
                                            AssemblyViewConfigItem MainSheetItem = TheList.First(x => x.AssemblieViewType == RevitAssemblyViewType.Sheet && x.IsCreateViewOrCreateFreeView(WorkshopViewType.AssemblyView) && x.ViewTemplate.ViewTemplateId != ElementId.InvalidElementId);


                                            if (MainSheetItem != null)
                                            {
                                                // Resolves the main item's view template in its
                                                // document and takes the assembly name of the list
                                                // entry holding that element. If no entry matches,
                                                // First throws and the inner catch skips the
                                                // assembly filter.
                                                string AssemblyName = List.First(x => x.Elem != null && x.Elem.Id == MainSheetItem.ViewTemplate.GetViewTemplate(MainSheetItem.ViewTemplate._doc).Id).AssemblyName;


                                                // Entries with an invalid id or no assembly name
                                                // survive; the others must belong to the same
                                                // assembly as the main sheet's template.
                                                List.RemoveAll(x => x.ElementID != ElementId.InvalidElementId && x.AssemblyName != null && x.AssemblyName != AssemblyName);

                                            }

                                        }
                                        catch
                                        {

                                        }

                                    }
                                }

                            }
                            catch
                            {
                            }


                        }

                        // Returns the copy with whichever filters finished before any failure
                        // inside the assembly step.
                        return List.ToArray();
                    }
                }

            }
            catch
            {
            }
            return values?.FirstOrDefault();

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");

        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
