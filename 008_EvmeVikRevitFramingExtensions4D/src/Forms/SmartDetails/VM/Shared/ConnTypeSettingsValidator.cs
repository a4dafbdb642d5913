using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Shared
{
    /// <summary>
    /// Keeps a connection rule's search range usable: no negative distance, and the maximal
    /// distance not below the minimal one (it is raised to it).
    /// </summary>
    public class ConnTypeSettingsValidator
    {
        public void Validate(ConnTypeSettings settings)
        {
            if (settings.MinimalSearchingDistance < 0)
                settings.MinimalSearchingDistance = 0;
            if (settings.MaximalSearchingDistance < settings.MinimalSearchingDistance)
                settings.MaximalSearchingDistance = settings.MinimalSearchingDistance;
        }
    }
}
