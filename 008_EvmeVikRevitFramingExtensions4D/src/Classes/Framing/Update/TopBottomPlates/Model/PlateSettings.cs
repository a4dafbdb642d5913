/*
 * Holds a connection block together with its extra plate settings, and reads common type info from
 * the first item of that block's definition.
 */
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model
{
    using DataClasses.DefaultConfig;

    public class PlateSettings
    {
        /// <summary>
        /// Блок для которого настраиваются плиты
        /// </summary>
        public CustomConnectionBase Block { get; set; }
        
        /// <summary>
        /// Доп настройки плит
        /// </summary>
        public PlateAdditionalSettings Settings { get; set; } = new PlateAdditionalSettings();

        public CommonTypeInfoBase GetFirstCommonTypeInfoBase()
        {
            // Returns null when Items is empty or when Block, Definition, Items, the first item or
            // its TypeDefinition is null. Items after the first are ignored.
            return Block?.Definition?.Items?.FirstOrDefault()?.TypeDefinition?.ToCommonTypeInfoBase();
        }
    }
}
