using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;

namespace EvmeVik.Revit.Extentions.BIDGUI.Utils
{
    /// <summary>
    /// An element of a grid row with the parameters read for it.
    /// </summary>
    public class ElementAndParameterInfoList
    {
        public ElementAndParameterInfoList(ElementInfoCS elementInfo, List<ParameterInfo> parameterInfoList)
        {
            ElementInfo = elementInfo;
            ParameterInfoList = parameterInfoList;
        }

        public ElementInfoCS ElementInfo { get; set; }

        public List<ParameterInfo> ParameterInfoList { get; set; }

        /// <summary>
        /// The parameter of this name; with a storage type other than None, only one of that
        /// type.
        /// </summary>
        public ParameterInfo GetParameterFromList(string name, StorageType storageType)
        {
            if (ParameterInfoList == null)
                return null;
            return ParameterInfoList.Find(x => x.Name == name && (storageType == StorageType.None || x.StorageType == storageType));
        }
    }
}
