/*
 * Identifies a pair by GUID and Id, holds its inserted and calculated insertion points, and
 * compares as IEquatable with other IPair values.
 */
using System;
using EvmeVik.ElementUtils.StorageClasses;

namespace EvmeVik.Revit.CutOpeningPro.Models.Interfaces;

public interface IPair : IEquatable<IPair>
{
    string GUID { get; set; }

    int Id { get; set; }

    XYZPoint InsertedPoint { get; set; }

    XYZPoint CalculatedInsertPoint { get; set; }
}
