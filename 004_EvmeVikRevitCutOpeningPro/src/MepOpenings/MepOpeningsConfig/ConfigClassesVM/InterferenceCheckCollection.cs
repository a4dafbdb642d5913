/*
 * Keeps the ordered From/To ranges that say how an element's size maps to interference settings,
 * such as shape, insulation, full-interference flag and depth offset. It builds on a ranged base
 * view model whose Items it exposes as Interferences for binding and XML. New rows continue from
 * the last row's To. CheckForFullInterference looks up the range that fits a cut element and
 * reports whether full interference applies. For double openings with no match, it widens an
 * existing range or appends one, so the element is covered and flagged for the user.
 */
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
   [XmlType("InterferenceChecks")]
   public class InterferenceCheckCollection : RangeItemsBaseViewModel<InterferenceVM>
   {
      /// <summary>
      /// Alias of the base Items collection; setting it also raises change notification under this
      /// property's name.
      /// </summary>
      public ObservableCollectionWithItemChangeEvent<InterferenceVM> Interferences
      {
         get => Items;
         set
         {
            Items = value;
            OnPropertyChanged(nameof(Interferences));
         }
      }

      public InterferenceCheckCollection() : base()
      {

      }



      protected override void ItemsPropertyChanged()
      {
         OnPropertyChanged(nameof(Interferences));
      }


      /// <summary>
      /// A new row starts at the last row's To, or at 0 when the list is empty. It spans one offset
      /// step chosen by the document's unit system. If the last row ends at 0.5, the new one runs
      /// from 0.5 to 0.5 plus that step.
      /// </summary>
      protected override InterferenceVM InitNewItem(DoubleOpeningShapeDocument doubleOpeningShape)
      {
         var item = new InterferenceVM(doubleOpeningShape.OpeningShape)
         {
            From = Items.Count == 0 ? 0 : Items.Last().To,
         };

         item.To = item.From + (doubleOpeningShape.Doc.DisplayUnitSystem == DisplayUnit.METRIC ? GlobalParametersOpenings.AdditionToOffsetM : GlobalParametersOpenings.AdditionToOffsetI);
         item.Insulation = doubleOpeningShape.Insulation;
         return item;
      }


      /// <summary>
      /// The copy carries From, To, Shape, Insulation and FullInterference. DepthOffset, the
      /// selection flags, the notification flag and GUID keep their defaults.
      /// </summary>
      protected override InterferenceVM InitNewItem(InterferenceVM item)
      {
         return new InterferenceVM(item.From,
            item.To,
            item.Shape,
            item.Insulation,
            item.FullInterference);
      }

      /// <summary>
      /// If the collection is empty, interferenceInfo keeps the value the caller passed in. The
      /// result is false when no range matches, when the match is flagged for notification, or when
      /// the match requires full interference but the pair does not fully intersect. The result is
      /// computed before any ranges are added below.
      /// </summary>
      internal bool CheckForFullInterference(ElementPair cutElement, Enums.RecDimmensionPriority rectDimPriority, Global.PerformAction action, ref InterferenceVM interferenceInfo)
      {
         var hasFullInterference = true;
         if (_items != null && _items.Count > 0)
         {
            interferenceInfo = AppropriateSettingSearchByBoundaries.FindAppropriateSettingByBoundings(cutElement, rectDimPriority, _items);
         }

         if (interferenceInfo == null
            || (interferenceInfo != null
            && (interferenceInfo.ShowNotificationCircle
            || (interferenceInfo.FullInterference && !cutElement.FullIntersect))))
         {
            hasFullInterference = false;
         }



         if (action == Global.PerformAction.DoubleOpening && interferenceInfo == null)
         {
            if (_items == null)
            {
               _items = new ObservableCollectionWithItemChangeEvent<InterferenceVM>();
            }

            var itemsList = _items.ToList();
            var min = System.Math.Min(cutElement.Dimentions.HeightOrOuterDiameter,
               cutElement.Dimentions.WidthOrInnerDiameter);

            var max = System.Math.Max(cutElement.Dimentions.HeightOrOuterDiameter,
               cutElement.Dimentions.WidthOrInnerDiameter);

            // For round elements, the upper size also considers the actual outer diameter.
            if (cutElement.ElementForm == Enums.OpeningShape.Round)
            {

               max = System.Math.Max(max,
                  cutElement.Dimentions.ActualHeightOrOuterDiameter);
            }

            // The first range starts at 0, ends at the element's larger dimension, and takes the
            // element's insulation.
            if (itemsList.Count == 0)
            {
               var firstItem = new InterferenceVM(cutElement.ElementForm);
               firstItem.ShowNotificationCircle = true;
               firstItem.To = max;
               firstItem.Insulation = cutElement.CuttingElement.InsulationThickness;
               itemsList.Add(firstItem);
            }
            else
            {
               var newBoundingsFound = new Dictionary<int, InterferenceVM>();
               for (int i = 0; i < itemsList.Count; i++)
               {
                  // Candidates start above 0 and at or below the smaller dimension, with
                  // insulation not below the element's. The candidate whose From is closest below
                  // that dimension is widened.
                  if (itemsList[i] != null && !DoubleUtilities
                     .IsDoublesEqual(itemsList[i].From, 0.0))
                  {
                     if (min - itemsList[i].From > 0
                        || DoubleUtilities.IsDoublesEqual(itemsList[i].From - min, 0.0))
                     {
                        if (itemsList[i].Insulation - cutElement.CuttingElement.InsulationThickness > 0
                           || DoubleUtilities.IsDoublesEqual(itemsList[i].Insulation, cutElement.CuttingElement.InsulationThickness))
                        {
                           newBoundingsFound.Add(i, itemsList[i]);
                        }
                     }
                  }

               }

               if (newBoundingsFound.Count > 0)
               {
                  var nearestBounding = newBoundingsFound.Aggregate((x, y) => min - x.Value.From < min - y.Value.From ? x : y);
                  // To becomes the larger of From plus the metric offset step and the element's
                  // larger dimension. With From 0.2, max 0.8 and a smaller step, To becomes 0.8.
                  itemsList[nearestBounding.Key].To = itemsList[nearestBounding.Key].From + GlobalParametersOpenings.AdditionToOffsetM < max
                     && !DoubleUtilities.IsDoublesEqual(itemsList[nearestBounding.Key].From + GlobalParametersOpenings.AdditionToOffsetM, max)
                     ? max
                     : itemsList[nearestBounding.Key].From + GlobalParametersOpenings.AdditionToOffsetM;
                  itemsList[nearestBounding.Key].ShowNotificationCircle = true;
                  itemsList = _rangeCollectionItemsManager.ProcessToFromRanges(itemsList);
               }
               else
               {
                  // lastTo holds the last row's From and lastFrom its To.
                  var lastTo = itemsList.Last().From;
                  var lastFrom = itemsList.Last().To;


                  // If the smaller dimension lies strictly inside the last range, that range's To
                  // is raised to max, unless To is already above max. Otherwise, a new flagged
                  // range is appended. For last 0 to 0.3, min 0.5 and max 0.8, the new range
                  // starts at 0.3 and ends at 0.8 when 0.3 plus the step is below 0.8.
                  if (lastFrom > min && lastTo < min)
                  {
                     itemsList.Last().To = lastFrom < max || DoubleUtilities.IsDoublesEqual(lastFrom - max, 0.0) ? max : lastFrom;
                  }
                  else
                  {
                     var newItem = new InterferenceVM(cutElement.ElementForm);
                     newItem.ShowNotificationCircle = true;
                     newItem.From = lastFrom < min || DoubleUtilities.IsDoublesEqual(lastFrom - min, 0.0) ? itemsList.Last().To : min;
                     newItem.To = newItem.From + GlobalParametersOpenings.AdditionToOffsetM < max
                        && !DoubleUtilities.IsDoublesEqual(newItem.From + GlobalParametersOpenings.AdditionToOffsetM, max)
                        ? max
                        : newItem.From + GlobalParametersOpenings.AdditionToOffsetM;
                     newItem.Insulation = cutElement.CuttingElement.InsulationThickness;
                     itemsList.Add(newItem);
                  }
                  itemsList = _rangeCollectionItemsManager.ProcessToFromRanges(itemsList);
               }
            }


            // The field is replaced directly, not through Interferences.
            _items = new ObservableCollectionWithItemChangeEvent<InterferenceVM>(itemsList);
         }

         return hasFullInterference;
      }



      /// <summary>
      /// Sets every range's insulation to the given value; an exception stops the loop and is
      /// swallowed.
      /// </summary>
      public void CorrectSettingsIfNeeded(double insulation)
      {
         try
         {

            if (Interferences != null && Interferences.Count > 0)
            {
               foreach (var inter in Interferences)
               {
                  inter.Insulation = insulation;
               }
            }
         }
         catch (System.Exception)
         {
         }
      }
   }
}
