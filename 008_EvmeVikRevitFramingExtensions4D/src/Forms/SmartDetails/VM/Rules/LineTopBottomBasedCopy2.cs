namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// A copy of the height line rule on tab 2: a rule of its own, not a LineTopBottomBased, so a
    /// configuration can hold the height rule twice.
    /// </summary>
    public class LineTopBottomBasedCopy2 : LineBasedRule
    {
    }
}
