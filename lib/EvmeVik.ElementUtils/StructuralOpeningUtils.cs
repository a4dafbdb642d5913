using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Utilities;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Sizes, types and positions of the openings cut for windows and doors: reading an element's
    /// width and height, finding or creating a type of that size, facing the opening like its wall
    /// and checking that it stands where the window does.
    /// </summary>
    public static class StructuralOpeningUtils
    {
        private static readonly BuiltInParameter[] WidthParameters =
        {
            BuiltInParameter.FAMILY_WIDTH_PARAM, BuiltInParameter.WINDOW_WIDTH, BuiltInParameter.DOOR_WIDTH
        };

        private static readonly BuiltInParameter[] HeightParameters =
        {
            BuiltInParameter.FAMILY_HEIGHT_PARAM, BuiltInParameter.WINDOW_HEIGHT, BuiltInParameter.DOOR_HEIGHT
        };

        private const double MillimetresPerFoot = 304.8;

        /// <summary>
        /// The width and height of a window, door or opening: its rough size first when
        /// roughFirst, else its nominal size, each read from the instance and then from its type.
        /// A size the element does not carry leaves width or height as they were.
        /// </summary>
        public static void GetDimensions(Element element, ref double width, ref double height, Document document, bool roughFirst)
        {
            if (element == null)
                return;
            Element type = (document ?? element.Document)?.GetElement(element.GetTypeId());
            double? w = ReadFirst(new[] { element, type }, SizeParameters(WidthParameters, BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM, roughFirst));
            double? h = ReadFirst(new[] { element, type }, SizeParameters(HeightParameters, BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM, roughFirst));
            if (w.HasValue)
                width = w.Value;
            if (h.HasValue)
                height = h.Value;
        }

        /// <summary>
        /// The width and height the symbol itself carries (its type parameters).
        /// </summary>
        public static void GetDimensionsSymbolDimensions(FamilySymbol symbol, ref double width, ref double height)
        {
            if (symbol == null)
                return;
            double? w = ReadFirst(new Element[] { symbol }, SizeParameters(WidthParameters, BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM, true));
            double? h = ReadFirst(new Element[] { symbol }, SizeParameters(HeightParameters, BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM, true));
            if (w.HasValue)
                width = w.Value;
            if (h.HasValue)
                height = h.Value;
        }

        /// <summary>
        /// True when the family's size is set on its types (the symbol has a width or height
        /// parameter), false when each instance carries its own size.
        /// </summary>
        public static bool IsDimensionsTypeParam(FamilySymbol symbol)
        {
            if (symbol == null)
                return false;
            return WidthParameters.Concat(HeightParameters)
                .Concat(new[] { BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM, BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM })
                .Any(p => symbol.get_Parameter(p) != null);
        }

        /// <summary>
        /// True when the symbol's size is the element's size.
        /// </summary>
        public static bool IsDimensionsEqual(FamilySymbol symbol, Element element)
        {
            if (symbol == null || element == null)
                return false;
            double symbolWidth = 0, symbolHeight = 0, width = 0, height = 0;
            GetDimensionsSymbolDimensions(symbol, ref symbolWidth, ref symbolHeight);
            GetDimensions(element, ref width, ref height, element.Document, true);
            return DoubleUtilities.IsDoublesEqual(symbolWidth, width) && DoubleUtilities.IsDoublesEqual(symbolHeight, height);
        }

        /// <summary>
        /// The family's type of this width and height; null when it has none.
        /// </summary>
        public static FamilySymbol FindFamilySymbolInFamily(Family family, double width, double height, Document document)
        {
            if (family == null)
                return null;
            document = document ?? family.Document;
            foreach (ElementId id in family.GetFamilySymbolIds())
            {
                if (!(document.GetElement(id) is FamilySymbol symbol))
                    continue;
                double symbolWidth = 0, symbolHeight = 0;
                GetDimensionsSymbolDimensions(symbol, ref symbolWidth, ref symbolHeight);
                if (DoubleUtilities.IsDoublesEqual(symbolWidth, width) && DoubleUtilities.IsDoublesEqual(symbolHeight, height))
                    return symbol;
            }
            return null;
        }

        /// <summary>
        /// As FindFamilySymbolInFamily: the type's size read through its parameters.
        /// </summary>
        public static FamilySymbol FindFamilySymbolInFamilyByApi(Family family, double width, double height, Document document)
        {
            return FindFamilySymbolInFamily(family, width, height, document);
        }

        /// <summary>
        /// A new type of the symbol's family with this width and height, named typeName or, when
        /// none is given, after the size in millimetres ("900 x 1200"); a type of that name that
        /// exists already is reused. The name is handed back in lastSymbol. Null when the symbol
        /// cannot be duplicated.
        /// </summary>
        public static FamilySymbol CreateNewType(Document document, FamilySymbol symbol, string typeName, ref string lastSymbol,
            Element source, double width, double height)
        {
            if (symbol == null)
                return null;
            document = document ?? symbol.Document;
            string name = string.IsNullOrWhiteSpace(typeName) ? SizeName(width, height) : typeName;
            FamilySymbol newSymbol = symbol.Family?.GetFamilySymbolIds()
                .Select(id => document.GetElement(id) as FamilySymbol)
                .FirstOrDefault(s => s != null && s.Name == name);
            try
            {
                if (newSymbol == null)
                    newSymbol = symbol.Duplicate(name) as FamilySymbol;
            }
            catch (Exception)
            {
                return null;
            }
            if (newSymbol == null)
                return null;
            foreach (BuiltInParameter parameter in WidthParameters.Append(BuiltInParameter.FAMILY_ROUGH_WIDTH_PARAM))
                ParameterUtilsAc.SetParameterValue(newSymbol, parameter, width);
            foreach (BuiltInParameter parameter in HeightParameters.Append(BuiltInParameter.FAMILY_ROUGH_HEIGHT_PARAM))
                ParameterUtilsAc.SetParameterValue(newSymbol, parameter, height);
            lastSymbol = name;
            return newSymbol;
        }

        /// <summary>
        /// As CreateNewType with the size-named type; the type is handed back in finalSymbol.
        /// </summary>
        public static void CreateNewTypeOfPredefinedWH(Document document, FamilySymbol symbol, double width, double height,
            ref FamilySymbol finalSymbol)
        {
            string name = null;
            finalSymbol = CreateNewType(document, symbol, null, ref name, null, width, height);
        }

        /// <summary>
        /// Turns the instance to face the way its wall does (the wall's exterior side).
        /// </summary>
        public static void FlipFacingIfNeeded(FamilyInstance instance, Wall wall)
        {
            if (instance == null || wall == null)
                return;
            if (instance.FacingOrientation.DotProduct(wall.Orientation) < 0)
                instance.flipFacing();
        }

        /// <summary>
        /// True when the opening stands at the wanted point, measured in the wall's plane (along
        /// the wall and up; across the wall the two may differ). validPosition is the move that
        /// brings the opening there, keeping its depth in the wall.
        /// </summary>
        public static bool IsValidPosition(Element opening, XYZ wantedPoint, Wall wall, out XYZ validPosition)
        {
            XYZ current = LocationUtils.GetLocationPointPoint(opening);
            validPosition = XYZ.Zero;
            if (current == null || wantedPoint == null)
                return true;
            XYZ shift = wantedPoint - current;
            if (wall != null)
            {
                XYZ normal = wall.Orientation.Normalize();
                shift -= normal * shift.DotProduct(normal);
            }
            validPosition = shift;
            return shift.GetLength() < 0.001;
        }

        /// <summary>
        /// True when one of the openings has the window's size.
        /// </summary>
        public static bool CheckIfExistsGoodOpening(Element window, List<Element> openings)
        {
            if (window == null || openings == null)
                return false;
            double width = 0, height = 0;
            GetDimensions(window, ref width, ref height, window.Document, true);
            return openings.Where(o => o != null).Any(o =>
            {
                double openingWidth = 0, openingHeight = 0;
                GetDimensions(o, ref openingWidth, ref openingHeight, o.Document, true);
                return DoubleUtilities.IsDoublesEqual(width, openingWidth) && DoubleUtilities.IsDoublesEqual(height, openingHeight);
            });
        }

        /// <summary>
        /// Removes the windows and doors nested in another family (they are cut with their parent).
        /// </summary>
        public static void FilterOutNestedWindows(List<Element> elements)
        {
            elements?.RemoveAll(e => e is FamilyInstance instance && instance.SuperComponent != null);
        }

        private static IEnumerable<BuiltInParameter> SizeParameters(BuiltInParameter[] nominal, BuiltInParameter rough, bool roughFirst)
        {
            return roughFirst ? new[] { rough }.Concat(nominal) : nominal.Append(rough);
        }

        private static double? ReadFirst(IEnumerable<Element> elements, IEnumerable<BuiltInParameter> parameters)
        {
            foreach (BuiltInParameter builtIn in parameters)
            foreach (Element element in elements.Where(e => e != null))
            {
                Parameter parameter = element.get_Parameter(builtIn);
                if (parameter != null && parameter.HasValue && parameter.StorageType == StorageType.Double && parameter.AsDouble() > 0)
                    return parameter.AsDouble();
            }
            return null;
        }

        private static string SizeName(double width, double height)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} x {1}",
                Math.Round(width * MillimetresPerFoot), Math.Round(height * MillimetresPerFoot));
        }
    }
}
