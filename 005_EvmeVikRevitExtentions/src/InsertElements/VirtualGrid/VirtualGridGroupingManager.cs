/*
 * Implements IGroupingManager by forwarding a space and group ID to RvtGroup.GetGroupElementsVG,
 * which returns the matching family instances.
 */
using System.Collections.Generic;
using EvmeVik.Revit.Extentions.InsertElements.VirtualGrid.Grouping;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using EvmeVik.Revit.Extentions.InsertElements.Grouping;
using Space = Autodesk.Revit.DB.Mechanical.Space;

namespace EvmeVik.Revit.Extentions.InsertElements.VirtualGrid
{
    /// <summary>
    /// 가상그리드 그룹 관리
    /// </summary>
    public class VirtualGridGroupingManager : IGroupingManager
    {
        /// <summary>
        /// No null or empty checks happen here; space and groupID reach RvtGroup unchanged.
        /// </summary>
        public List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            return RvtGroup.GetGroupElementsVG(space, groupID);
        }
    }
}
