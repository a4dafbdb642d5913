using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// A rule as one node of the configuration tree. A node may hold several rules of the same
    /// kind; they are its inner rules and the node's own model is the first of them.
    /// </summary>
    public class MeasureRuleWrapper : ModelWrapper<MeasureRule>
    {
        private IEnumerable<MeasureDetailsWrapper> _measureDetails;

        public MeasureRuleWrapper(MeasureRule model) : base(model)
        {
            _measureDetails = model.MeasureDetails.Select(d => new MeasureDetailsWrapper(d)).ToList();
            NearDetails = model.MeasureNearDetails == null ? null : new MeasureNearDetailsWrapper(model.MeasureNearDetails);
            CommonMeasureDetails = new CommonMeasureDetailsWrapper(model.CommonDetails);
        }

        public MeasureRuleWrapper(IList<MeasureRule> rules) : this(rules.First())
        {
            if (rules.Count > 1)
                InnerMeasureRules = rules.Select(r => new MeasureRuleWrapper(r)).ToList();
        }

        public List<MeasureRuleWrapper> InnerMeasureRules { get; set; }

        public int Category => Model.Category;

        public bool IsPointBased => Model.IsPointBased;

        public MainTextNoteSettings GeneralTextNoteSettings => Model.GeneralTextNoteSettings;

        public CommonMeasureDetailsWrapper CommonMeasureDetails { get; }

        public MeasureNearDetailsWrapper NearDetails { get; }

        /// <summary>
        /// Setting a new order writes it to the rule.
        /// </summary>
        public IEnumerable<MeasureDetailsWrapper> MeasureDetails
        {
            get => _measureDetails;
            set
            {
                _measureDetails = value;
                Model.MeasureDetails = value.Select(d => d.Model).ToArray();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Adds a rule to the node; a node of one rule becomes a node of several.
        /// </summary>
        public void AddRule(MeasureRule rule)
        {
            if (!IsNestedRule())
                InnerMeasureRules = new List<MeasureRuleWrapper> { new MeasureRuleWrapper(Model) };
            InnerMeasureRules.Add(new MeasureRuleWrapper(rule));
        }

        public void RemoveRule(MeasureRule rule)
        {
            InnerMeasureRules?.RemoveAll(r => r.Model == rule);
        }

        public bool IsNestedRule() => InnerMeasureRules?.Any() == true;

        /// <summary>
        /// The rules of the node, in their order.
        /// </summary>
        public IEnumerable<MeasureRule> GetRules() =>
            IsNestedRule() ? InnerMeasureRules.Select(r => r.Model) : new[] { Model };
    }
}
