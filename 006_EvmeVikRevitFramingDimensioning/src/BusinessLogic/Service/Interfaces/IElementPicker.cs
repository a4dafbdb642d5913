/*
 * Contract for obtaining Revit elements as a single element, a sequence, or a collection of the
 * current selection.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service.Interfaces
{
    public interface IElementPicker
    {
        Element PickElement();

        IEnumerable<Element> PickElements();
        
        IEnumerable<Element> SelectByOne();

        IEnumerable<Element> GetSelectedOrSelect();

        ICollection<Element> GetSelected();
    }
}
