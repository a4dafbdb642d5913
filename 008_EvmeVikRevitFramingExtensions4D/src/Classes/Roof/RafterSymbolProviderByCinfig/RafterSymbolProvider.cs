/*
 * Picks the Revit element type for a rafter from an insertion config, reading the girder or
 * sleeper type UID according to the beam kind fixed at construction and looking it up in the held
 * document. Every failure path yields null instead of throwing.
 */
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection;
using EvmeVik.ElementUtils;
using Autodesk.Revit.DB;


namespace EvmeVik.Revit.FramingExtensions4D.Classes.Roof.RafterSymbolProviderByCinfig
{
    public class RafterSymbolProvider : IValueProvider<RafterInsertionConfig, ElementType>
    {
        private DocumentContainer _docH;
        private RoofBeamType _beamType;

        public RafterSymbolProvider(
            DocumentContainer docH,
            RoofBeamType beamType)
        {
            _docH = docH;
            _beamType = beamType;
        }

        public ElementType Provide(RafterInsertionConfig config)
        {
            try
            {
                // A null config or a null inner Config skips the lookup and falls through to null.
                if (config?.Config != null)
                {
                    switch (_beamType)
                    {
                        case RoofBeamType.GIRDER:
                            // A missing GirderType passes a null UID; the as cast gives null for a
                            // non-ElementType result.
                            return CollectorUtils.GetElement(_docH.Doc, 
                                config.Config.GirderType?.TypeUID) as ElementType;
                        case RoofBeamType.SLEEPER:
                            return CollectorUtils.GetElement(_docH.Doc, 
                                config.Config.SleeperType?.TypeUID) as ElementType;
                        // Beam kinds other than girder and sleeper have no configured type.
                        default:
                            return null;
                    }
                }
            }
            catch
            {

            }

            // Reached for missing config and after any exception from the lookup is swallowed.
            return null;
        }
    }
}
