using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Prism.Events;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel
{
    /// <summary>
    /// The settings block of one kind of plate (top or bottom plate, top cover, bottom pad, on
    /// non-sloped or sloped edges): the member type its block is framed with, and the plate cut
    /// type row the blocks of a page share.
    /// </summary>
    public class PlateBlockVm
    {
        public const string PlateTypeParameterName = "rulePlateType";

        private readonly StudType _plateType;
        private readonly PlateSettings _settings;
        private BeamTypesCahce _beamCache;

        public PlateBlockVm(StudType plateType, PlateSettings settings, Document doc, TypesFilter typesFilter, bool extendEndsEnabled, bool newFormulasEnabled, IEventAggregator eventAggregator)
        {
            _plateType = plateType;
            _settings = settings;
        }

        public string DisplayName { get; set; }

        public string TAG { get; set; }

        public bool IsVisible { get; set; } = true;

        public ObservableCollectionEx<RuleParameterExtended> RuleParameters { get; } = new ObservableCollectionEx<RuleParameterExtended>();

        /// <summary>
        /// The type row offers the document's member types, the block's first member type chosen.
        /// </summary>
        public void CreateRuleParameters(BeamTypesCahce beamCache, ConfigurationType ct, StructuralMaterialType mt, RuleParameterExtended platePlateCutTypeParameter)
        {
            _beamCache = beamCache;
            RuleParameters.Clear();
            var typeRow = new RuleParameterExtended
            {
                Name = PlateTypeParameterName,
                Caption = StudTypeUtilities.GetEnumName(_plateType, ct, mt),
            };
            foreach (FamilySymbol symbol in beamCache?.Types ?? Enumerable.Empty<FamilySymbol>())
            {
                typeRow.AddKeyValue(symbol.UniqueId, symbol.FamilyName + ": " + symbol.Name);
            }
            typeRow.ValueString = _settings.GetFirstCommonTypeInfoBase()?.TypeUID ?? "";
            typeRow.SetDataType(typeof(string));
            RuleParameters.Add(typeRow);
            if (platePlateCutTypeParameter != null)
            {
                RuleParameters.Add(platePlateCutTypeParameter);
            }
        }

        /// <summary>
        /// Every member of the block takes the chosen type; a block not yet set up gets one member.
        /// A type no longer in the document leaves the block as it is.
        /// </summary>
        public void UpdateFromRuleParameters()
        {
            string uid = RuleParameters.FirstOrDefault(x => x.Name == PlateTypeParameterName)?.GetValueString();
            FamilySymbol symbol = _beamCache?.Types.FirstOrDefault(x => x.UniqueId == uid);
            if (symbol == null)
            {
                return;
            }
            if (_settings.Block == null)
            {
                _settings.Block = new CustomConnectionBase();
            }
            if (_settings.Block.Definition.Items.Count == 0)
            {
                _settings.Block.Definition.Items.Add(new CustomJoinItemWithType());
            }
            foreach (CustomJoinItemWithType item in _settings.Block.Definition.Items)
            {
                item.TypeDefinition = new SerializedType { TypeName = symbol.Name, TypeFamilyName = symbol.FamilyName, TypeUID = symbol.UniqueId };
            }
        }
    }
}
