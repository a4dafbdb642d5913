/*
 * Range collection item that can be selected and raises property-change events, with an added
 * Insulation value.
 */
using System.ComponentModel;
using EvmeVik.CollectionExtensions.RangedCollection;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;

public interface IRangeItemWithInsulation :
    IRangeCollectionItem,
    ISelectedItemVM,
    INotifyPropertyChanged
{
    double Insulation { get; set; }
}
