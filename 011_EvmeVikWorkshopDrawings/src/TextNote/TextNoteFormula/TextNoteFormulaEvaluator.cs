/*
 * Builds a dimension's comment text from a formula. GetDimensionComment walks the formula's
 * selected items in order and, for each one, appends its prefix, a value picked by the item's
 * parameter type, and its suffix. Quantity values come from the element list the caller's delegate
 * returns, optionally passed through the count delegate. Comment values come from reading one
 * element's parameter through the evaluator delegate. GetElementToEvaluate chooses that element
 * from the dimension's elements using the rule category and group ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.WorkshopDrawings.Features.TextNoteFormula;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNoteFormula
{
    public class TextNoteFormulaEvaluator
    {
        /// <summary>
        /// Reads a parameter, given by its id, from an element. A Material result is shown by its
        /// Name and any other non-null result by ToString.
        /// </summary>
        private readonly Func<string, Element, object> _elementParameterEvaluator;
        /// <summary>
        /// Optional. When it is null, the raw element count is used as the quantity.
        /// </summary>
        private readonly Func<Dimension, int, int> _measuredElementCountInDimension;
        private readonly Func<Element, int> _getGroupId;

        /// <summary>
        /// Only the count delegate is checked for null before use; the other two delegates are
        /// called without a check.
        /// </summary>
        public TextNoteFormulaEvaluator(
            Func<string, Element, object> elementParameterEvaluator,
            Func<Dimension, int, int> measuredElementCountInDimension,
            Func<Element, int> getGroupId)
        {
            _elementParameterEvaluator = elementParameterEvaluator;
            _measuredElementCountInDimension = measuredElementCountInDimension;
            _getGroupId = getGroupId;
        }

        public string GetDimensionComment(
            Dimension dimension,
            TextNoteFormula formula,
            TextNoteText textNoteText,
            Func<Dimension, List<Element>> elementsInDimensionForCountPurposes,
            int ruleCategoryId,
            int ruleGroupId)
        {
            // Every exception inside the try is swallowed. A failure part-way through returns the
            // text appended so far, and a failure in the element delegate returns an empty string.
            var comment = "";

            try
            {
                // Fetched once before the loop and used only by Quantity items. Comment items read
                // DimensionUtils.GetElements(dimension) instead.
                var elementsInDimension = elementsInDimensionForCountPurposes(dimension);

                foreach (var item in formula.SelectedItems)
                {
                    comment += item.Prefix;

                    // A parameter type with no case here adds only the item's prefix and suffix.
                    switch (item.Parameter)
                    {
                        case DimensionMarkMajorItemType.Quantity:
                            comment += EvaluateQuantity(dimension, elementsInDimension);
                            break;
                        case DimensionMarkMajorItemType.DimensionName:
                            comment += textNoteText.Text;
                            break;
                        case DimensionMarkMajorItemType.DimensionComment:
                            comment += EvaluateTextNoteParameter(textNoteText, DimensionUtils.GetElements(dimension), ruleCategoryId, ruleGroupId);
                            break;
                    }

                    comment += item.Suffix;
                }
            }
            catch
            {
                /*skip*/
            }

            return comment;
        }

        /// <summary>
        /// Example: with 4 elements and no count delegate the result is "4". With a delegate, it
        /// receives the dimension and 4, and its return value is what gets formatted.
        /// </summary>
        private string EvaluateQuantity(Dimension dim, List<Element> elementsInDimension)
        {
            if (_measuredElementCountInDimension != null)
            {
                return _measuredElementCountInDimension(dim, elementsInDimension.Count).ToString();
            }

            return elementsInDimension.Count.ToString();
        }

        /// <summary>
        /// The -1 defaults mean no rule. GetDimensionComment always passes both ids explicitly.
        /// </summary>
        private string EvaluateTextNoteParameter(TextNoteText textNoteText, List<Element> elementsInDimension, int ruleCategoryId = -1, int ruleGroupId = -1)
        {
            var element = GetElementToEvaluate(elementsInDimension, ruleCategoryId, ruleGroupId, _getGroupId);
            var result = _elementParameterEvaluator(textNoteText.Parameter.Id, element);

            if (result != null)
            {
                var resultMaterial = result as Material;
                if (resultMaterial != null)
                {
                    return resultMaterial.Name;
                }

                return result.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Traced cases: an empty list gives null, and a single element is returned as is. With
        /// both ids at -1, the first element is returned. Otherwise the choice depends on how many
        /// elements match a rule, falling back to position in the whole list when none match.
        /// </summary>
        public static Element GetElementToEvaluate(List<Element> elementsInDimension, int ruleCategoryId, int ruleGroupId, Func<Element, int> getGroupId)
        {
            var elementToEvaluate = elementsInDimension.FirstOrDefault();
            if (elementsInDimension.Count == 1)
            {
                return elementToEvaluate;
            }

            // When both ids are -1, filtering is skipped and the first element, or null for an
            // empty list, is returned.
            if (ruleCategoryId != -1 || ruleGroupId != -1)
            {
                // Fallback used when nothing matches: the second element, once the list has at
                // least three.
                if (elementsInDimension.Count > 2)
                {
                    elementToEvaluate = elementsInDimension[1];
                }
                // If the group-id delegate throws, the fallback chosen before filtering is kept.
                try
                {
                    // An element matches on either its category id or its group id, and an id of
                    // -1 still takes part in the comparison. An element with no category fails the
                    // category test, because the null-propagated value never equals an int.
                    var foundedElements = elementsInDimension.FindAll(x => x.Category?.Id?.IntegerValue == ruleCategoryId || getGroupId(x) == ruleGroupId);
                    if (foundedElements != null && foundedElements.Any())
                    {

                        // Chosen by match count: 1 or 2 matches take index 0, exactly 3 take index
                        // 1, and 4 or more take index 2. For example, 5 matches give the third
                        // match.
                        elementToEvaluate = foundedElements.FirstOrDefault();
                        if (foundedElements.Count > 2)
                        {
                            elementToEvaluate = foundedElements[1];
                        }
                        if (foundedElements.Count > 3)
                        {
                            elementToEvaluate = foundedElements[2];
                        }
                    }
                }
                catch
                {
                    /*skip*/
                }

            }
            return elementToEvaluate;
        }
    }
}
