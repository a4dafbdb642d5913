using System;
using System.Collections.Generic;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// The grouping of a rule's measurements and the groups it may choose from.
    /// </summary>
    public class GroupingViewModel : BindableBase
    {
        private GroupingConfiguration _groupingConfig;
        private List<DisplayModel> _availableGroups = new List<DisplayModel>();

        public GroupingConfiguration GroupingConfig
        {
            get => _groupingConfig;
            private set => SetProperty(ref _groupingConfig, value);
        }

        public List<DisplayModel> AvailableGroups
        {
            get => _availableGroups;
            private set => SetProperty(ref _availableGroups, value);
        }

        /// <summary>
        /// Shows another grouping: the groups are those of the rule's category, passed through the
        /// modifier when there is one.
        /// </summary>
        public void ChangeGroupingConfig(GroupingConfiguration groupingConfig, IGetRepositoryWithCategoryAndId<DisplayModel> groupRepository,
            int category, Func<List<DisplayModel>, List<DisplayModel>> groupsModifier)
        {
            List<DisplayModel> groups = groupRepository.GetForCatagory(category);
            AvailableGroups = groupsModifier == null ? groups : groupsModifier(groups);
            GroupingConfig = groupingConfig;
        }
    }
}
