/*
 * Opening options: the constructor includes openings by default and sets the base offset to 1.5.
 */
namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class OpeningSettings
    {
        public OpeningSettings()
        {
            IncludeOpenings = true; 
            BaseOffset = 1.5; 
        }

        public double BaseOffset { get; set; }
        public bool IncludeOpenings { get; set; }
    }
}
