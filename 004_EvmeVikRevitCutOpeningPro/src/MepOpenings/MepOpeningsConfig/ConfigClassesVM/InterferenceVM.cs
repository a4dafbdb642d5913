using EvmeVik.CollectionExtensions.RangedCollection;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.WPFStyles.Base;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
   /// <summary>
   /// One size-range rule. It picks the offset depth for elements whose size falls in From–To with
   /// a given shape and insulation.
   /// </summary>
   [XmlType("Interference")]
   public class InterferenceVM : BindableBase, IRangeItemWithInsulation, IRangeCollectionItem, ISelectedItemVM
   {
      private bool _showNotificationCircle;
      [XmlIgnore]
      public bool ShowNotificationCircle
      {
         get => _showNotificationCircle;
         set
         {
            SetProperty(ref _showNotificationCircle, value);
         }
      }

      /// <summary>
      /// Свойство необхоимое  для подсветки строки в таблице, если выделен объект, дополняющий длину до ближайшего большего значения
      /// </summary>
      [XmlIgnore]
      public bool IsSelected { get; set; }

      private bool _isSelectedEdited;
      [XmlIgnore]
      public bool IsSelectedCellEdited
      {
         get => _isSelectedEdited;
         set
         {
            _isSelectedEdited = value;
         }
      }

      private double _from;
      public double From
      {
         get => _from;
         set
         {
            SetProperty(ref _from, value);
         }
      }

      /// <summary>
      /// Default upper bound of 100 / 304.8, which is 100 mm expressed in feet, Revit's internal
      /// length unit.
      /// </summary>
      private double _to = 100.0 / 304.8;
      public double To
      {
         get => _to;
         set
         {
            SetProperty(ref _to, value);
         }
      }


      private OpeningShape _shape = OpeningShape.Rectangle;

      /// <summary>
      /// Форма, у которй мы должны выбрать соответсвующее глубину смещения (глубину задвижки)
      /// </summary>
      public OpeningShape Shape
      {
         get => _shape;
         set
         {
            SetProperty(ref _shape, value);
         }
      }

      private double _insulation;
      /// <summary>
      /// Толщина изоляции, для которой мы должны выбрать соответсвующую глубину смещения
      /// </summary>
      public double Insulation
      {
         get => _insulation;
         set
         {
            SetProperty(ref _insulation, value);
         }
      }

      /// <summary>
      /// Defaults to true, so new rules require full interference unless switched off.
      /// </summary>
      private bool _fullInterference = true;
      /// <summary>
      /// Флаг, указывающий, нужно ли делать полное пересечение (для круглой формы, если стоит флаг, то все объединяется в один квадрат)
      /// </summary>
      public bool FullInterference
      {
         get => _fullInterference;
         set
         {
            SetProperty(ref _fullInterference, value);
         }
      }

      private double _depthOffset;
      /// <summary>
      /// Глубина смещения для определенного отверстия, которое должно построиться
      /// </summary>
      public double DepthOffset
      {
         get => _depthOffset;
         set
         {
            SetProperty(ref _depthOffset, value);
         }
      }

      public InterferenceVM()
      {

      }

      public InterferenceVM(OpeningShape shape)
      {
         _shape = shape;
      }

      /// <summary>
      /// Copy constructor used when duplicating rules. DepthOffset and GUID are not copied.
      /// </summary>
      public InterferenceVM(double from, double to, OpeningShape shape, double insulation, bool fullInterference)
      {
         _from = from;
         _to = to;
         _shape = shape;
         _insulation = insulation;
         _fullInterference = fullInterference;
      }

      public string GUID { get; set; }
   }
}
