/*
 * One editable row of the offsets configuration table, bound to the UI. Each settable property
 * goes through SetProperty of BindableBase, which stores the value and raises a change
 * notification when it differs. The range bounds, shape, offsets, sizing mode and constant sizes
 * are written to the configuration XML. Selection and the notification marker are UI-only state
 * that XmlIgnore keeps out of it. A new row defaults to a Rectangle shape sized by its outer size,
 * over a range that starts at zero.
 */
using EvmeVik.CollectionExtensions.RangedCollection;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.WPFStyles.Base;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
   /// <summary>
   /// One row of the offsets table: for cutting elements of a shape whose size lies between From
   /// and To, the cut offset around the element, the additional top and bottom offsets, and
   /// whether the opening is sized by the element's outer or nominal size or by the constant sizes.
   /// </summary>
   public class OffsetsVM : BindableBase, IRangeItemWithInsulation, IRangeCollectionItem, ISelectedItemVM
   {
      /// <summary>
      /// UI selection state only: XmlIgnore keeps it out of the saved configuration, and as a plain
      /// auto property it raises no change notification.
      /// </summary>
      [XmlIgnore]
      public bool IsSelected { get; set; }

      private bool _showNotificationCircle;
      /// <summary>
      /// Marker shown on the row in the table; it is not saved, but the view is notified when it
      /// changes.
      /// </summary>
      [XmlIgnore]
      public bool ShowNotificationCircle
      {
         get => _showNotificationCircle;
         set => SetProperty(ref _showNotificationCircle, value);
      }

      private double _from;
      public double From
      {
         get => _from;
         set => SetProperty(ref _from, value);
      }

      /// <summary>
      /// The default upper bound is 100 mm in feet, Revit's internal length unit: 100 / 304.8 ≈
      /// 0.328.
      /// </summary>
      private double _to = 100.0 / 304.8;
      public double To
      {
         get => _to;
         set => SetProperty(ref _to, value);
      }

      private OpeningShape _shape = OpeningShape.Rectangle;
      public OpeningShape Shape
      {
         get => _shape;
         set => SetProperty(ref _shape, value);
      }

      private double _insulation;
      public double Insulation
      {
         get => _insulation;
         set => SetProperty(ref _insulation, value);
      }

      private double _cutOffset;
      public double CutOffset
      {
         get => _cutOffset;
         set => SetProperty(ref _cutOffset, value);
      }

      private double _additionalTopCutOffset;
      public double AdditionalTopCutOffset
      {
         get => _additionalTopCutOffset;
         set => SetProperty(ref _additionalTopCutOffset, value);
      }

      private double _additionalBottomCutOffset;
      public double AdditionalBottomCutOffset
      {
         get => _additionalBottomCutOffset;
         set => SetProperty(ref _additionalBottomCutOffset, value);
      }

      private OpeningSizeBy _openingSizeBy = OpeningSizeBy.Outer;
      public OpeningSizeBy OpeningSizeBy
      {
         get => _openingSizeBy;
         set => SetProperty(ref _openingSizeBy, value);
      }

      private double _openingDiameterConst;
      public double OpeningDiameterConst
      {
         get => _openingDiameterConst;
         set => SetProperty(ref _openingDiameterConst, value);
      }

      private double _openingWidthConst;
      public double OpeningWidthConst
      {
         get => _openingWidthConst;
         set => SetProperty(ref _openingWidthConst, value);
      }

      private double _openingHeightConst;
      public double OpeningHeightConst
      {
         get => _openingHeightConst;
         set => SetProperty(ref _openingHeightConst, value);
      }

      /// <summary>
      /// The public parameterless constructor lets XmlSerializer create rows when the configuration
      /// is read.
      /// </summary>
      public OffsetsVM()
      {
      }

      public OffsetsVM(OpeningShape shape)
      {
         // Set on the field so that no change notification is raised while the row is being built.
         _shape = shape;
      }

      /// <summary>
      /// Copy of a row: the range, the shape and the offsets.
      /// </summary>
      public OffsetsVM(OpeningShape shape, double from, double to, double cutOffset, double additionalBottomCutOffset, double additionalTopCutOffset)
      {
         // Insulation, OpeningSizeBy and the three constant sizes are not taken here, so the copy
         // keeps their defaults: zero for insulation and the constants, and Outer for the sizing
         // mode; note that the bottom offset comes before the top one in the parameter list.
         _shape = shape;
         _from = from;
         _to = to;
         _cutOffset = cutOffset;
         _additionalBottomCutOffset = additionalBottomCutOffset;
         _additionalTopCutOffset = additionalTopCutOffset;
      }
   }
}
