/*
 * Turns an HTML interference report into pairs and counts: the HTML parser sorts the report into
 * read, not-found and not-supported pairs, the pairs parser splits the read ones further, and a
 * new model analyzer gets the project's existing pairs plus the valid pairs as its read pairs.
 * ToString puts the counts into one localized message, so it expects an instance built by Read.
 */
using System.Collections.Generic;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.PairsParsing;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.HtmlParser;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HtmlInterferenceReader
{
    /// <summary>
    /// What an HTML interference report gives: the model data (the pairs already in the project
    /// and the valid pairs read) and the pairs left out, by reason.
    /// </summary>
    public class InterferenceReportReadResult
    {
        public ModelDataAnalyzer ModelData { get; private set; }

        /// <summary>
        /// Read sets this to the parser's list, or to an empty one when the parser leaves it null,
        /// so ToString can count it.
        /// </summary>
        public List<ElementPair> NotFoundElements { get; private set; } = new List<ElementPair>();

        public List<ElementPair> NotSupportedElements { get; private set; } = new List<ElementPair>();

        public PairsParsingResult ParsingResult { get; private set; }

        /// <summary>
        /// Reads the report's pairs, fills them from the model and keeps the valid ones as the
        /// read pairs.
        /// </summary>
        public static InterferenceReportReadResult Read(CoBimCoreManager coCore, MepHtmlParser htmlParser, NewPairsParser pairsParser, string filePath)
        {
            InterferenceReportReadResult result = new InterferenceReportReadResult();
            List<ElementPair> read = new List<ElementPair>();
            List<ElementPair> notFound = new List<ElementPair>();
            List<ElementPair> notSupported = new List<ElementPair>();
            // The parser fills the three lists through ref; the ?? guards below cover it setting
            // any of them to null.
            htmlParser.ReadHtml(ref read, filePath, ref notFound, ref notSupported);
            result.NotFoundElements = notFound ?? new List<ElementPair>();
            result.NotSupportedElements = notSupported ?? new List<ElementPair>();
            result.ParsingResult = pairsParser.Provide(read ?? new List<ElementPair>());
            result.ModelData = new ModelDataAnalyzer(coCore);
            result.ModelData.ExtractExistingPairsFromDocument();
            result.ModelData.ReadPairs = result.ParsingResult.ValidPairs;
            return result;
        }

        public override string ToString()
        {
            // The not-supported count adds two sources, the elements the HTML parser rejected and
            // those the pairs parser rejected; for example, 2 and 3 show as 5.
            return string.Format(Ac.Mui.Localization.GetString("messageInterferenceReport", "Valid pairs: {0}\nElements not found: {1}\nElements not supported: {2}\nIntersections not found: {3}\nIntersections not supported: {4}"),
                ParsingResult.ValidPairs.Count,
                NotFoundElements.Count,
                NotSupportedElements.Count + ParsingResult.NotSupportedElements.Count,
                ParsingResult.IntersectionNotFound.Count,
                ParsingResult.NotSupportedIntersection.Count);
        }
    }
}
