/*
 * Filters a bound list of view entries, each holding an optional element with an id and a name,
 * down to the views that fit the assembly view type chosen in the second bound value. Schedule
 * types are narrowed by template state and by the single- or multi-category split. Legends and
 * sheets keep only their own kind, and every other type excludes schedules, sheets and legends.
 * Entries whose element is null pass every filter. The two smaller converters apply only the
 * category split, and on failure each converter returns the first bound value.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.MarkupExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.Converters
{
    public class MultiViewTemplates : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Bound values are read by position: [0] the entry list, [1] the selected view
                // type, [2] an optional string for sheets and [3] an optional schedule template
                // type. With fewer than two values, the list comes back unfiltered.
                if (values.Length > 1)

                {
                    // ToList copies the bound list, so the filters never change the collection
                    // that the binding supplies.
                    var ques = (values[0] as List<Classes.WorkShop.VM.ElementAndIdAndName>).ToList();

                    if (values[1] is Classes.WorkShop.RevitAssemblyViewType)
                    {
                        if (Classes.WorkShop.AssemblyViewTypeUtiltes.IsSchedule((Classes.WorkShop.RevitAssemblyViewType)values[1]))
                        {
                                // Drops every non-null element that is not a ViewSchedule, which
                                // lets the later as-casts to ViewSchedule succeed.
                                ques.RemoveAll(x => { return x.Elem != null && (!(x.Elem is Autodesk.Revit.DB.ViewSchedule)); });


                                // The template type defaults to ScheduleInstance. It takes the
                                // fourth bound value only when the static factory flag is on and
                                // that value is present with the right type.
                                Classes.Assembly.CreateUpdate.Schedule.ScheduleViewTemplateType vttt = Classes.Assembly.CreateUpdate.Schedule.ScheduleViewTemplateType.ScheduleInstance;

                                if (Classes.Assembly.CreateUpdate.Schedule.ScheduleTemplateSetterFactory.UseScheduleViewTemplatesForOtherTools
                                    && values.Length > 3 && values[3] is Classes.Assembly.CreateUpdate.Schedule.ScheduleViewTemplateType)
                                {
                                    vttt = ((Classes.Assembly.CreateUpdate.Schedule.ScheduleViewTemplateType)values[3]);
                                }


                                // ScheduleInstance removes template views and leaves ordinary
                                // schedules, while any other template type removes non-templates
                                // and leaves only schedule templates.
                                switch (vttt)
                                {
                                    case Classes.Assembly.CreateUpdate.Schedule.ScheduleViewTemplateType.ScheduleInstance:
                                        ques.RemoveAll(x => { return x.Elem != null && ((x.Elem as Autodesk.Revit.DB.View)?.IsTemplate??false); });


                                        break;
                                    default:

                                        ques.RemoveAll(x => { return x.Elem != null && ((x.Elem as Autodesk.Revit.DB.View)?.IsTemplate == false); });

                                        break;
                                }



                                // A definition with an invalid CategoryId is a multi-category
                                // schedule. SingleCategorySchedule removes those, and every other
                                // schedule type removes schedules that have a real category. For
                                // example, with a wall schedule and a multi-category schedule in
                                // the list, SingleCategorySchedule keeps only the wall schedule.
                                switch ((Classes.WorkShop.RevitAssemblyViewType)values[1])
                                {
                                    case Classes.WorkShop.RevitAssemblyViewType.SingleCategorySchedule:

                                        ques.RemoveAll(x => { return x.Elem != null &&
                                        ((x.Elem as Autodesk.Revit.DB.ViewSchedule).Definition.CategoryId == Autodesk.Revit.DB.ElementId.InvalidElementId);});

                                        break;

                                    default:

                                        ques.RemoveAll(x => { return x.Elem != null &&
                                        ((x.Elem as Autodesk.Revit.DB.ViewSchedule).Definition.CategoryId != Autodesk.Revit.DB.ElementId.InvalidElementId); });

                                        break;
                                }


                                return ques.ToArray();
                        }

                        // Each non-schedule branch returns its own filtered array.
                        switch ((Classes.WorkShop.RevitAssemblyViewType)values[1])
                        {
                            case Classes.WorkShop.RevitAssemblyViewType.Legend:
                                ques.RemoveAll(x => { return x.Elem != null &&
                                (!(((Autodesk.Revit.DB.View)(x.Elem as Autodesk.Revit.DB.View)).ViewType == Autodesk.Revit.DB.ViewType.Legend)); });

                                return ques.ToArray();

                            case Classes.WorkShop.RevitAssemblyViewType.Sheet:
                                ques.RemoveAll(x => { return x.Elem != null && (!(x.Elem as Autodesk.Revit.DB.ViewSheet != null)); });

                                // When the third value is a string, an entry with a valid id and
                                // non-null additional data stays only if that data equals the
                                // string. For example, with "A" bound, an entry carrying "B" is
                                // removed, while one carrying null, or one with an invalid id, is
                                // kept.
                                if (values[2] is string)
                                {
                                    ques.RemoveAll(x => 
                                    { return x.ElementID != Autodesk.Revit.DB.ElementId.InvalidElementId
                                    && x.AditionalData != null
                                    && x.AditionalData != values[2].ToString(); });

                                    return ques.ToArray();
                                }
                                else return ques.ToArray();

                            default:

                                ques.RemoveAll(x => { return x.Elem != null &&

                                ((x.Elem as Autodesk.Revit.DB.ViewSchedule) != null
                                ||
                                ((x.Elem as Autodesk.Revit.DB.ViewSheet) != null)

                                ||
                                (((Autodesk.Revit.DB.View)(x.Elem as Autodesk.Revit.DB.View)).ViewType == Autodesk.Revit.DB.ViewType.Legend));
                                });
                                return ques.ToArray();
                        }
                    }
                }

            }
            catch { }

            // With a null values array this returns null; otherwise it returns the first bound
            // value, the original list, unfiltered.
            if (values == null) return null;

            return values.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only, so a binding that writes back to its sources gets
            // NotSupportedException.
            throw new NotSupportedException("Not implemented");
        }

        /// <summary>
        /// Returning the instance lets XAML set the converter directly as a markup extension on a
        /// binding's Converter, without a separate resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    /// <summary>
    /// Keeps single-category schedules by removing entries whose schedule definition has an invalid
    /// CategoryId; entries without an element stay.
    /// </summary>
    public class MultiScheduleSinglTemplates : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values.Length > 1)

                {
                        var ques = (values[0] as List<Classes.WorkShop.VM.ElementAndIdAndName>).ToList();

                        var selectedValue = values[1].ToString();

                        ques.RemoveAll(x =>
                        { return x.Elem != null &&
                            ((x.Elem as Autodesk.Revit.DB.ViewSchedule)).Definition.CategoryId == Autodesk.Revit.DB.ElementId.InvalidElementId; });

                        return ques.ToArray();
                }
            }
            catch { }

            if (values == null) return null;

            return values.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }

    /// <summary>
    /// Mirrors the single-category converter by removing schedules that have a real category, which
    /// leaves multi-category schedules and entries without an element.
    /// </summary>
    public class MultiScheduleMultiTemplates : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values.Length > 1)

                {
                    var ques = (values[0] as List<Classes.WorkShop.VM.ElementAndIdAndName>).ToList();

                    var selectedValue = values[1].ToString();

                    ques.RemoveAll(x =>
                    {
                        return x.Elem != null &&
                            ((x.Elem as Autodesk.Revit.DB.ViewSchedule)).Definition.CategoryId != Autodesk.Revit.DB.ElementId.InvalidElementId;
                    });

                    return ques.ToArray();
                }
            }
            catch { }

            if (values == null) return null;

            return values.FirstOrDefault();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Not implemented");
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }



}
