/*
 * Holds the settings of one smart-tag rule: the model category or group it targets, one details
 * entry per element view type, and the tag families offered to those details. Construction and the
 * TaggingDetails setter fill each entry's horizontal and vertical position choices, dropping the
 * by-host option for groups other than 1, 2 and 3. SetTagTypes loads the tag types for the rule's
 * category or group and puts a none entry first. Static helpers map a model category to the tag
 * categories used for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.CollectionExtensions;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using Ac.Mui;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    public class TaggingRule : IRuleTaggingMeasure
    {
        /// <summary>
        /// Tag categories this rule type handles, in the same order as the results of
        /// GetCategoryTagFromCategory, ending with its two-entry default.
        /// </summary>
        public static List<BuiltInCategory> SmartTagsSupportedCategories = new List<BuiltInCategory>
        {
            BuiltInCategory.OST_DuctTags,
            BuiltInCategory.OST_StructuralFramingTags,
            BuiltInCategory.OST_WallTags,
            (BuiltInCategory)(-2000270),
            BuiltInCategory.OST_WindowTags,
            BuiltInCategory.OST_DoorTags,
            BuiltInCategory.OST_StructuralColumnTags,
            BuiltInCategory.OST_PipeTags,
            BuiltInCategory.OST_CableTrayTags,
            BuiltInCategory.OST_ConduitTags,
            BuiltInCategory.OST_DuctFittingTags,
            BuiltInCategory.OST_PipeFittingTags,
            BuiltInCategory.OST_ConduitFittingTags,
            BuiltInCategory.OST_CableTrayFittingTags,
            BuiltInCategory.OST_StructuralFoundationTags,
            BuiltInCategory.OST_FloorTags,
            BuiltInCategory.OST_RoomTags,
            BuiltInCategory.OST_AssemblyTags,
            BuiltInCategory.OST_StairsTags,
            BuiltInCategory.OST_RebarTags,
            BuiltInCategory.OST_GenericModelTags,
            (BuiltInCategory)(-2009040),
            BuiltInCategory.OST_GenericModelTags
        };


        /// <summary>
        /// Null until the first non-null assignment, which triggers filling of the position
        /// choices.
        /// </summary>
        private TaggingDetails[] _taggingDetails;

        /// <summary>
        /// Set by the initializer and then replaced by Initialize, so every constructor ends with a
        /// freshly generated ID.
        /// </summary>
        public Guid ID { get; set; } = Guid.NewGuid();

        public TaggingRule(
            ElementViewType[] elementViewTypes,
            int category = -1,
            int groupId = -1)
        {
            // The details are assigned while GroupId is still its default 0, so this first fill
            // drops PositionByHost; Initialize below refills the choices once Category and GroupId
            // hold the passed values.
            TaggingDetails = elementViewTypes.Select(v => new TaggingDetails
                { ViewType = v }).ToArray();
            Category = category;
            GroupId = groupId;
            // Must run after Category is set, because CommonSettings is built from it; with the
            // default category the settings get -1.
            Initialize();
        }

        public string Name { get; set; }

        public int Category { get; set; } = -1;

        public int GroupId { get; set; }

        public bool IsPointBased { get; set; }

        public bool IsPointBaseDetails()
        {
            // True for GroupId 1, 11 and 3, one more group than IsPointFaceBasedRule accepts.
            return IsPointFaceBasedRule() || GroupId == 3;
        }

        public CommonSettings CommonSettings { get; set; }

        public TaggingDetails[] TaggingDetails
        {
            get => _taggingDetails;
            set
            {
                // Only the first non-null assignment fills the position choices; later assignments
                // store the array as given. With the parameterless constructor, set GroupId before
                // TaggingDetails, since the filter reads GroupId at that moment.
                if (_taggingDetails == null && value != null)
                {
                    _taggingDetails = value;
                    InitComboboxPreferredPstValues();
                    return;
                }

                _taggingDetails = value;
            }
        }

        /// <summary>
        /// TaggingDetails must be set; Count on a null array throws.
        /// </summary>
        public int DetailsCount => this.TaggingDetails.Count();

        /// <summary>
        /// Leaves TaggingDetails null, so Initialize builds CommonSettings for category -1 and
        /// fills no position choices.
        /// </summary>
        public TaggingRule() => Initialize();

        public bool HasAnyTagFamilySet()
        {
            // A GUID of -1 marks the none entry that SetTagTypes puts first, so this is true when
            // any detail has picked a real tag family.
            return TaggingDetails.Any(x => x.TaggingTemplate.TaggingGUID.GUID != "-1");
        }

        public void SetTagTypes()
        {
            List<GuidAndName> list = null;
            // A set Category wins over GroupId, so the group branches run only with Category at
            // -1. For example, Category -1 with GroupId 6 joins three category lookups in that
            // order, while an unmatched group falls to the last branch and looks up -1.
            if (Category != -1)
            {
                list = TaggingRepository.GetTagTypes(Category);
            }
            else if (GroupId == 4)
            {
                list = TaggingRepository.GetTagTypes(-2001330);
            }
            else if (GroupId == 1)
            {
                list = TaggingRepository.GetTagTypes(Category);
                list.AddRange(TaggingRepository.GetTagTypes(-2001320));
            }
            else if (GroupId == 6)
            {
                list = TaggingRepository.GetTagTypes(-2001320);
                list.AddRange(TaggingRepository.GetTagTypes(-2000151));
                list.AddRange(TaggingRepository.GetTagTypes(-2009030));
            }
            else
            {
                list = TaggingRepository.GetTagTypes(Category);
            }

            // The none entry with GUID -1 goes first. The same list object is then given to every
            // detail, and only after all details have it does each check its tag family against
            // the document.
            list.Insert(0, new GuidAndName("-1", Localization.GetString("cNone")));
            TaggingDetails.ForEachExt(x => x.TaggingTemplate.AllTemplates = list);
            TaggingDetails.ForEachExt(x =>
                x.TaggingTemplate.SetAndCheckIfTagFamilyIdMismatchOnDocument());
        }

        private void Initialize()
        {
            ID = Guid.NewGuid();
            CommonSettings = new CommonSettings(Category);
            InitComboboxPreferredPstValues();
        }

        private void InitComboboxPreferredPstValues()
        {
            if (TaggingDetails != null)
            {
                // Maps every enum value to its localized description for the position choices.
                var listHorValues =
                    ((TagginRulePositionHorizontal[])Enum.GetValues(typeof(TagginRulePositionHorizontal)))
                    .Cast<TagginRulePositionHorizontal>().ToDictionary<TagginRulePositionHorizontal,
                        TagginRulePositionHorizontal, string>(t => t,
                        t => t.GetLocalizationKeyDescription());

                var listVertValues =
                    ((TagginRulePositionVertical[])Enum.GetValues(typeof(TagginRulePositionVertical)))
                    .Cast<TagginRulePositionVertical>().ToDictionary<TagginRulePositionVertical,
                        TagginRulePositionVertical, string>(t => t,
                        t => t.GetLocalizationKeyDescription());

                // PositionByHost is offered only to groups 1, 2 and 3; GroupId 4, or the default
                // 0, gets both lists without it.
                if (GroupId != 1 && GroupId != 2 && GroupId != 3)
                {
                    listHorValues.Remove(TagginRulePositionHorizontal.PositionByHost);
                    listVertValues.Remove(TagginRulePositionVertical.PositionByHost);
                }

                // Every detail receives the same two dictionary objects, so changing one detail's
                // list changes them all.
                TaggingDetails.ForEachExt(x =>
                    x.PreferredPosition.TagginRulePositionHorizontalValues = listHorValues);
                TaggingDetails.ForEachExt(x => x.PreferredPosition.TagginRulePositionVerticalValues = listVertValues);
            }
        }

        public static BuiltInCategory[] GetCategoryTagFromCategory(int category)
        {
            BuiltInCategory[] array = null;
            // Each listed model category maps to its single tag category, so OST_Walls gives
            // OST_WallTags alone; any other value, -1 included, gets the two-entry default.
            switch ((BuiltInCategory)category)
            {
                case BuiltInCategory.OST_DuctCurves:
                    array = new[] { BuiltInCategory.OST_DuctTags };
                    break;
                case BuiltInCategory.OST_StructuralFraming:
                    array = new[] { BuiltInCategory.OST_StructuralFramingTags };
                    break;
                case BuiltInCategory.OST_Walls:
                    array = new[] { BuiltInCategory.OST_WallTags };
                    break;
                case (BuiltInCategory)(-2000269):
                    array = new[] { (BuiltInCategory)(-2000270) };
                    break;
                case BuiltInCategory.OST_Windows:
                    array = new[] { BuiltInCategory.OST_WindowTags };
                    break;
                case BuiltInCategory.OST_Doors:
                    array = new[] { BuiltInCategory.OST_DoorTags };
                    break;
                case BuiltInCategory.OST_StructuralColumns:
                    array = new[] { BuiltInCategory.OST_StructuralColumnTags };
                    break;
                case BuiltInCategory.OST_PipeCurves:
                    array = new[] { BuiltInCategory.OST_PipeTags };
                    break;
                case BuiltInCategory.OST_CableTray:
                    array = new[] { BuiltInCategory.OST_CableTrayTags };
                    break;
                case BuiltInCategory.OST_Conduit:
                    array = new[] { BuiltInCategory.OST_ConduitTags };
                    break;
                case BuiltInCategory.OST_DuctFitting:
                    array = new[] { BuiltInCategory.OST_DuctFittingTags };
                    break;
                case BuiltInCategory.OST_PipeFitting:
                    array = new[] { BuiltInCategory.OST_PipeFittingTags };
                    break;
                case BuiltInCategory.OST_ConduitFitting:
                    array = new[] { BuiltInCategory.OST_ConduitFittingTags };
                    break;
                case BuiltInCategory.OST_CableTrayFitting:
                    array = new[] { BuiltInCategory.OST_CableTrayFittingTags };
                    break;
                case BuiltInCategory.OST_StructuralFoundation:
                    array = new[] { BuiltInCategory.OST_StructuralFoundationTags };
                    break;
                case BuiltInCategory.OST_Floors:
                    array = new[] { BuiltInCategory.OST_FloorTags };
                    break;
                case BuiltInCategory.OST_Rooms:
                    array = new[] { BuiltInCategory.OST_RoomTags };
                    break;
                case BuiltInCategory.OST_Assemblies:
                    array = new[] { BuiltInCategory.OST_AssemblyTags };
                    break;
                case BuiltInCategory.OST_Stairs:
                    array = new[] { BuiltInCategory.OST_StairsTags };
                    break;
                case BuiltInCategory.OST_Rebar:
                    array = new[] { BuiltInCategory.OST_RebarTags };
                    break;
                case BuiltInCategory.OST_GenericModel:
                    array = new[] { BuiltInCategory.OST_GenericModelTags };
                    break;
                default:
                    array = new[]
                    {
                        (BuiltInCategory)(-2009040),
                        BuiltInCategory.OST_GenericModelTags
                    };
                    break;
            }

            return array;
        }

        public bool IsPointFaceBasedRule()
        {
            // IsPointBaseDetails also calls this, so changing these groups changes that check too.
            return GroupId == 1 || GroupId == 11;
        }
    }
}
