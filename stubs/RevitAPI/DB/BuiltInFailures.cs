// Stand-in for the Revit API: the ids of Revit's own failures (only the cut failures the code tests).
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Each id here is a random Guid made once per process, unlike Revit's fixed built-in failure
    /// ids, so ids match only within one run.
    /// </summary>
    public static class BuiltInFailures
    {
        public static class CutFailures
        {
            public static FailureDefinitionId CannotCutGeometry { get; } = New();
            public static FailureDefinitionId CantCutHostWithInstance { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOut { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOutError { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOutGen { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOutGenError { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOutGenWarn { get; } = New();
            public static FailureDefinitionId CannotCutInstanceOutWarn { get; } = New();
            public static FailureDefinitionId CutoutNotCuttingAnything { get; } = New();
            public static FailureDefinitionId HostCutoutForInsertionFailure { get; } = New();

            private static FailureDefinitionId New() => new FailureDefinitionId(Guid.NewGuid());
        }
    }
}
