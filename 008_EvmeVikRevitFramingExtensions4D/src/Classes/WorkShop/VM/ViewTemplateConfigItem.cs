using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// The view template a workshop view gets: its id is saved (-1 for no template), the templates
    /// of the document are offered in AllTemplates.
    /// </summary>
    public class ViewTemplateConfigItem : INotifyPropertyChanged
    {
        private int _viewTemplateID = -1;

        public ViewTemplateConfigItem()
        {
        }

        public ViewTemplateConfigItem(RevitAssemblyViewType viewType)
        {
            ViewType = viewType;
        }

        public RevitAssemblyViewType ViewType { get; set; }

        public int ViewTemplateID
        {
            get => _viewTemplateID;
            set
            {
                _viewTemplateID = value;
                OnPropertyChanged(nameof(ViewTemplateID));
                OnPropertyChanged(nameof(ViewTemplateId));
            }
        }

        [XmlIgnore]
        public ElementId ViewTemplateId
        {
            get => new ElementId(ViewTemplateID);
            set => ViewTemplateID = value == null ? -1 : value.IntegerValue;
        }

        [XmlIgnore]
        public Document _doc { get; set; }

        [XmlIgnore]
        public List<ElementAndIdAndName> AllTemplates { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Binds the item to the document and offers the templates; a saved template the document
        /// no longer holds becomes no template.
        /// </summary>
        public void SetAllViewTemplates(Document doc, List<ElementAndIdAndName> templates, RevitAssemblyViewType viewType)
        {
            _doc = doc;
            ViewType = viewType;
            AllTemplates = templates;
            if (templates != null && templates.All(x => x.ElementID.IntegerValue != ViewTemplateID))
            {
                ViewTemplateId = ElementId.InvalidElementId;
            }
        }

        public View GetViewTemplate(Document doc)
        {
            return doc?.GetElement(ViewTemplateId) as View;
        }

        /// <summary>
        /// Assigns the template to the view when it is one of the given templates; no template
        /// clears the view's template.
        /// </summary>
        public void ApplyTo(View view, List<ElementAndIdAndName> templates)
        {
            if (view == null)
            {
                return;
            }
            if (ViewTemplateID == -1)
            {
                view.ViewTemplateId = ElementId.InvalidElementId;
            }
            else if (templates == null || templates.Any(x => x.ElementID == ViewTemplateId))
            {
                view.ViewTemplateId = ViewTemplateId;
            }
        }
    }
}
