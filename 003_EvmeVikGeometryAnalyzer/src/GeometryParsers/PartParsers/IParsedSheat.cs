/*
 * Extends IParsedElement with a profile contour given as vectors, corner points given by a frame,
 * and a settable list of the cuts on the element.
 */
using System.Collections.Generic;
using EvmeVik.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using EvmeVik.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using GeometryAnalyzer;

namespace EvmeVik.GeometryAnalyzer.GeometryParsers.PartParsers
{
    public interface IParsedSheat : IParsedElement
    {
        ProfileByVectors ProfileContour { get; set; }
        BoundaryPointsByFrame CornerPoints { get; set; }
        List<ICut> Cuts { get; set; }
    }
}
