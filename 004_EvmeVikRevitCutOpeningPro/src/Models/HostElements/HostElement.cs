using Autodesk.Revit.DB;

using System;
using System.IO;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.Models.HostElements
{
    public class HostElement : IEquatable<HostElement>
    {
        /// <summary>
        /// Идентификатор элемента из Revit.
        /// </summary>
        public int Id;
        /// <summary>
        /// Уникальнй идентификатор с учетом документа элемента из Revit.
        /// Would be add in 'Additional' '#' - LinkDoc in host : CurrentDoc
        /// </summary>
        public string GUID;

        /// <summary>
        /// Нужно для последующего добавления согласно нового отношения GUID
        /// <para>Уникальнй идентификатор с учетом документа элемента из Revit.</para>
        /// Does not add in 'Additional' '#' - LinkDoc in host : CurrentDoc
        /// </summary>
        public string OriginalGUID;
        public string PairGuid;
        public string RvtFileName;
        public string LinkedDocInstancesGUID;


        /// <summary>
        /// Получить имя файла без расширения.
        /// </summary>
        [XmlIgnore]
        public string RvtFileNameWithoutExtension
        {
            get
            {
                string _res = RvtFileName;
                if (!string.IsNullOrEmpty(_res))
                {
                    // For example, "Model.rvt" becomes "Model".
                    _res = Path.GetFileNameWithoutExtension(_res);
                }

                return _res;
            }
        }



        /// <summary>
        /// Уникальный идентификатор в Revit API.
        /// </summary>
        [XmlIgnore]
        public Element oElement;

        /// <summary>
        /// Получить уникальный идентификатор элемента с учетом ID документа, где он хранится.
        /// </summary>
        [XmlIgnore]
        public string UniqueGuidByLinkInstance
        {
            get
            {
                // Placeholder "-1" stands in for a missing link instance or element, so an element
                // of the current document gives "-1 : <element UniqueId>".
                return (DocInfo?.LinkDocInst?.UniqueId ?? "-1") + " : " + (oElement?.UniqueId ?? "-1");
            }
        }

        /// <summary>
        /// Live Revit objects are not serialized; after loading from XML, oElement and DocInfo are
        /// null.
        /// </summary>
        [XmlIgnore]
        public ElementExtentions.DocumentInfo DocInfo;

        public string CutCategoryName;

        public int OriginalId = -1;

        public HostElement() { }

        public HostElement(Element el)
        {
            // With a null element every field keeps its default and OriginalId stays -1.
            if (el == null) return;

            try
            {
                OriginalId = el.Id.IntegerValue;
                OriginalGUID = el.UniqueId;
                Id = el.Id.IntegerValue;
                GUID = el.UniqueId;
                this.oElement = el;
            }
            catch { }
        }

        public HostElement(Element el, ElementExtentions.DocumentInfo hostDocument)
            : this(el)
        {
            if (el == null) return;

            try
            {
                OriginalId = el.Id.IntegerValue;
                OriginalGUID = el.UniqueId;
                Id = el.Id.IntegerValue;
                GUID = el.UniqueId;
                this.oElement = el;

                DocInfo = hostDocument;

                // Left null when the document is not a linked instance, so such elements differ
                // from linked copies only by that part of the key.
                if (hostDocument?.LinkDocInst != null)
                {
                    LinkedDocInstancesGUID = hostDocument.LinkDocInst.UniqueId;
                }
            }
            catch { }
        }

        #region IEquatable<HostElement>

        public override bool Equals(object obj)
        {
            return Equals(obj as HostElement);
        }

        // Defines field by which objects are equated
        public bool Equals(HostElement other)
        {
            // A null other yields a null hash, so the comparison returns false.
            return this.GetHashCode() == other?.GetHashCode();
        }

        // Defines field for the ElementID hash function
        public override int GetHashCode()
        {
            // Equality and hashing rest on GUID, RvtFileName and LinkedDocInstancesGUID; a null
            // field joins as an empty string.
            string sum = GUID
                         + "-"
                         + RvtFileName
                         + "-"
                         + LinkedDocInstancesGUID
                         ;

            return sum.GetHashCode();
        }

        #endregion
    }
}
