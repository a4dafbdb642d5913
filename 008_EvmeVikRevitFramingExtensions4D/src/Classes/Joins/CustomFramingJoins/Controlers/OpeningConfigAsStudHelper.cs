/*
 * After a frame is deserialized, opening connection items flagged to take an external type get
 * their type fields copied from the frame's stud block definition. The public entry point hands
 * off to a private routine. That routine does nothing when common opening configurations are
 * disabled. Otherwise it gathers the custom connections of every frame opening and passes each
 * flagged item, with its position, to ReplaceType.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.CommonOpeningConfiguration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using System.Collections.Generic;
using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Controlers
{
    public static class OpeningConfigAsStudHelper
    {
        public static void OnFrameDeserialized(TotalFrame frame)
        {
            OnFrameDeserializedFixAsStudInOpenings(frame);
        }

        private static void OnFrameDeserializedFixAsStudInOpenings(TotalFrame frame)
        {
            if (!CommonOpeningConfigurationManager.EnableCommonOpeningConfigurations)
            {
                //do nothing
                return;
            }
            try
            {
                // Connections from all openings are flattened into one list, so an item's index
                // counts only within its own connection.
                List<CustomConnectionBaseBase> customConnections = frame.FrameOpenings.
                    SelectMany(x => CustomConnectionLinkToConfiguration.GetCustomConnectionsFromObject(x)).ToList();

                var studBlockCustomConnection = frame.GetStudBlock();

                foreach (var customConnection in customConnections)
                {
                    for (int i = 0; i < customConnection.Items.Count; i++)
                    {
                        var item = customConnection.Items[i];
                        if (item.JoinItemDefinition.ReplaceTypeWithExternalType)
                        {
                            ReplaceType(item, i, studBlockCustomConnection);
                        }
                    }
                }

            }
            catch
            {

            }
        }

        private static void ReplaceType(CustomJoinItemWithType item, int index, CustomConnectionBase studBlock)
        {

            // The source item is matched by position, falling back to the stud block's first item;
            // with two stud items, index 3 copies item 0, and with none nothing is copied.
            var copyFromItem = studBlock.Definition.Items.FirstOrDefault();

            if (studBlock.Definition.Items.Count > index)
            {
                copyFromItem = studBlock.Definition.Items[index];
            }

            if (copyFromItem != null)
            {
                item.TypeDefinition.CopyTypeFields(copyFromItem.TypeDefinition);
                // The join item's own definition is updated too, when it has one.
                if (item.JoinItemDefinition.TypeDefinition != null)
                {
                    item.JoinItemDefinition.TypeDefinition.CopyTypeFields(copyFromItem.TypeDefinition);
                }
            }
        }
    }
}
