using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.MepUtils;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.Extentions.MEP.DuctAccesories
{
    /// <summary>
    /// Placing duct accessories (e.g. fire dampers) on ducts. An accessory's flow runs along its
    /// X axis (hand orientation) and its Z axis is its height direction.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Places the accessory on the duct at the point, along the duct and turned like its
        /// section. Placing it breaks the duct: mepCurveAfterSplit is the piece beyond it.
        /// </summary>
        public static FamilyInstance InsertAccesory(Document doc, FamilySymbol familySymbol, XYZ point, MEPCurve mepCurve, ref MEPCurve mepCurveAfterSplit)
        {
            if (doc == null || familySymbol == null || point == null || mepCurve == null)
                return null;
            FamilyInstance accessory = doc.Create.NewFamilyInstance(point, familySymbol, mepCurve, null, StructuralType.NonStructural);
            if (accessory == null)
                return null;
            if (mepCurve.Location is LocationCurve locationCurve)
            {
                XYZ direction = (locationCurve.Curve.GetEndPoint(1) - locationCurve.Curve.GetEndPoint(0)).Normalize();
                RotateAccesoryByMepCurveVectors(doc, accessory, point, mepCurve.GetMepCurveWHVectorsByPositiveDirection(), direction);
            }
            CorrectPosition(doc, accessory, point);
            mepCurveAfterSplit = ConnectorUtils.GetConnectors(accessory).SelectMany(c => c.AllRefs.Cast<Connector>())
                .Select(c => c.Owner).OfType<MEPCurve>().FirstOrDefault(c => c.Id != mepCurve.Id) ?? mepCurveAfterSplit;
            return accessory;
        }

        /// <summary>
        /// Moves the accessory so that the middle between its connectors (its location point when
        /// it has fewer than two) is at the point.
        /// </summary>
        public static void CorrectPosition(Document doc, FamilyInstance accessory, XYZ point)
        {
            List<Connector> connectors = ConnectorUtils.GetConnectors(accessory);
            XYZ current = connectors != null && connectors.Count >= 2
                ? (connectors[0].Origin + connectors[1].Origin) / 2
                : (accessory.Location as LocationPoint)?.Point;
            if (current == null || current.IsAlmostEqualTo(point))
                return;
            ElementTransformUtils.MoveElement(doc, accessory.Id, point - current);
        }

        /// <summary>
        /// Turns the accessory about the point so that its X axis runs along direction and its Z
        /// axis along the height vector of the duct's section.
        /// </summary>
        public static void RotateAccesoryByMepCurveVectors(Document doc, FamilyInstance accessory, XYZ point, MepCurveWHVectors vectors, XYZ direction)
        {
            if (direction == null || direction.IsZeroLength())
                return;
            direction = direction.Normalize();
            XYZ hand = accessory.GetTransform().BasisX;
            XYZ axis = hand.CrossProduct(direction);
            if (!axis.IsZeroLength())
                Rotate(doc, accessory, point, axis, hand.AngleTo(direction));
            else if (hand.DotProduct(direction) < 0)
                Rotate(doc, accessory, point, accessory.GetTransform().BasisZ, Math.PI);

            if (vectors == null || vectors.HeigthVector == null)
                return;
            XYZ target = vectors.HeigthVector - direction * vectors.HeigthVector.DotProduct(direction);
            XYZ up = accessory.GetTransform().BasisZ;
            if (target.IsZeroLength())
                return;
            target = target.Normalize();
            double angle = Math.Atan2(up.CrossProduct(target).DotProduct(direction), up.DotProduct(target));
            if (Math.Abs(angle) > 1e-9)
                Rotate(doc, accessory, point, direction, angle);
        }

        /// <summary>
        /// True when, with the accessory moved to the mean point along moveDirection, the duct
        /// still reaches at least minDistanceFromAxisToPoint beyond the mean point in that
        /// direction.
        /// </summary>
        public static bool CheckIfPipeWillStillHaveSomeDistanceAfterDamperMove(Line ductLine, XYZ meanPoint, XYZ moveDirection, double minDistanceFromAxisToPoint)
        {
            if (ductLine == null || meanPoint == null || moveDirection == null)
                return false;
            double reach = new[] { ductLine.GetEndPoint(0), ductLine.GetEndPoint(1) }
                .Max(x => (x - meanPoint).DotProduct(moveDirection.Normalize()));
            return reach > minDistanceFromAxisToPoint || Math.Abs(reach - minDistanceFromAxisToPoint) < 1e-9;
        }

        private static void Rotate(Document doc, FamilyInstance accessory, XYZ point, XYZ axis, double angle)
        {
            ElementTransformUtils.RotateElement(doc, accessory.Id, Line.CreateBound(point, point + axis.Normalize()), angle);
        }
    }
}
