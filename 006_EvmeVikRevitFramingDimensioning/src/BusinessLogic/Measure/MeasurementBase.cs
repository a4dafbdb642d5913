/*
 * Holds the data for one dimension measurement: the line it runs along, its direction, a category,
 * a tag and the Revit references it measures between, plus a keyed set of extra references. The
 * constructor fills the collections and direction, so callers can add to them right away;
 * MeasureLine has no initial value and must be set before MoveTo.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure
{
    using System.Collections.Generic;

    using Autodesk.Revit.DB;

    using EvmeVik.Geometry.Extensions;
    using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;

    public class MeasurementBase
    {
        #region Constructors

        public MeasurementBase()
        {
            // Because the setters are virtual, any override in a derived class runs here, before
            // that class's own constructor body.
            this.Initialize();
        }

        #endregion

        #region Public Properties

        public XYZ RealMeasurementDirectionInSlopedStrFraming { get; set; }

        public XYZ PerpendicularToRealMeasurementDirectionInSlopedStrFraming { get; set; }

        public bool FlipDimension { get; set; }

        public virtual Line MeasureLine { get; set; }

        public virtual ReferenceArray References { get; set; }
        
        public virtual Dictionary<string, Reference> DuplicateReferences { get; set; }

        public virtual XYZ Direction { get; set; }

        public MeasurementCategory MeasurementCategoryType { get; set; }

        public string Tag { get; set; }

        #endregion

        #region Public Methods

        public virtual void MoveTo(XYZ point)
        {
            // Replaces MeasureLine with the line that the extension returns.
            this.MeasureLine = this.MeasureLine.MoveTo(point);
        }

        public bool IsSlopedStrFraming()
        {
            // Only the Sloped category counts.
            return this.MeasurementCategoryType == MeasurementCategory.Sloped;
        }
        
        #endregion

        #region Private Methods

        private void Initialize()
        {
            this.References = new ReferenceArray();
            this.DuplicateReferences = new Dictionary<string, Reference>();
            // Direction starts as the zero vector, not null, until a caller sets it.
            this.Direction = XYZ.Zero;
        }

        #endregion
    }
}
