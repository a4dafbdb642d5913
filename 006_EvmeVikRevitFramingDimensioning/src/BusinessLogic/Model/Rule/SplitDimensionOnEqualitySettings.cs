/*
 * Splits multi-segment Revit dimensions wherever the segment length changes, so that runs of equal
 * segments get their own dimension. GetEqualSegments groups a dimension's references into runs of
 * consecutive equal segment values. SplitByEquality turns runs long enough for
 * MinimumNumberOfEqualSegmentsToSplit into separate dimensions and merges the shorter runs between
 * them into combined dimensions. It then deletes the original. Each original is handled in its own
 * sub-transaction, which is rolled back if any new dimension has minus segments, so the original
 * then stays unchanged. Since Revit sub-transactions need an open transaction, callers must have
 * one running.
 */
using EvmeVik.ElementUtils;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class SplitDimensionOnEqualitySettings
    {
        /// <summary>
        /// Integer-cast built-in parameter that is set to 2 on new dimensions whose segments all
        /// compare equal.
        /// </summary>
        private const BuiltInParameter EqualityDisplayParameter = (BuiltInParameter)(-1004514);

        public SplitDimensionOnEqualitySettings()
        {
        }

        public bool SplitDimensionsOnEquality { get; set; }
        public bool UseEqualityFormula { get; set; }

        /// <summary>
        /// Counted in segments, not references. A group of n references spans n−1 segments, so the
        /// default of 2 needs a group of at least 3 references.
        /// </summary>
        public int MinimumNumberOfEqualSegmentsToSplit { get; set; } = 2;

        /// <summary>
        /// Returns only the dimensions created and committed here. Dimensions left unsplit are not
        /// included, so the list is empty when nothing was split.
        /// </summary>
        public static List<Dimension> SplitByEquality(List<Dimension> dims, Autodesk.Revit.DB.View v, SplitDimensionOnEqualitySettings settings)
        {
            List<Dimension> res = new List<Dimension>();
            try
            {
                foreach (Dimension dim in dims)
                {
                    // An exception on one dimension is swallowed here so that the next dimension
                    // is still processed. The finally block below has already undone that
                    // dimension's partial work.
                    try
                    {
                        DimensionType _dimType = dim.DimensionType;
                        // At least two segments are always required, even when the minimum setting
                        // is 0 or 1.
                        if (dim?.Segments != null && dim.NumberOfSegments >= 2 && dim.NumberOfSegments >= settings.MinimumNumberOfEqualSegmentsToSplit)
                        {
                            // One sub-transaction per original dimension, so rejecting one split
                            // undoes only that dimension's new elements and deletion.
                            SubTransaction Stran = Extentions.Utilities.SubTransactionUtilities.Start(v.Document);
                            // Marks where this dimension's additions begin in res, so the finally
                            // block can remove exactly them after a rollback.
                            int resCountBefore = res.Count;
                            try
                            {
                                List<ReferenceArray> _groups = GetEqualSegments(dim);

                                // If no run is long enough, nothing is created, the original is
                                // kept, and the empty sub-transaction is committed below.
                                if (_groups.Any(x => x.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit))
                                {
                                    bool HasMinus = false;
                                    Line l = dim.Curve as Line;
                                    // _RefArray gathers the references of runs too short to split
                                    // on their own. AddedRefs tracks them so that a boundary
                                    // reference shared by neighbouring runs is appended only once.
                                    ReferenceArray _RefArray = new ReferenceArray();
                                    List<Reference> AddedRefs = new List<Reference>();
                                    foreach (var group in _groups)
                                    {
                                        if (group.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit)
                                        {
                                            Dimension newDim;
                                            if (_dimType != null)
                                            {
                                                // The new dimension lies on the original's line and
                                                // keeps the original's dimension type when there is
                                                // one.
                                                newDim = v.Document.Create.NewDimension(v, l, group, _dimType);
                                            }
                                            else
                                            {
                                                newDim = v.Document.Create.NewDimension(v, l, group);
                                            }

                                            // A minus segment in any new dimension ends the loop,
                                            // and the rollback below discards every dimension made
                                            // for this original.
                                            if (newDim.HasMinusSegments())
                                            {
                                                HasMinus = true;
                                                break;
                                            }
                                            if (newDim != null && dim.NumberOfSegments >= settings.MinimumNumberOfEqualSegmentsToSplit)
                                            {
                                                res.Add(newDim);
                                                if (DimensionUtilities.AreDimesionSegmentsEqual(newDim))
                                                {
                                                    newDim.SetParameterValue(EqualityDisplayParameter, 2);
                                                }
                                            }

                                            // Short runs gathered before this qualifying run
                                            // become one combined dimension, and then the
                                            // accumulator resets. In the 10,10,10,5 example from
                                            // GetEqualSegments with a minimum of 2, the 10s become
                                            // one dimension and r3–r4 is left for the trailing
                                            // block.
                                            if (_RefArray.Size > 1)
                                            {
                                                Dimension _addedDim = null;
                                                try
                                                {
                                                    if (_dimType != null)
                                                    {
                                                        _addedDim = v.Document.Create.NewDimension(v, l, _RefArray, _dimType);
                                                    }
                                                    else
                                                    {
                                                        _addedDim = v.Document.Create.NewDimension(v, l, _RefArray);
                                                    }

                                                    if (_addedDim.HasMinusSegments())
                                                    {
                                                        HasMinus = true;
                                                        break;
                                                    }
                                                    if (_addedDim != null)
                                                    {
                                                        res.Add(_addedDim);
                                                    }
                                                }
                                                catch
                                                {

                                                }

                                                _RefArray = new ReferenceArray();
                                                AddedRefs = new List<Reference>();
                                            }
                                        }
                                        else
                                        {
                                            // References are compared by their stable
                                            // representation strings, so the shared boundary
                                            // reference between two adjacent short runs is kept
                                            // once.
                                            foreach (Reference r in group)
                                            {
                                                if (!AddedRefs.Any(x => x.ConvertToStableRepresentation(v.Document) == r.ConvertToStableRepresentation(v.Document)))
                                                {
                                                    _RefArray.Append(r);
                                                    AddedRefs.Add(r);
                                                }
                                            }

                                        }

                                    }


                                    if (HasMinus)
                                    {
                                        Extentions.Utilities.SubTransactionUtilities.RollBack(Stran);
                                        continue;
                                    }


                                    // Short runs after the last qualifying run are gathered into
                                    // one final dimension, provided they give at least two
                                    // references.
                                    if (_RefArray.Size > 1)
                                    {
                                        Dimension _addedDim = null;
                                        try
                                        {
                                            if (_dimType == null)
                                            {
                                                _addedDim = v.Document.Create.NewDimension(v, l, _RefArray);
                                            }
                                            else
                                            {
                                                _addedDim = v.Document.Create.NewDimension(v, l, _RefArray, _dimType);
                                            }
                                        }
                                        catch
                                        {

                                        }

                                        if (_addedDim.HasMinusSegments())
                                        {
                                            HasMinus = true;
                                        }
                                        else if (_addedDim != null)
                                        {
                                            res.Add(_addedDim);
                                        }
                                    }

                                    if (HasMinus)
                                    {
                                        Extentions.Utilities.SubTransactionUtilities.RollBack(Stran);
                                        continue;
                                    }

                                    // The original is deleted only after every replacement
                                    // succeeded. The deletion commits or rolls back together with
                                    // the new dimensions.
                                    DocumentUtils.DeleteElement(dim);
                                }
                                Extentions.Utilities.SubTransactionUtilities.Commit(Stran);
                            }
                            finally
                            {
                                // Rolls back a sub-transaction left open by an exception.
                                if (Stran != null && Stran.GetStatus() == TransactionStatus.Started)
                                {
                                    Extentions.Utilities.SubTransactionUtilities.RollBack(Stran);
                                }
                                // Dimensions made in a rolled-back sub-transaction no longer exist,
                                // so they are not returned.
                                if (Stran != null && Stran.GetStatus() == TransactionStatus.RolledBack)
                                {
                                    res.RemoveRange(resCountBefore, res.Count - resCountBefore);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }

                }

            }
            catch
            {

            }

            return res;
        }


        /// <summary>
        /// Groups references into runs of equal consecutive segment values, comparing with
        /// DoubleUtilities.IsDoublesEqual. Two neighbouring runs share their boundary reference.
        /// Example: segments 10,10,10,5 with references r0–r4 give [r0,r1,r2,r3] and [r3,r4].
        /// </summary>
        public static List<ReferenceArray> GetEqualSegments(Dimension dim)
        {
            List<ReferenceArray> result = new List<ReferenceArray>();
            // -1 means no run value has been set yet.
            double en = -1;
            ReferenceArray addedRefs = new ReferenceArray();

            // The reference after this segment index is appended to close the last run.
            int lastNonZero = dim.GetLastIndexOfNonZeroSegment();

            for (int i = 0; i < dim.Segments.Size; i++)
            {
                DimensionSegment segment = dim.Segments.get_Item(i);

                // While no run value is set, each segment's start reference is kept, even for
                // zero-length segments. The first non-zero value becomes the run value.
                if (en == -1)
                {
                    if (!DoubleUtilities.IsDoublesEqual(segment.Value.Value, 0))
                    {
                        en = segment.Value.Value;
                    }

                    addedRefs.Append(dim.References.get_Item(i));
                    continue;
                }


                // A non-zero segment's start reference ends the current run.
                if (!DoubleUtilities.IsDoublesEqual(segment.Value.Value, 0))
                {
                    addedRefs.Append(dim.References.get_Item(i));
                }

                // When the value changes, the current run is stored and a new run opens with the
                // same reference. This is how r3 in the example appears in both groups.
                if (!DoubleUtilities.IsDoublesEqual(segment.Value.Value, en))
                {
                    en = segment.Value.Value;
                    result.Add(addedRefs);
                    addedRefs = new ReferenceArray();

                    if (!DoubleUtilities.IsDoublesEqual(segment.Value.Value, 0))
                    {
                        addedRefs.Append(dim.References.get_Item(i));
                    }
                }

                // Reference i+1 exists because a dimension has one more reference than segments.
                // The final run is stored only when this segment is non-zero.
                if (i == lastNonZero)
                {
                    addedRefs.Append(dim.References.get_Item(i + 1));
                    if (!DoubleUtilities.IsDoublesEqual(segment.Value.Value, 0))
                    {
                        result.Add(addedRefs);
                    }
                }
            }

            return result;
        }
    }
}
