/*
 * Turns a join member's placement into a caption for one kind of member. Each public extension
 * passes its member word to Translate, which builds a localization key from a fixed prefix, the
 * member word and the placement's name, and looks it up through FramingLocalizationUtils.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.View.Converters
{
    /// <summary>
    /// The captions of a placement choice in the words of the member it places; each falls back
    /// to the choice's name when no translation is found.
    /// </summary>
    public static class JoinItemPossitionTranslations
    {
        public static string GetRidgeTranslation(this JoinItemPossition position)
        {
            return Translate("Ridge", position);
        }

        public static string GetJoinedBottomTrimmerTranslation(this JoinItemPossition position)
        {
            return Translate("JoinedBottomTrimmer", position);
        }

        public static string GetJoinedBottomTrimmerWindowWindowTranslation(this JoinItemPossition position)
        {
            return Translate("JoinedBottomTrimmerWindowWindow", position);
        }

        public static string GetStudTranslation(this JoinItemPossition position)
        {
            return Translate("Stud", position);
        }

        public static string GetNoggingTranslation(this JoinItemPossition position)
        {
            return Translate("Nogging", position);
        }

        private static string Translate(string member, JoinItemPossition position)
        {
            // The parts are joined with no separator, so Stud with CenterSide1 looks up
            // "enumJoinItemPossitionStudCenterSide1". A new member word needs entries in exactly
            // this form, one for each placement.
            return FramingLocalizationUtils.GetString("enumJoinItemPossition" + member + position, position.ToString());
        }
    }
}
