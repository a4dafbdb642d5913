using Ac.Mui;

namespace DesigerGUI
{
    /// <summary>
    /// Typed access to localized texts of the designer windows: each member gives the text of
    /// the key of its own name.
    /// </summary>
    public static class LocalizationStrings
    {
        public static class LocalStrings
        {
            public static string globalCaptionStartPoint => Localization.GetString(nameof(globalCaptionStartPoint));
            public static string globalCaptionEndPoint => Localization.GetString(nameof(globalCaptionEndPoint));
            public static string globalCaptionStartPointOnFace => Localization.GetString(nameof(globalCaptionStartPointOnFace));
            public static string globalCaptionEndPointOnFace => Localization.GetString(nameof(globalCaptionEndPointOnFace));
            public static string globalCaptionStartEndPointCloserToPickedPoint => Localization.GetString(nameof(globalCaptionStartEndPointCloserToPickedPoint));
            public static string globalCaptionStartAndEndPoint => Localization.GetString(nameof(globalCaptionStartAndEndPoint));
            public static string messageSelectStudOrPlate => Localization.GetString(nameof(messageSelectStudOrPlate));
        }
    }
}
