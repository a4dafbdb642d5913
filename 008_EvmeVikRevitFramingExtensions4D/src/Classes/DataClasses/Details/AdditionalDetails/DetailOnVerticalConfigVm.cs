using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.FaceBasedObjects;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails
{
    /// <summary>
    /// Builds the choices of the details-on-vertical-faces settings (detail type, stud side,
    /// plate side, origin point) and reads the chosen values back into the settings.
    /// </summary>
    public class DetailOnVerticalConfigVm
    {
        private readonly DetailOnVerticalConfig _config;

        public DetailOnVerticalConfigVm(DetailOnVerticalConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// The detail types offered are the face-hosted family types of the document, by unique
        /// id; the saved type stays chosen when the document has it, else the first one is.
        /// </summary>
        public void Init(UIDocument uiDoc, TypesFilter typesFilter)
        {
            var rp = new RuleParameterExtended
            {
                Name = "DetailType",
                Caption = FramingLocalizationUtils.GetString("globalCaptionDetailType", "Detail type"),
            };
            rp.SetDataType(typeof(string));
            var symbols = new FilteredElementCollector(uiDoc.Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => HostUtils.GetFamilyHostingBehavior(x) == FamilyHostingBehavior.Face)
                .OrderBy(x => x.FamilyName).ThenBy(x => x.Name);
            foreach (var symbol in symbols)
                rp.AddKeyValue(symbol.UniqueId, symbol.FamilyName + ": " + symbol.Name);
            rp.ValueString = rp.KeyValues?.FirstOrDefault(x => x.Key == _config.DefaultType)?.Key ?? rp.KeyValues?.FirstOrDefault()?.Key ?? "";
            _config.RP = rp;

            _config.RpStudSide = RuleParameterExtended.CreateEnumParameter("StudSide", FramingLocalizationUtils.GetString("globalCaptionStudSide", "Stud side"), _config.DefaultStudSide);
            _config.RpPlateSide = RuleParameterExtended.CreateEnumParameter("PlateSide", FramingLocalizationUtils.GetString("globalCaptionPlateSide", "Plate side"), _config.DefaultPlateSide);
            _config.RpOriginPoint = RuleParameterExtended.CreateEnumParameter("OriginPoint", FramingLocalizationUtils.GetString("globalCaptionOriginPoint", "Origin point"), _config.DefaultOriginPointType);
            UpdateDefaultStudsSides();
        }

        /// <summary>
        /// Takes the chosen sides, origin point and detail type into the settings; a choice not
        /// built yet keeps the setting as it is.
        /// </summary>
        public void UpdateDefaultStudsSides()
        {
            if (_config.RpStudSide != null)
                _config.DefaultStudSide = (OffsetFromType)Enum.Parse(typeof(OffsetFromType), _config.RpStudSide.ValueString);
            if (_config.RpPlateSide != null)
                _config.DefaultPlateSide = (InsertLocation)Enum.Parse(typeof(InsertLocation), _config.RpPlateSide.ValueString);
            if (_config.RpOriginPoint != null)
                _config.DefaultOriginPointType = (OriginPointType)Enum.Parse(typeof(OriginPointType), _config.RpOriginPoint.ValueString);

            var chosen = _config.RP?.KeyValues?.FirstOrDefault(x => x.Key == _config.RP.ValueString);
            if (chosen != null)
            {
                var names = chosen.Value.Split(new[] { ": " }, 2, StringSplitOptions.None);
                _config.TypeInfo = new CommonTypeInfoBase { TypeUID = chosen.Key, TypeFamilyName = names[0], TypeName = names.Last() };
            }
        }
    }
}
