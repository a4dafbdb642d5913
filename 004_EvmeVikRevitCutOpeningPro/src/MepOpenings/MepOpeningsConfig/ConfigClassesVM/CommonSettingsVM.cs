/*
 * Holds the general criteria of one opening configuration for one element category: minimum sizes,
 * the dimension priority for rectangular and round openings, marking values and elevation
 * calculation options. XmlSerializer writes the properties under the element names given in the
 * attributes, or under their own names where none is given, and skips ShowNotificationCircle.
 * CheckDimensions rejects cut elements smaller than the configured minimum.
 * AssignMarkingAndElevationParameters copies the marking and elevation options that match the
 * element's current shape onto it.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// Класс ViewModel для управления общими критериями ПЗ
    /// </summary>
    [XmlType("CommonSettings")]
    public class CommonSettingsVM : BindableBase
    {
        #region Fields

        /// <summary>
        /// UI-only flag, excluded from serialization together with its property.
        /// </summary>
        [XmlIgnore]
        private bool _showNotificationCircle;

        /// <summary>
        /// Тип элемента, с которым работает конфигурация
        /// </summary>
        private ElementCategory _elementCat;

        /// <summary>
        /// These defaults apply to a new instance and to XML that lacks the element: both
        /// dimensions are checked for rectangles and the diameter for round openings.
        /// </summary>
        private RecDimmensionPriority _recDimPriority = RecDimmensionPriority.Both;

        private RoundDimmensionPriority _roundDimPriority = RoundDimmensionPriority.Diameter;

        /// <summary>
        /// Zero disables the minimum-size check for rectangles; see IsDimmensionValid.
        /// </summary>
        private double _minWidthHeight;
        private string _markRectangle;

        /// <summary>
        /// Zero disables the minimum-diameter check for round openings.
        /// </summary>
        private double _minDiameter;
        private string _markRound;

        /// <summary>
        /// Rectangular openings default to a project-based elevation taken at the bottom; round
        /// ones are taken at the center.
        /// </summary>
        private CalculationSystem _elevationCalculationSystem = CalculationSystem.Project;
        private CalculationType _elevationCalculationType = CalculationType.Bottom;

        private CalculationSystem _elevationRoundCalculationSystem = CalculationSystem.Project;
        private CalculationType _elevationRoundCalculationType = CalculationType.Center;
        #endregion

        #region Properties

        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get => _showNotificationCircle;
            set => SetProperty(ref _showNotificationCircle, value);
        }
        #endregion

        #region Public properties
        [XmlElement("ElementType")]
        public ElementCategory ElementCat
        {
            get => _elementCat;
            // Unlike the other setters this one assigns directly and raises no property-change
            // notification, so bound views are not told about the change.
            set
            {
                _elementCat = value;
            }
        }

        [XmlElement("RectangleDimmensionPriority")]
        public RecDimmensionPriority RectanleDimPriority
        {
            get => _recDimPriority;
            set
            {
                SetProperty(ref _recDimPriority, value);
            }
        }

        [XmlElement("MinimumWidthHeight")]
        public double MinWidthHeight
        {
            get => _minWidthHeight;
            set
            {
                SetProperty(ref _minWidthHeight, value);
            }
        }

        /// <summary>
        /// Serialized under the property name, as are MarkRound and the four elevation properties.
        /// </summary>
        public string MarkRectangle
        {
            get => _markRectangle;
            set => SetProperty(ref _markRectangle, value);
        }

        [XmlElement("RoundDimmensionPriority")]
        public RoundDimmensionPriority RoundDimPriority
        {
            get => _roundDimPriority;
            set
            {
                SetProperty(ref _roundDimPriority, value);
            }
        }
        [XmlElement("MinimumDiameter")]
        public double MinDiameter
        {
            get => _minDiameter;
            set
            {
                SetProperty(ref _minDiameter, value);
            }
        }
        public string MarkRound
        {
            get => _markRound;
            set => SetProperty(ref _markRound, value);
        }


        public CalculationSystem ElevationCalculationSystem
        {
            get => _elevationCalculationSystem;
            set => SetProperty(ref _elevationCalculationSystem, value);
        }
        public CalculationType ElevationCalculationType
        {
            get => _elevationCalculationType;
            set => SetProperty(ref _elevationCalculationType, value);
        }

        public CalculationSystem ElevationRoundCalculationSystem
        {
            get => _elevationRoundCalculationSystem;
            set => SetProperty(ref _elevationRoundCalculationSystem, value);
        }
        public CalculationType ElevationRoundCalculationType
        {
            get => _elevationRoundCalculationType;
            set => SetProperty(ref _elevationRoundCalculationType, value);
        }
        #endregion

        /// <summary>
        /// Конструктор, который возвращает значения по умолчанию
        /// для критериев ПЗ
        /// </summary>
        public CommonSettingsVM()
        {
        }

        /// <summary>
        /// Конструктор, который возвращает общие настройки для выбранного типа элементов
        /// </summary>
        public CommonSettingsVM(ElementCategory elementCat)
        {
            // Only the category is set; everything else keeps the field defaults.
            _elementCat = elementCat;
        }

        /// <summary>
        /// Метод, возвращающий результат проверки размеров
        /// </summary>
        public bool CheckDimensions(ElementPair cutElement)
        {
            // A null pair throws inside the try of IsDimmensionValid and so yields true.
            return IsDimmensionValid(cutElement);
        }

        /// <summary>
        /// Returns false only when an enabled minimum is not met; every other path, including a
        /// thrown exception, returns true.
        /// </summary>
        private bool IsDimmensionValid(ElementPair cutElement)
        {
            try
            {
                // Branches on ElementForm, while AssignMarkingAndElevationParameters switches on
                // CurrentElementForm.
                if (cutElement.ElementForm == OpeningShape.Rectangle)
                {
                    // A minimum equal to zero within tolerance means no limit.
                    if (!DoubleUtilities.IsDoublesEqual(MinWidthHeight, 0))
                    {
                        // The comparison is strict less-than, so a dimension exactly equal to the
                        // minimum passes. Example with minimum 100, height 150 and width 80:
                        // Height passes, while Width and Both fail.
                        switch (RectanleDimPriority)
                        {
                            case RecDimmensionPriority.Width:
                                if (cutElement.Dimentions.WidthOrInnerDiameter < MinWidthHeight)
                                    return false;
                                break;
                            case RecDimmensionPriority.Height:
                                if (cutElement.Dimentions.HeightOrOuterDiameter < MinWidthHeight)
                                    return false;
                                break;
                            case RecDimmensionPriority.Both:
                                if (cutElement.Dimentions.HeightOrOuterDiameter < MinWidthHeight || cutElement.Dimentions.WidthOrInnerDiameter < MinWidthHeight)
                                    return false;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Only the Diameter priority is checked, and any other round priority accepts
                    // every size. The comparison uses HeightOrOuterDiameter, not the actual
                    // diameter used when searching settings.
                    if (!DoubleUtilities.IsDoublesEqual(MinDiameter, 0) && RoundDimPriority == RoundDimmensionPriority.Diameter)
                    {
                        if (cutElement.Dimentions.HeightOrOuterDiameter < MinDiameter)
                            return false;
                    }
                }
            }
            catch
            {
            }
            // Reached when no rule rejected the element or when the check threw.
            return true;
        }

        /// <summary>
        /// Метод, назначающий элементу маркировку и параметры расчета отметки
        /// в соответствии с его формой
        /// </summary>
        public void AssignMarkingAndElevationParameters(ElementPair cutElement)
        {
            // A null pair is ignored.
            if (cutElement != null)
            {
                switch (cutElement.CurrentElementForm)
                {
                    case OpeningShape.Round:
                        cutElement.MarkingValue = MarkRound;
                        cutElement.ElevationSystem = ElevationRoundCalculationSystem;
                        cutElement.ElevationPosition = ElevationRoundCalculationType;
                        break;
                    case OpeningShape.Rectangle:
                        cutElement.MarkingValue = MarkRectangle;
                        cutElement.ElevationSystem = ElevationCalculationSystem;
                        cutElement.ElevationPosition = ElevationCalculationType;
                        break;
                    // Any other shape leaves the element's marking and elevation unchanged.
                    default:
                        break;
                }
            }
        }
    }
}
