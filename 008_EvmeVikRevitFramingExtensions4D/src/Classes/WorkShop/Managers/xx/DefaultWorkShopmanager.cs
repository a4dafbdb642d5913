using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Sheets;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Views;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.Base;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    /// <summary>
    /// Assembly (workshop drawing) settings: the assembly view list plus the sheet, tag, take-off
    /// and schedule templates. The configuration is not valid while two of its views cannot be
    /// told apart.
    /// </summary>
    [Serializable]
    public class DefaultWorkShopmanager : WorkShopmanagerBase, IWorkShopmanager, IXmlConfigurationWithPersistance<DefaultWorkShopmanager>
    {
        public DefaultWorkShopmanager() : base()
        {
        }

        /// <summary>
        /// A fresh configuration for the document: the sheet and the seven usual views.
        /// </summary>
        public DefaultWorkShopmanager(Document doc) : this()
        {
            Doc = doc;
            var config = new AssemblyViewConfig { Doc = doc };
            config.SheetConfig = new AssemblyViewSheetConfigItem(null, RevitAssemblyViewType.Sheet, true, RevitAssemblyViewType.Sheet.GetDescription(), doc, null, false);
            foreach (var viewType in new[] { RevitAssemblyViewType.TreeDOrtho, RevitAssemblyViewType.PlanDetail, RevitAssemblyViewType.DetailSectionA,
                RevitAssemblyViewType.DetailSectionB, RevitAssemblyViewType.ElevationFront, RevitAssemblyViewType.ElevationBack, RevitAssemblyViewType.ElevationTop })
            {
                config.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem(viewType, true, viewType.GetDescription()));
            }
            AssemblyViewsConfig = config;
        }

        [XmlIgnore]
        public Document Doc { get; set; }

        public AssemblyViewConfig AssemblyViewsConfig { get; set; }

        [XmlIgnore]
        public IViewConfig ViewsConfig => AssemblyViewsConfig;

        public override SheetTemplateConfigItem SheetConfig { get; set; }

        public override TagTemplateConfigItem TagConfig { get; set; }

        public override MaterialTakeOffTemplateConfigItem TakeOffConfig { get; set; }

        public override ScheduleTemplateConfigItem ScheduleConfig { get; set; }

        /// <summary>
        /// Re-checks, when a property deciding a view's identity changes, that no two views of
        /// the configuration are equal.
        /// </summary>
        public void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var identity = new[] { "AssemblieViewType", "ViewTemplateId", "CreateView", "CreateFreeView", "ViewTemplate", "LayerType", "ViewNumber", "SheetNumberPrefix", "SheetNumberPostfix" };
            if (AssemblyViewsConfig != null && identity.Contains(e.PropertyName))
            {
                var comparer = UniqueComparer.GetComparer();
                var items = AssemblyViewsConfig.AssemblyViewConfigItems.Where(x => x != null && x.AssemblieViewType != RevitAssemblyViewType.Invalid).ToList();
                IsValid = !items.Where((x, i) => items.Skip(i + 1).Any(y => comparer(x, y, Doc))).Any();
            }
        }
    }
}
