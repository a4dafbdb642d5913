using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.MepUtils;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.Providers.DimensionsInfoProviders;
using EvmeVik.Revit.Extentions.MEP.Common;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Models.Pair
{
    /// <summary>
    /// Helpers over element pairs: identity (a pair is known by its PairGuid), merging lists of
    /// pairs, the data a joined opening takes from its sub pairs, coordinates between the
    /// cutting element's and the host's documents, and the grid rows of pairs.
    /// </summary>
    public static class ElementPairUtils
    {
        public static bool IsEqual(this ElementPair pair, ElementPair other)
        {
            return pair?.PairGuid != null && pair.PairGuid == other?.PairGuid;
        }

        /// <summary>
        /// True when pair is other, or one of the openings other was joined from.
        /// </summary>
        public static bool IsEqualOrSubOpening(ElementPair pair, ElementPair other)
        {
            return IsEqual(pair, other) || (other != null && other.IsJoined && other.SubElementPairs.Any(x => IsEqual(pair, x)));
        }

        /// <summary>
        /// Each new pair replaces the old entry of the same pair, or is added.
        /// </summary>
        public static void UpdateElementPairEntries(List<ElementPair> newPairs, ref List<ElementPair> oldPairs)
        {
            if (oldPairs == null)
            {
                oldPairs = new List<ElementPair>();
            }
            if (newPairs == null)
            {
                return;
            }
            foreach (ElementPair newPair in newPairs)
            {
                int index = oldPairs.FindIndex(x => IsEqual(x, newPair));
                if (index >= 0)
                {
                    oldPairs[index] = newPair;
                }
                else
                {
                    oldPairs.Add(newPair);
                }
            }
        }

        /// <summary>
        /// The pairs whose opening is still in the model once the transaction is committed: the
        /// failure handling may have deleted some.
        /// </summary>
        public static List<ElementPair> CheckPairsForInvalidAfterTransactionCommit(List<ElementPair> pairs, bool endActiveTransaction)
        {
            if (pairs == null)
            {
                return new List<ElementPair>();
            }
            return pairs.FindAll(x => x.oElement?.Document?.GetElement(x.oElement.Id) != null);
        }

        /// <summary>
        /// The grid rows of the pairs: for each, the row of its host and the row of its cutting
        /// element, both carrying the pair.
        /// </summary>
        public static List<ElementInfoCS> ConvertElementPairsToElementInfoCSList(this List<ElementPair> pairs, Document doc)
        {
            List<ElementInfoCS> result = new List<ElementInfoCS>();
            foreach (ElementPair pair in pairs ?? new List<ElementPair>())
            {
                ElementInfoCS host = GetPairsHostElementInfo(pair);
                if (host != null)
                {
                    result.Add(host);
                }
                ElementInfoCS cutting = GetPairsCuttingElementInfo(pair);
                if (cutting != null)
                {
                    result.Add(cutting);
                }
            }
            return result;
        }

        /// <summary>
        /// The row of the pair's cutting element: its opening once it is placed, else the cutting
        /// element itself; null when neither is in the model.
        /// </summary>
        public static ElementInfoCS GetPairsCuttingElementInfo(ElementPair pair)
        {
            Element element = pair.oElement ?? pair.CuttingElement?.oElement;
            if (element == null)
            {
                return null;
            }
            return new ElementInfoCS(element, true) { AdditionalData = pair, AdditionalElement = pair.CuttingElement };
        }

        /// <summary>
        /// The row of the pair's host; null when the host is not in the model.
        /// </summary>
        public static ElementInfoCS GetPairsHostElementInfo(ElementPair pair)
        {
            if (pair.HostElement?.oElement == null)
            {
                return null;
            }
            return new ElementInfoCS(pair.HostElement.oElement, true) { AdditionalData = pair, AdditionalElement = pair.HostElement };
        }

        /// <summary>
        /// The insulation of the cutting element: the thickness of the insulation on it, 0 when it
        /// has none.
        /// </summary>
        public static void FillInsulationThicness(this ElementPair pair, Element cutElement)
        {
            FillInsulationThicness(pair?.CuttingElement, cutElement);
        }

        public static void FillInsulationThicness(CuttingElement cuttingElement, Element cutElement)
        {
            if (cuttingElement != null && cutElement != null)
            {
                cuttingElement.InsulationThickness = cutElement.GetInsullationThickness();
            }
        }

        /// <summary>
        /// The opening takes the size of the cutting element, and its form: round for a round
        /// profile, a rectangle otherwise.
        /// </summary>
        public static void FillDimmensionsAndElementForm(ElementPair pair)
        {
            Element element = pair?.CuttingElement?.oElement;
            if (element == null)
            {
                return;
            }
            ConnectorProfileType shape = HangersManager.GetShape(element, false);
            pair.ElementForm = shape == ConnectorProfileType.Round ? OpeningShape.Round : OpeningShape.Rectangle;
            pair.CurrentElementForm = pair.ElementForm;
            pair.Dimentions = new DimensionsInfoProvider(null).Provide(pair.CuttingElement);
        }

        /// <summary>
        /// The system data of a joined opening: the distinct values of its sub pairs, joined with
        /// ", ".
        /// </summary>
        public static void CollectMepSystemsData(List<ElementPair> subPairs, ElementPair pair)
        {
            if (CollectionUtils.IsNullOrEmptyIList(subPairs) || pair?.CuttingElement == null)
            {
                return;
            }
            List<CuttingElement> elements = subPairs.Select(x => x.CuttingElement).Where(x => x != null).ToList();
            pair.CuttingElement.SystemName = JoinDistinct(elements.Select(x => x.SystemName));
            pair.CuttingElement.SystemTypeName = JoinDistinct(elements.Select(x => x.SystemTypeName));
            pair.CuttingElement.SystemClassification = JoinDistinct(elements.Select(x => x.SystemClassification));
            pair.CuttingElement.ServiceType = JoinDistinct(elements.Select(x => x.ServiceType));
        }

        private static string JoinDistinct(IEnumerable<string> values)
        {
            return string.Join(", ", values.Where(x => !string.IsNullOrEmpty(x)).Distinct());
        }

        /// <summary>
        /// A joined opening keeps the elevation system and position its sub pairs share; when they
        /// differ, it keeps its own.
        /// </summary>
        public static void DefineElevetionCalculationSystemAndTypeBySubPairs(ElementPair pair, List<ElementPair> subPairs)
        {
            if (CollectionUtils.IsNullOrEmptyIList(subPairs))
            {
                return;
            }
            if (subPairs.All(x => x.ElevationSystem == subPairs[0].ElevationSystem))
            {
                pair.ElevationSystem = subPairs[0].ElevationSystem;
            }
            if (subPairs.All(x => x.ElevationPosition == subPairs[0].ElevationPosition))
            {
                pair.ElevationPosition = subPairs[0].ElevationPosition;
            }
        }

        /// <summary>
        /// The export parameters every pair has with the same value.
        /// </summary>
        public static List<ParameterInfo> GetCommonExportParameters(List<ElementPair> pairs)
        {
            List<List<ParameterInfo>> all = pairs?.Select(x => x.CuttingElement?.ExportParameters ?? new List<ParameterInfo>()).ToList();
            if (CollectionUtils.IsNullOrEmptyIList(all))
            {
                return new List<ParameterInfo>();
            }
            return all[0].Where(p => all.All(list => list.Any(o => o.Name == p.Name && o.Value == p.Value))).ToList();
        }

        /// <summary>
        /// From the cutting element's document to the host's: through the cutting element's link
        /// instance into the project, then back through the host's link instance.
        /// </summary>
        private static Transform GetCuttingTransform(ElementPair pair)
        {
            return pair.CuttingElement?.DocInfo?.LinkDocInst?.GetTransform() ?? Transform.Identity;
        }

        private static Transform GetHostInverseTransform(ElementPair pair)
        {
            return (pair.HostElement?.DocInfo?.LinkDocInst?.GetTransform() ?? Transform.Identity).Inverse;
        }

        public static XYZ GetPointTransformedHostCoordinates(ElementPair pair, XYZ point)
        {
            return point == null ? null : GetHostInverseTransform(pair).OfPoint(GetCuttingTransform(pair).OfPoint(point));
        }

        public static XYZ GetTransformeHostCoordinates(ElementPair pair, XYZ vector)
        {
            return vector == null ? null : GetHostInverseTransform(pair).OfVector(GetCuttingTransform(pair).OfVector(vector));
        }

        public static Curve GetTransformeLcToHostCoordinates(ElementPair pair, Curve curve)
        {
            return curve?.CreateTransformed(GetCuttingTransform(pair)).CreateTransformed(GetHostInverseTransform(pair));
        }

        /// <summary>
        /// A rectangular opening is turned about its facing so that its hand runs along the width
        /// vector of the cutting element.
        /// </summary>
        public static void CorrectRotationForOpeningIfNeeded(this ElementPair pair)
        {
            FamilyInstance opening = pair?.oElement as FamilyInstance;
            XYZ width = pair?.WidthVector?.XYZ;
            if (opening == null || width == null || width.IsZeroLength())
            {
                return;
            }
            XYZ axis = opening.FacingOrientation;
            double angle = opening.HandOrientation.AngleOnPlaneTo(width, axis);
            if (Math.Abs(angle) < 1e-6 || Math.Abs(angle - Math.PI) < 1e-6 || Math.Abs(angle - 2 * Math.PI) < 1e-6)
            {
                return;
            }
            XYZ origin = (opening.Location as LocationPoint)?.Point ?? XYZ.Zero;
            ElementTransformUtils.RotateElement(opening.Document, opening.Id, Line.CreateUnbound(origin, axis), angle);
        }

        /// <summary>
        /// A cutting element from an IFC model is known by its IFC GUID.
        /// </summary>
        public static void SetIsIfcElement(ElementPair pair)
        {
            if (pair?.CuttingElement != null)
            {
                pair.CuttingElement.IsIFCElement = !string.IsNullOrEmpty(pair.CuttingElement.IFC_GUID);
            }
        }
    }
}
