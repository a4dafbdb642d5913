namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// A copy of the height line rule on tab 3: a rule of its own, not a LineTopBottomBased, so a
    /// configuration can hold the height rule twice.
    /// </summary>
    public class LineTopBottomBasedCopy3 : LineBasedRule
    {
    }
}
