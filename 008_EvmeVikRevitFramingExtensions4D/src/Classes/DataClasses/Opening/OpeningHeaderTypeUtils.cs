using System;
using System.ComponentModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public static class OpeningHeaderTypeUtils
    {
        /// <summary>
        /// A header of header studs or of studs on top supports is offered only when the
        /// standard header is built of that member; no header and the custom join always.
        /// </summary>
        public static bool IsConfigurationAllowed(OpeningHeaderType headerType, StudType standardHeaderStudType)
        {
            switch (headerType)
            {
                case OpeningHeaderType.HeaderStud:
                    return standardHeaderStudType == StudType.HeaderStud;
                case OpeningHeaderType.TopSupportHeaderStud:
                    return standardHeaderStudType == StudType.TopSupportHeaderStud;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The caption of a type choice (an end type, a T join type, a trimmer type ...): its
        /// Description, else its name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attributes = field == null ? new object[0] : field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? ((DescriptionAttribute)attributes[0]).Description : value.ToString();
        }
    }
}
