/*
 * Models a configuration group with an id and a display name, plus a "not assigned" placeholder
 * whose id is "-1" and whose name is a localized label. Validity checks compare names against that
 * placeholder, while Equals and GetHashCode compare ids.
 */
using Ac.Mui;
using EvmeVik.Common.Model;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations
{
    public class ConfigurationGroupItem : DisplayModel
    {
        public ConfigurationGroupItem() { } // For creation.
        public ConfigurationGroupItem(string id, string name)
           : base(id, name) { }
        public bool IsEqualTo(ConfigurationGroupItem other)
        {
            return (Name == other.Name);
        }

        public static ConfigurationGroupItem GetNotAssignedItem()
        {
            return new ConfigurationGroupItem("-1", Localization.GetString("labelNotAssigned"));
        }

        /// <summary>
        /// Any item whose name matches the localized label counts as invalid, whatever its Id.
        /// </summary>
        public bool IsValidConfigurationGroup()
        {
            return !IsEqualTo(GetNotAssignedItem());
        }

        /// <summary>
        /// Identity follows Id here, not Name as in IsEqualTo, and GetHashCode matches it.
        /// </summary>
        public override bool Equals(object obj)
        {
            var flag = obj as ConfigurationGroupItem;
            if(flag == null)
                return false;
            else
                return Id == flag.Id;

        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }


    }
}
