/*
 * Holds frame host validation output: general results, compound structure layer results, area
 * report lines and a summary. LeaveOnlyInvalidResults swaps the two result lists for new lists
 * holding only failed entries, and leaves the area report and summary as they are.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost.AreaReport;
using EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost.View;
using EvmeVik.CollectionExtensions;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost
{
    public class ValidationResultsModel
    {
        public void LeaveOnlyInvalidResults()
        {
            ValidationResults = ValidationResults
                .Where(r => !r.IsValid)
                .ToList();

            // Failed layer results are also cut to one per element Id, so an element with several
            // failing layers appears only once.
            CompoundStructureValidationResults =
                CompoundStructureValidationResults
                    .Where(r => !r.IsValid)
                    .DistinctByExt(x => x.Element.Id)
                    .ToList();
        }

        public List<ValidationResult> ValidationResults = new List<ValidationResult>();
        public List<CompoundStructureLayerValidationResult> CompoundStructureValidationResults = new List<CompoundStructureLayerValidationResult>();
        public List<AreaReportLine> AreaReportItems = new List<AreaReportLine>();
        public ValidationSummaryInfo Summary = new ValidationSummaryInfo();
    }
}
