/*
 * Carries a profile and a split orientation together; both have private setters, so only this
 * class can assign them.
 */
using EvmeVik.GeometryAnalyzer.ValueObjects;


namespace EvmeVik.SplitExtentions.Providers.MainSplitLineAndDirsByOrientation
{
    public class SplitLineAndDirsByOrientationProviderArgs
    {
        public ProfileByVectors Profile { get; private set; }
        public Enums.SplitDirection SplitOrientation { get; private set; }
    }
}
