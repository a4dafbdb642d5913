using System;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// The detail a smart detail rule places: whether it places one, the family type (by id and
    /// unique id, with its family and type names), whether the beam is reversed, and the caption
    /// of its group. doc is the project whose types the configuration window offers.
    /// </summary>
    public class DetailSettings : BindableBase, ICloneable
    {
        [XmlIgnore]
        public static Document doc;

        private bool _insertDetails;
        private int _familySymbolID = -1;
        private string _familySymboUID = "";
        private string _familyName = "";
        private string _familyTypeName = "";
        private bool _reverseBeam;
        private string _displayHeaderName = "";

        public bool InsertDetails { get => _insertDetails; set => SetProperty(ref _insertDetails, value); }

        /// <summary>
        /// -1 means no type chosen.
        /// </summary>
        public int FamilySymbolID { get => _familySymbolID; set => SetProperty(ref _familySymbolID, value); }

        public string FamilySymboUID { get => _familySymboUID; set => SetProperty(ref _familySymboUID, value); }

        public string FamilyName { get => _familyName; set => SetProperty(ref _familyName, value); }

        public string FamilyTypeName { get => _familyTypeName; set => SetProperty(ref _familyTypeName, value); }

        public bool ReverseBeam { get => _reverseBeam; set => SetProperty(ref _reverseBeam, value); }

        [XmlIgnore]
        public string DisplayHeaderName { get => _displayHeaderName; set => SetProperty(ref _displayHeaderName, value); }

        /// <summary>
        /// The caption of an enum value (its translation or description).
        /// </summary>
        public static string GetDescription(Enum value)
        {
            return EnumHelper.GetDescription(value);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
