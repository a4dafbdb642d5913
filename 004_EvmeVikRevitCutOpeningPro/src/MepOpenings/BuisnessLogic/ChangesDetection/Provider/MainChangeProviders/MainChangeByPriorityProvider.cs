/*
 * Reduces a list of detected element change types to one change type by testing for each type in a
 * fixed priority order and returning the first one present. Deletion and a missing structural host
 * or cutting element come first, then a host change and Unjoin. These are followed by opening
 * type, depth, and combined or separate position and size changes. Form, cut offset, system data,
 * elevation and identity data come last. When nothing in the list matches, or the helper reports
 * the list null or empty, the result is None.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MainChangeProviders
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls.
    /// </summary>
    public class MainChangeByPriorityProvider : IValueProvider<List<ElementChangeType>, ElementChangeType>
    {
        public ElementChangeType Provide(List<ElementChangeType> changes)
        {
            // None is the fallback result, and any input value that no branch below tests for is
            // ignored.
            var change = ElementChangeType.None;
            if (!changes.IsNullOrEmptyIList())
            {
                // The order of these checks is the priority: a list holding both ChangeHost and
                // Delete yields Delete, because each branch returns as soon as its type is
                // present.
                if (changes.Any(x => x == ElementChangeType.Delete))
                {
                    change = ElementChangeType.Delete;
                    return change;
                }
                if (changes.Any(x => x == ElementChangeType.NotFoundStructuralHost))
                {
                    change = ElementChangeType.NotFoundStructuralHost;
                    return change;
                }
                if (changes.Any(x => x == ElementChangeType.CuttingElementNotFound))
                {
                    change = ElementChangeType.CuttingElementNotFound;
                    return change;
                }
                if (changes.Any(x => x == ElementChangeType.ChangeHost))
                {
                    change = ElementChangeType.ChangeHost;
                    return change;
                }
                if (!changes.IsNullOrEmptyIList())
                {
                    // Unjoin outranks every type-, depth-, geometry- and data-related change
                    // tested after it.
                    if (changes.Any(x => x == ElementChangeType.Unjoin))
                    {
                        change = ElementChangeType.Unjoin;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangedOpeningType))
                    {
                        change = ElementChangeType.ChangedOpeningType;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangeDepth))
                    {
                        change = ElementChangeType.ChangeDepth;
                        return change;
                    }
                    // && binds tighter than ||, so this reads (a dimension change of either kind
                    // AND a position change) OR an explicit ChangePositionSize. For example,
                    // {ChangeDimension, ChangePosition} yields ChangePositionSize, while
                    // {ChangeDimension} alone falls through to the ChangeDimension check further
                    // down.
                    if (changes.Any(x => x == ElementChangeType.ChangeDimension ||
                                         x == ElementChangeType.CuttingElementChangedDimensions)
                        && changes.Any(x => x == ElementChangeType.ChangePosition)
                        || changes.Any(x => x == ElementChangeType.ChangePositionSize))
                    {
                        change = ElementChangeType.ChangePositionSize;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangePosition))
                    {
                        change = ElementChangeType.ChangePosition;
                        return change;
                    }
                    // Reached only when no ChangePosition is present, e.g.
                    // {CuttingElementChangedDimensions} alone; with a position change as well, the
                    // combined case above would already have returned ChangePositionSize.
                    if (changes.Any(x => x == ElementChangeType.CuttingElementChangedDimensions))
                    {
                        change = ElementChangeType.CuttingElementChangedDimensions;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.CuttingElementChangedPosition))
                    {
                        change = ElementChangeType.CuttingElementChangedPosition;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangeDimension))
                    {
                        change = ElementChangeType.ChangeDimension;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangeForm))
                    {
                        change = ElementChangeType.ChangeForm;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangeCutOffset))
                    {
                        change = ElementChangeType.ChangeCutOffset;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangedSystemType))
                    {
                        change = ElementChangeType.ChangedSystemType;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangedSystemName))
                    {
                        change = ElementChangeType.ChangedSystemName;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangedSystemClassification))
                    {
                        change = ElementChangeType.ChangedSystemClassification;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangedServiceType))
                    {
                        change = ElementChangeType.ChangedServiceType;
                        return change;
                    }
                    if (changes.Any(x => x == ElementChangeType.ChangeElevation))
                    {
                        change = ElementChangeType.ChangeElevation;
                        return change;
                    }
                    // This is the lowest priority, and unlike the branches above it does not
                    // return here but falls through to the common return with the value it set.
                    if (changes.Any(x => x == ElementChangeType.IdentityDataParameterValue))
                    {
                        change = ElementChangeType.IdentityDataParameterValue;
                    }
                }
            }

            // Here change is None for a null or empty list or no match, or
            // IdentityDataParameterValue from the last check.
            return change;
        }
    }
}
