/*
 * Singly linked node whose Next link is set once, at construction.
 */
namespace EvmeVik.Revit.FramingDimensioning.Common.Structures
{
    public class ChainElement
    {
        public ChainElement(ChainElement next)
        {
            Next = next;
        }
        public ChainElement Next { get; private set; }
    }
}
