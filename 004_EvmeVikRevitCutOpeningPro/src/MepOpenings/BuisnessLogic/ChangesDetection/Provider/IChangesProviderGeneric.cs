/*
 * Generic contract that maps one item of type T to a value of type TValue through Provide.
 */
namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;

public interface IChangesProviderGeneric<T, TValue>
{
    TValue Provide(T item);
}
