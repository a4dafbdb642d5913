/*
 * Rewrites old stored parameter identifiers in a measure configuration to newer strings, in place.
 * Migrate walks every rule and replaces each filter's FilterByGuid, and the text-note parameter Id
 * of each measure detail's horizontal, vertical and length parts, when the old value is a key in
 * the static table. Values not in the table are left as they are. Any exception ends the walk
 * silently, so the configuration can be left partly migrated.
 */
using System;
using System.Collections.Generic;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class DimensionBuiltinFiltersMigrator
    {
        /// <summary>
        /// Keys are matched as exact strings. No replacement value is itself a key, so running
        /// Migrate twice changes nothing the second time.
        /// </summary>
        private static readonly Dictionary<string, string> _migrations =
            new Dictionary<string, string>
            {
                {"-1002500", "UNIFORMAT_CODE-Type--1--1002500"},
                {"-1002501", "UNIFORMAT_DESCRIPTION-Type--1--1002501"},
                {"-1010103", "ALL_MODEL_DESCRIPTION-Type--1--1010103"},
                {"-1140422", "KEYNOTE_PARAM-Type--1--1140422"},
                {"-1010109", "ALL_MODEL_MODEL-Type--1--1010109"},
                {"-1010105", "ALL_MODEL_TYPE_COMMENTS-Type--1--1010105"},
                {"-1001405", "WINDOW_TYPE_ID-Type--1--1001405"},
                {"-1001205", "DOOR_COST-Type--1--1001205"},
                {"-1010108", "ALL_MODEL_MANUFACTURER-Type--1--1010108"},
                {"-1010104", "ALL_MODEL_URL-Type--1--1010104"},
                {"-1001127", "DPART_MATERIAL_ID_PARAM-Instance--1--1001127"}
            };

        /// <summary>
        /// Changes the given configuration's objects directly and returns nothing. A null
        /// configuration or Rules list throws inside the try and is swallowed.
        /// </summary>
        public static void Migrate(MeasureConfiguration configuration)
        {
            try
            {
                foreach (var rule in configuration.Rules)
                {
                    if (rule != null)
                    {
                        // A rule with no CommonDetails or no Filters skips only the filter step;
                        // its measure details are still migrated below.
                        if (rule.CommonDetails?.Filters != null)
                        {
                            foreach (var filter in rule.CommonDetails.Filters.Filters)
                            {
                                // Dictionary.ContainsKey throws on a null key, so a filter with a
                                // null FilterByGuid ends the whole migration through the catch
                                // below.
                                if (filter != null && _migrations.ContainsKey(filter.FilterByGuid))
                                {
                                    filter.FilterByGuid = _migrations[filter.FilterByGuid];
                                }
                            }
                        }


                        // MeasureDetails and each detail's Horizontal, Vertical and Length parts,
                        // with their TextNoteText, must be non-null. Otherwise the exception stops
                        // the migration for all remaining rules.
                        foreach (var d in rule.MeasureDetails)
                        {
                            if (d.HorizontalDetails.TextNoteText.Parameter != null && _migrations.ContainsKey(d.HorizontalDetails.TextNoteText.Parameter.Id))
                            {
                                d.HorizontalDetails.TextNoteText.Parameter.Id = _migrations[d.HorizontalDetails.TextNoteText.Parameter.Id];
                            }
                            if (d.VerticalDetails.TextNoteText.Parameter != null && _migrations.ContainsKey(d.VerticalDetails.TextNoteText.Parameter.Id))
                            {
                                d.VerticalDetails.TextNoteText.Parameter.Id = _migrations[d.VerticalDetails.TextNoteText.Parameter.Id];
                            }
                            if (d.LengthDetails.TextNoteText.Parameter != null && _migrations.ContainsKey(d.LengthDetails.TextNoteText.Parameter.Id))
                            {
                                d.LengthDetails.TextNoteText.Parameter.Id = _migrations[d.LengthDetails.TextNoteText.Parameter.Id];
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
