using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// Tests that open WinForms windows run alone: Mono's text drawing (GDI+ over Pango) fails
    /// when two threads draw at once.
    /// </summary>
    [CollectionDefinition(nameof(WinFormsCollection), DisableParallelization = true)]
    public class WinFormsCollection
    {
    }
}
