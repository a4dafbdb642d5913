// Stand-in for the Revit API: a container of rebar items.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public class RebarContainer : Element, IEnumerable<RebarContainerItem>
    {
        internal readonly List<RebarContainerItem> Items = new List<RebarContainerItem>();

        public IEnumerator<RebarContainerItem> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
