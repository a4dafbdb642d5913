/*
 * Defines a serializable measuring rule: identity, category and group ids, text note and common
 * settings, and one MeasureDetails per available view type plus a nearest-element entry.
 * XmlInclude lets XmlSerializer write and read RebarMeasureRule through this type. The Is…
 * predicates classify the rule by fixed GroupId and Category values, and HasAnyMeasure reports
 * whether any view asks for a measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.CollectionExtensions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    [XmlInclude(typeof(RebarMeasureRule))]
    public class MeasureRule : IRuleTaggingMeasure
    {
        /// <summary>
        /// Without arguments, every ElementViewType value gets a details entry. XmlSerializer also
        /// needs this parameterless constructor.
        /// </summary>
        public MeasureRule()
            : this(Enum.GetValues(typeof(ElementViewType)).Cast<ElementViewType>())
        {
        }

        public MeasureRule(IEnumerable<ElementViewType> availableViews)
        {
            Initialize(availableViews);

            // -1 marks category and group as not set, and no GroupId check below matches -1.
            Category = -1;
            GroupId = -1;
        }

        public Guid ID { get; set; }

        public string Name { get; set; }

        public int Category { get; set; }

        public int GroupId { get; set; }

        public bool IsPointBased { get; set; }

        public MainTextNoteSettings GeneralTextNoteSettings { get; set; }

        public CommonMeasureDetails CommonDetails { get; set; }

        public MeasureDetails[] MeasureDetails { get; set; }
        public MeasureNearDetailsDetails MeasureNearDetails { get; set; }

        public int DetailsCount => MeasureDetails.Count();

        public bool HasAnyMeasure()
        {
            // A view counts if any of its three directions has Measure set. If MeasureNearDetails
            // is null, only the per-view entries decide.
            var has = MeasureDetails.Any(m => m.HorizontalDetails.Measure || m.VerticalDetails.Measure || m.LengthDetails.Measure);
            var hasNearest = MeasureNearDetails?.HorizontalDetails.Measure == true || MeasureNearDetails?.VerticalDetails?.Measure == true;
            return has || hasNearest;
        }

        private void Initialize(IEnumerable<ElementViewType> availableViews)
        {
            // Each new rule gets a fresh Guid, which deserialization can overwrite through the
            // setter.
            ID = Guid.NewGuid();
            CommonDetails = new CommonMeasureDetails();
            MeasureDetails = availableViews.Select(v => new MeasureDetails { ViewType = v }).ToArray();

            MeasureNearDetails = new MeasureNearDetailsDetails()
            {
                ViewType = ElementViewType.NearestElement
            };

            // Diagonal views measure length on both sides by default, with the Left and Right
            // flags combined.
            MeasureDetails.Where(m => m.ViewType == ElementViewType.Diagonal).ForEachExt(m =>
            {
                m.LengthDetails.MeasurementsSide = Model.Enumerations.MeasureSide.Left | Model.Enumerations.MeasureSide.Right;
            });
            GeneralTextNoteSettings = new MainTextNoteSettings();
        }

        public bool IsPointFaceBasedRule()
        {
            return GroupId == 1 ||
                   GroupId == 11;
        }

        public bool IsColumnCategory()
        {
            return GroupId == 4;
        }

        /// <summary>
        /// Extends the point-face groups 1 and 11 with group 3.
        /// </summary>
        public bool IsPointBaseDetails()
        {
            return IsPointFaceBasedRule() || GroupId == 3;
        }

        public bool IsStrMaterialFiterVisible()
        {
            return (GroupId == 1) ||
                   (GroupId == 3) ||
                   (GroupId == 2) ||
                   (GroupId == 4) ||
                   (Category == -2001320);
        }

        public bool IsFrontInViewFilterVisible()
        {
            return (GroupId == 1) ||
                   (GroupId == 3);
        }

        public bool IsLineBased()
        {
            return GroupId == 6;
        }

        /// <summary>
        /// True when the category is in the factory's list, when IsStrMaterialFiterVisible holds,
        /// or when the rule is line based.
        /// </summary>
        public bool IsFamilyInstaceBasedCategory()
        {
            return
                CategoryUtils.IsCategoryOneOf(
                    Category,
                    DefaultMeasureConfigurationFactory.SmartDimensionsFamilyInstaceCategories) ||
                IsStrMaterialFiterVisible() ||
                IsLineBased();
        }

        /// <summary>
        /// Both the category and the group must match.
        /// </summary>
        public bool IsPartOpenings()
        {
            return Category == -2000269 && GroupId == -99;
        }
    }
}
