/*
 * Dimensions Revit elements in the active view from the faces of their geometry. MeasureElements
 * walks the given elements, asks the builder for each one's rule, picks the rule's details by how
 * the element lies in the view (GetViewType), and calls AddDimensions per direction; that step and
 * MeasureElement both end in Dimension, which builds one Measurement from the first and last
 * reference and hands it to the dimensioner. Bounds and Corners give the extent of the element in
 * host coordinates, which sets where the dimension line stands. The view and document come from
 * providers on each call, not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// Dimensions elements in the active view by their faces: the width across the view's right
    /// direction and the height across its up direction, each from the outermost faces, on the
    /// side the rule asks for.
    /// </summary>
    public class ElementMeasurerGeneric
    {
        /// <summary>
        /// Distance of a dimension line from the element it measures, in feet.
        /// </summary>
        public const double DimensionOffset = 1.0;

        /// <summary>
        /// Builds the dimensioner and the providers from the UI document, so the view is the active
        /// view whenever a provider is read.
        /// </summary>
        public ElementMeasurerGeneric(UIDocument uiDocument)
            : this(new Measurer(uiDocument.ActiveView), new Dimensioner(uiDocument.Document.Create),
                new ActiveViewProvider(uiDocument), new QuickProvider<Document>(uiDocument.Document))
        {
        }

        public ElementMeasurerGeneric(IMeasurer measurer, IDimensioner dimensioner, IProvider<View> viewProvider, IProvider<Document> documentProvider)
        {
            Dimensioner = dimensioner;
            ViewProvider = viewProvider;
            DocumentProvider = documentProvider;
        }

        public IDimensioner Dimensioner { get; }

        public IProvider<View> ViewProvider { get; }

        public IProvider<Document> DocumentProvider { get; }

        /// <summary>
        /// The element's width below it and its height on its left, in the dimensioner's type.
        /// </summary>
        public IList<Dimension> MeasureElement(Element element, ElementMeasureRule rule)
        {
            // Linked elements get a LinkedElementWithFaceMeasure, other elements a plain face
            // measure; see CreateMeasure.
            ElementWithFaceMeasure measure = CreateMeasure(new ElementOrLinkedElement(element, DocumentProvider.Provide()));
            var dimensions = new List<Dimension>();
            // farSide false puts the width below the element (lowest along up) and the height on
            // its left (lowest along right); level 1 keeps it one offset from the box.
            dimensions.AddRange(Dimension(measure.HorizontalReferences, Bounds(measure), true, false, 1));
            dimensions.AddRange(Dimension(measure.VerticalReferences, Bounds(measure), false, false, 1));
            return dimensions;
        }

        /// <summary>
        /// Each element is dimensioned by the rule the builder gives it, in the details of the way
        /// it lies in the view; then the totals the manager asks for span all of them. The text of
        /// a details' note is written beside its dimension, and its tag type tags the element.
        /// </summary>
        public IList<Dimension> MeasureElements(IEnumerable<ElementOrLinkedElement> elements, ElementMeasureBuilder elementMeasureBuilder,
            MeasurementManager measurementManager, SmartDimensionsAvailableParametersProvider parameterProvider,
            out IList<TextNote> textNotes, out IList<IndependentTag> tags,
            bool withCutDimensions, bool withModelDimensions, bool withCutOpeningDimensions, bool moveOutIntersectedTexts)
        {
            var dimensions = new List<Dimension>();
            textNotes = new List<TextNote>();
            tags = new List<IndependentTag>();
            var measured = new List<ElementWithFaceMeasure>();
            View view = ViewProvider.Provide();
            foreach (ElementOrLinkedElement element in elements)
            {
                // An element with no rule is skipped entirely and is also left out of the totals.
                MeasureRule rule = elementMeasureBuilder.GetRule(element.Instance);
                if (rule == null)
                    continue;
                ElementWithFaceMeasure measure = CreateMeasure(element);
                measured.Add(measure);
                // An element whose rule has no details for its view type is still kept in
                // measured, so it counts toward the totals though it gets no dimension of its own.
                MeasureDetails details = rule.MeasureDetails.FirstOrDefault(d => d.ViewType == GetViewType(element, view));
                if (details == null)
                    continue;
                // A horizontal dimension goes on the far (upper) side only when the details ask
                // for Top; a vertical one on the far side only for Right.
                if (details.HorizontalDetails.Measure)
                    AddDimensions(details.HorizontalDetails, measure.HorizontalReferences, measure, true,
                        details.HorizontalDetails.HorizontalDimensionSide == VerticalDirection.Top, dimensions, textNotes);
                if (details.VerticalDetails.Measure)
                    AddDimensions(details.VerticalDetails, measure.VerticalReferences, measure, false,
                        details.VerticalDetails.VerticalDimensionSide == HorizontalDirection.Right, dimensions, textNotes);
                // TypeId returns null for an empty id or an id with no element, so the pattern
                // fails and no tag is made; elements from a link are never tagged.
                if (TypeId(details.TagType.Id) is ElementId tagTypeId && element.LinkedInstance == null)
                    tags.Add(IndependentTag.Create(view.Document, tagTypeId, view.Id, new Reference(element.Instance), false,
                        TagOrientation.Horizontal, Center(element.Instance, view)));
            }
            // Totals are made after the loop because they need every measure collected first.
            dimensions.AddRange(measurementManager.CreateTotals(measured, this));
            return dimensions;
        }

        /// <summary>
        /// How the element lies in the view: its location line across the view (Horizontal),
        /// upward (Vertical), into it (Section) or otherwise (Diagonal); an element without a
        /// location line counts as Vertical.
        /// </summary>
        public static ElementViewType GetViewType(ElementOrLinkedElement element, View view)
        {
            // Elements with no location, a point location or a curved location all fall into
            // Vertical here.
            if (!(element.Instance.Location is LocationCurve location) || !(location.Curve is Line line))
                return ElementViewType.Vertical;
            XYZ direction = element.TransformVectorFromLinkedIfNeeded(line.Direction);
            // Comparing the absolute dot product with 1 accepts both senses of a direction: a line
            // along the right direction or against it is Horizontal. The tolerance is 1e-6, and
            // the checks run in order, so the first axis matched wins.
            if (Math.Abs(Math.Abs(direction.DotProduct(view.RightDirection)) - 1) < 1e-6)
                return ElementViewType.Horizontal;
            if (Math.Abs(Math.Abs(direction.DotProduct(view.UpDirection)) - 1) < 1e-6)
                return ElementViewType.Vertical;
            if (Math.Abs(Math.Abs(direction.DotProduct(view.ViewDirection)) - 1) < 1e-6)
                return ElementViewType.Section;
            return ElementViewType.Diagonal;
        }

        /// <summary>
        /// A dimension through the outermost of the references, along the view's right direction
        /// (horizontal) or up direction, beyond the measured elements on the chosen side by the
        /// offset times the level (totals stand further out than single elements).
        /// </summary>
        internal IList<Dimension> Dimension(IList<Tuple<double, Reference>> references, BoundingBoxXYZ box, bool horizontal, bool farSide, int level)
        {
            // With fewer than two references there is nothing to span, so no dimension is made.
            if (references.Count < 2)
                return new List<Dimension>();
            View view = ViewProvider.Provide();
            XYZ along = horizontal ? view.RightDirection : view.UpDirection;
            XYZ across = horizontal ? view.UpDirection : view.RightDirection;
            // Corners are projected one by one because the box's axes need not match the view's.
            // Example: corners spanning 2 to 5 along across, farSide false, level 1 gives side = 2
            // - 1 = 1; farSide true gives 5 + 1 = 6.
            double side = farSide
                ? Corners(box).Max(c => c.DotProduct(across)) + DimensionOffset * level
                : Corners(box).Min(c => c.DotProduct(across)) - DimensionOffset * level;
            // Removes box.Min's parts along across and along, keeping only its depth in the view,
            // then places the line at the chosen side. With references at 3 and 7 along, the line
            // runs from origin + 3·along to origin + 7·along, four feet long.
            XYZ origin = box.Min - across * box.Min.DotProduct(across) - along * box.Min.DotProduct(along) + across * side;
            var measurement = new Measurement
            {
                MeasureLine = Line.CreateBound(origin + along * references.First().Item1, origin + along * references.Last().Item1),
                Direction = along,
            };
            // Only the first and last entries are referenced, so any references between them are
            // not dimensioned here.
            measurement.References.Append(references.First().Item2);
            measurement.References.Append(references.Last().Item2);
            return Dimensioner.CreateDimension(view, measurement);
        }

        private void AddDimensions(MeasurementDetails details, IList<Tuple<double, Reference>> references, ElementWithFaceMeasure measure,
            bool horizontal, bool farSide, List<Dimension> dimensions, IList<TextNote> textNotes)
        {
            Document document = DocumentProvider.Provide();
            // The details' dimension type is set only for this call and the previous type put back
            // afterwards, so later dimensions keep the dimensioner's own type. If no DimensionType
            // matches the id, the previous one is used.
            DimensionType previous = Dimensioner.DimensionType;
            Dimensioner.DimensionType = document.GetElement(details.DimensionType.Id ?? "") as DimensionType ?? previous;
            IList<Dimension> created = Dimension(references, Bounds(measure), horizontal, farSide, 1);
            Dimensioner.DimensionType = previous;
            dimensions.AddRange(created);
            // Without note text, no text note is made.
            if (string.IsNullOrEmpty(details.TextNoteText?.Text))
                return;
            // Each note sits at the middle of its dimension's curve (normalized parameter 0.5) and
            // uses the first text note type the collector finds, or the invalid id when the
            // document has none.
            foreach (Dimension dimension in created)
                textNotes.Add(TextNote.Create(document, ViewProvider.Provide().Id, dimension.Curve.Evaluate(0.5, true), details.TextNoteText.Text,
                    new FilteredElementCollector(document).OfClass(typeof(TextNoteType)).FirstElement()?.Id ?? ElementId.InvalidElementId));
        }

        /// <summary>
        /// Resolves a unique id to an element id in the current document; null means no type was
        /// chosen or none was found.
        /// </summary>
        private ElementId TypeId(string uniqueId) =>
            string.IsNullOrEmpty(uniqueId) ? null : DocumentProvider.Provide().GetElement(uniqueId)?.Id;

        private ElementWithFaceMeasure CreateMeasure(ElementOrLinkedElement element)
        {
            View view = ViewProvider.Provide();
            return element.LinkedInstance == null
                ? new ElementWithFaceMeasure(element, Faces, view.RightDirection, view.UpDirection, true)
                : new LinkedElementWithFaceMeasure(element, Faces, view.RightDirection, view.UpDirection);
        }

        private static ICollection<FaceAndTransfom> Faces(Element element)
        {
            // References are computed so that the faces found can be used as dimension references.
            GeometryElement geometry = element.get_Geometry(new Options { ComputeReferences = true });
            if (geometry == null)
                return new List<FaceAndTransfom>();
            // Only solids lying directly in the geometry are read, each with an identity
            // transform; geometry nested in instances is not expanded.
            return geometry.OfType<Solid>().SelectMany(s => s.Faces.Cast<Face>())
                .Select(f => new FaceAndTransfom(f, Transform.Identity)).ToList();
        }

        private static XYZ Center(Element element, View view)
        {
            // The centre of the element's box in this view is where its tag is placed.
            BoundingBoxXYZ box = element.get_BoundingBox(view);
            return (box.Min + box.Max) / 2;
        }

        /// <summary>
        /// The element's box in the open model.
        /// </summary>
        internal static BoundingBoxXYZ Bounds(ElementMeasure measure)
        {
            // The box is read in the element's own document and then moved into host coordinates,
            // so it matches the view when the element comes from a link.
            BoundingBoxXYZ box = measure.Element.Instance.get_BoundingBox(null);
            XYZ a = measure.Element.TransformPointFromLinkedIfNeeded(box.Min);
            XYZ b = measure.Element.TransformPointFromLinkedIfNeeded(box.Max);
            // A transform can leave a corner no longer lowest on every axis; both corners are
            // passed by reference to be put in order before the new box is built.
            BoundingBoxUtils.FixBBoxMinMax(ref a, ref b);
            return new BoundingBoxXYZ { Min = a, Max = b };
        }

        private static IEnumerable<XYZ> Corners(BoundingBoxXYZ box)
        {
            // Yields all eight corners so that projecting them onto any direction gives the box's
            // true extent.
            foreach (double x in new[] { box.Min.X, box.Max.X })
            foreach (double y in new[] { box.Min.Y, box.Max.Y })
            foreach (double z in new[] { box.Min.Z, box.Max.Z })
                yield return new XYZ(x, y, z);
        }
    }
}
