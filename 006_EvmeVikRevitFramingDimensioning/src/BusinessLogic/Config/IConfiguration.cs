/*
 * Contract for named configuration objects exposing a read-only Name.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config
{
    public interface IConfiguration
    {
        string Name { get; }
    }
}
