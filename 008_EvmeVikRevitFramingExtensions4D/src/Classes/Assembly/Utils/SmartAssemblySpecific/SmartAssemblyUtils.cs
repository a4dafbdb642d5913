/*
 * Collects the elements that go into an assembly built from a set of chosen elements. The entry
 * method lifts the chosen elements to their super components. It hands them to the collector,
 * which expands them to lowest-level subcomponents plus their hosted elements and drops members of
 * other assemblies. The entry method then either strips trusses from that result or narrows it to
 * basic walls plus their framing. A third method decides from two yes/no parameters whether an
 * element counts for gravity point calculation.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific;

public static class SmartAssemblyUtils
{
	

    public static List<Element> GetAssemblyElementsForCreateUpdateAssembly(List<Element> mainElements, bool isT4rConfiguration, bool includeOpeningsToAssemblie, ElementId currentAssemblieId = null, bool removeElementsAlreadyInAssemblie = true)
    {
        // Any exception inside the try is swallowed, so the caller gets the list as built up to
        // that point, which may be empty.
        var ret = new List<Element>();
        try
        {
            var elementToEvaluate = mainElements.GetSuperComponents();
            // The include-openings flag is passed inverted, as the skip-windows-and-doors
            // argument, and parts are not skipped.
            ret = GetAllElementsForAssemblyFromElements(elementToEvaluate, false, removeElementsAlreadyInAssemblie,  !includeOpeningsToAssemblie, currentAssemblieId);

            // A single truss among the chosen elements selects this branch, which only removes
            // truss elements and keeps everything else that was collected.
            if (mainElements.Any(mainElement => mainElement.IsElementOfCategory(BuiltInCategory.OST_StructuralTruss)))
            {
                ret.RemoveAll(x => x.IsElementOfCategory(BuiltInCategory.OST_StructuralTruss));
            }
            else
            {
                ret.InsertRange(0, mainElements);
                // Keeps only Wall instances whose type kind is Basic: with chosen elements [basic
                // wall, curtain wall], the curtain wall and every non-wall collected so far are
                // removed.
                ret.RemoveAll(x => !x.IsElementOfCategory(BuiltInCategory.OST_Walls) || !(x is Wall wall && wall.WallType?.Kind== WallKind.Basic));

                foreach (var mainElement in mainElements)
                {
                    // Framing is added only for chosen walls and only in the T4r configuration;
                    // since it is added after the wall filter, these frames are not removed by it.
                    if (mainElement.IsElementOfCategory(BuiltInCategory.OST_Walls) && isT4rConfiguration)
                    {

                        var host = new FramingHost(mainElement);
                        var allFrames = FrameAssemblyUtilities.GetAllFrameElementsAsInFramingAssembly(host, true,
                            true);
                        ret.AddRange(allFrames);
                    }
                }

                //remove all elements which have set exclude from assembly if true
                ret.RemoveAll(element =>
                       element.GetParameterValueAsBooleanNotNullableInstanceOrType(GLOBAL_PARAMETERS.EXCLUDE_FROM_ASSEMBLY_IF_PARAMETER_TRUE));
            }

            ret = ret.Distinct().ToList();
        }
        catch
        {
        }

        return ret;
    }

    public static List<Element> GetAllElementsForAssemblyFromElements(List<Element> superComponents,   bool skipParts = false, bool removeElementsAlreadyInAssemblie = true, bool skipWindowsDoors = true, ElementId currentAssemblieId = null)
    {
        // Runs outside the try, so a failure while expanding subcomponents reaches the caller.
        var subComponents = superComponents.GetAllLowestLevelSubcomonents();
        var ret = new List<Element>(subComponents);

        try
        {
            foreach (var subComponent in subComponents)
            {
                ret.AddRange(subComponent.GetHostedElements((x) => x.GetHost(), skipParts, skipWindowsDoors));
            }

            FrameAssemblyUtilities
                .GetRebarsFromPathAndArea(ret);

            if (removeElementsAlreadyInAssemblie)
            {
                if (currentAssemblieId != null)
                {
                    // With a current assembly given, elements in no assembly or in that assembly
                    // stay, and elements in any other assembly are removed.
                    ret.RemoveAll(x => x.AssemblyInstanceId != ElementId.InvalidElementId &&
                                       x.AssemblyInstanceId != currentAssemblieId);
                }
                else
                {
                    ret.RemoveAll(x => x.AssemblyInstanceId != ElementId.InvalidElementId);
                }
            }
        }
        catch
        {
        }

        return ret;
    }

    public static bool IsElementAllowedForGravityPointCalculation(Element element)
    {
        // True only when both the build-in-place flag and the Exclude from GP flag read false on
        // the instance or its type.
        return !element.GetParameterValueInstaceOrTypeBooleanNotNulable(GLOBAL_PARAMETERS.BUILD_IN_PLACE) &&
               !element.GetParameterValueInstaceOrTypeBooleanNotNulable("Exclude from GP");
    }
}
