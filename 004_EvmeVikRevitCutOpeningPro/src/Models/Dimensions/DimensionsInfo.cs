/*
 * Holds the sizes of an opening or of the elements it is made for, serialized to XML, and picks
 * which size counts in comparisons. Dim1 and Dim2 carry the data under the XML names
 * HeightOrOuterDiameter and WidthOrInnerDiameter, and the same-named properties are unserialized
 * aliases for them.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.Models.Dimensions
{
    public class DimensionsInfo
    {
        public DimensionsSource Source;

        [XmlIgnore]
        public double HeightOrOuterDiameter
        {
            get { return Dim1; }
            set { Dim1 = value; }
        }

        [XmlIgnore]
        public double WidthOrInnerDiameter
        {
            get { return Dim2; }
            set { Dim2 = value; }
        }
        [XmlElement("HeightOrOuterDiameter")]
        public double Dim1;
        [XmlElement("WidthOrInnerDiameter")]
        public double Dim2;
        public double Thickness;

        [XmlElement("OuterDiameter")]
        public double DimOD;
        public double Depth { get; set; }
        public bool PartialDepthCutout { get; set; }

        /// <summary>
        /// Fitting-based sources return the larger of the two sizes, so 0.5 and 0.8 give 0.8.
        /// Otherwise DimOD is used when it is nonzero and either Dim1 is zero or SizeBy is Outer.
        /// For example, with Dim1 0.3 and DimOD 0.4, Outer gives 0.4 and any other SizeBy gives
        /// 0.3.
        /// </summary>
        [XmlIgnore]
        public double ActualHeightOrOuterDiameter
        {
            get
            {
                if (Source == DimensionsSource.Fitting ||
                    Source == DimensionsSource.CombinedFittingsWithMepCurves
                    )
                {
                    //long story short: fitting-based openings are always compared by their real dimensions, not outer sizes, etc.
                    return new System.Collections.Generic.List<double>() { HeightOrOuterDiameter, WidthOrInnerDiameter }.Max();
                }
                else
                {
                    if (HeightOrOuterDiameter.IsDoublesEqual(0) || SizeBy == OpeningSizeBy.Outer)
                    {
                        if (!DimOD.IsDoublesEqual(0))
                        {
                            return DimOD;
                        }
                    }

                    return HeightOrOuterDiameter;
                }
            }
        }

        /// <summary>
        /// Defaults to Outer, which makes ActualHeightOrOuterDiameter prefer a nonzero DimOD.
        /// </summary>
        [XmlElement("OpeningSizeBy")]
        public OpeningSizeBy SizeBy = OpeningSizeBy.Outer;

        public DimensionsInfo()
        {

        }

        /// <summary>
        /// A null argument leaves the matching value at 0, and DimOD, Depth and SizeBy keep their
        /// defaults.
        /// </summary>
        public DimensionsInfo(double? heightOrDiameter, double? widthOrOuterDiameter, double? thickness, DimensionsSource dimensionsSource)
        {
            if (heightOrDiameter != null) HeightOrOuterDiameter = (double)heightOrDiameter;
            if (widthOrOuterDiameter != null) WidthOrInnerDiameter = (double)widthOrOuterDiameter;
            if (thickness != null) Thickness = (double)thickness;
            Source = dimensionsSource;
        }

        /// <summary>
        /// Compares only Dim1, Dim2 and DimOD through IsDoublesEqual. Thickness, Depth, Source and
        /// SizeBy are ignored, and a null other gives false.
        /// </summary>
        public bool AreEqualBySizes(DimensionsInfo other)
        {
            if (
                other != null &&
                this.HeightOrOuterDiameter.IsDoublesEqual(other.HeightOrOuterDiameter) &&
                this.WidthOrInnerDiameter.IsDoublesEqual(other.WidthOrInnerDiameter) &&
                this.DimOD.IsDoublesEqual(other.DimOD)
                )
                return true;

            return false;
        }
    }
}
