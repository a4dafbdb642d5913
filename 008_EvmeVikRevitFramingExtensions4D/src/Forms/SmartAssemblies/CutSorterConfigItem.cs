/*
 * Holds a pair of position flag sets, one to include and one to exclude, and decides from them
 * whether a given position passes. A companion comparer treats two items as equal when both of
 * their sets match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EvmeVik.Utilities.EnumUtils;
using EvmeVik.WorkshopDrawings;
using AcRd = EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;

public class CutSorterConfigItemComparer : IEqualityComparer<CutSorterConfigItem>
{
    public bool Equals(CutSorterConfigItem x, CutSorterConfigItem y)
    {
        // Two nulls compare unequal here, because either null gives false.
        return x != null
               && y != null
               && x.ExcludePositions == y.ExcludePositions
               && x.IncludePositions == y.IncludePositions;
    }

    public int GetHashCode(CutSorterConfigItem obj)
    {
        // Equal items always give the same combined flags and so the same hash; unequal items
        // whose flags combine to the same value share a hash but are still told apart by Equals.
        return (obj.IncludePositions | obj.ExcludePositions).ToString().GetHashCode();
    }
}

public class CutSorterConfigItem
{
    public CutSorterConfigItem()
    {
    }

    public CutSorterConfigItem(AcRd.PositionType includePositions, AcRd.PositionType excludePositions)
    {
        _includePositions = includePositions;
        _excludePositions = excludePositions;
    }

    private AcRd.PositionType _excludePositions;
    private AcRd.PositionType _includePositions;

    public AcRd.PositionType ExcludePositions
    {
        get => _excludePositions;
        set => _excludePositions = value;
    }

    public AcRd.PositionType IncludePositions
    {
        get => _includePositions;
        set => _includePositions = value;
    }

    public bool Allow(AcRd.PositionType position)
    {
        try
        {
            // A position passes when it has at least one include flag and no exclude flag. For
            // example, with include A|B and exclude C, position A|C fails. An empty include set
            // never passes, and any exception falls through to false.
            if (IncludePositions.GetIndividualFlags().Any(x => position.Has(x))
                && ExcludePositions.GetIndividualFlags().All(x => !position.Has(x)))
                return true;
        }
        catch
        {
            // ignored
        }

        return false;
    }
}
