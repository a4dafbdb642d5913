namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates
{
    /// <summary>
    /// The parts of the message about a changed secondary assembly, for the message box's data
    /// template: assembly type, category, family and type, mark, what changed, mark again.
    /// </summary>
    public class SmartAssembliesMessageData
    {
        public string Zero { get; set; }
        public string One { get; set; }
        public string Two { get; set; }
        public string Three { get; set; }
        public string Four { get; set; }
        public string Five { get; set; }

        /// <summary>
        /// True when no assembly type bears the mark yet, so a new assembly can be named after it.
        /// </summary>
        public bool AssemblyNameCanBeSetToDesired { get; set; }
    }
}
