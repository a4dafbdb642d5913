/*
 * Holds a smart views workshop configuration: a SmartViewConfig plus sheet, tag, take-off and
 * schedule template items, persisted through the base class. Assigning SmartViewsConfig hooks
 * every view config item, and each item's non-null view template, to OnItemPropertyChanged. That
 * handler re-runs the uniqueness check when a property affecting it changes. Persist writes only
 * when the check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using EvmeVik.Common.helpClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.Base;
using EvmeVik.Revit.FramingExtensions4D.Forms.VM;
using EvmeVik.Repository.Common;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Views;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.AssembliesViewConfig.Items.Sheets;
using EvmeVik.CollectionExtensions;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    [Serializable]
    public class SmartViewsWorkShopmanager : WorkShopmanagerBase, IWorkShopmanager, IXmlConfigurationWithPersistance<SmartViewsWorkShopmanager>
    {

        public SmartViewsWorkShopmanager() : base()
        {
        }
        /// <summary>
        /// Hides the base Persist with new, so a call through a base-typed reference skips the
        /// check. The &amp;&amp; short-circuits, so base.Persist does not run and false is returned
        /// when the items are not uniquely comparable.
        /// </summary>
        public new bool Persist(string name = "")
        {
            return    SmartViewsConfig.IsAllItemsUniquelyComparable()
                   && base.Persist(name);
        }

        /// <summary>
        /// Each handler is removed before it is added, so reassigning the same items leaves one
        /// subscription; removing an absent handler does nothing. If SmartViewsConfig is null, both
        /// loops throw, the exceptions are swallowed, and nothing is hooked.
        /// </summary>
        private void RefreshConfigValuesAfterReadFromFile()
        {
            try
            {
                foreach(var item in SmartViewsConfig.AssemblyViewConfigItems)
                {
                    // Removal works with a new delegate because delegates for the same method on
                    // the same instance compare equal.
                    item.PropertyChanged -= new PropertyChangedEventHandler(this.OnItemPropertyChanged);
                    item.PropertyChanged += new PropertyChangedEventHandler(this.OnItemPropertyChanged);
                }
            }
            catch { }

            try
            {
                foreach(var item in SmartViewsConfig.AssemblyViewConfigItems)
                {
                    if(item.ViewTemplate != null)
                    {
                        item.ViewTemplate.PropertyChanged -= new PropertyChangedEventHandler(this.OnItemPropertyChanged);
                        item.ViewTemplate.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnItemPropertyChanged);
                    }
                }

            }
            catch { }

        }


        private SheetTemplateConfigItem _sheetConfig;

        private TagTemplateConfigItem _tagConfig;
          
        private MaterialTakeOffTemplateConfigItem _takeOffConfig;
          
        private ScheduleTemplateConfigItem _scheduleConfig;
          
        /// <summary>
        /// Kept beside ScheduleConfig as its own field, and it is not one of the base overrides.
        /// </summary>
        private ScheduleTemplateConfigItem _singleScheduleConfig;
        public ScheduleTemplateConfigItem SingleScheduleConfig
        {
            get { return _singleScheduleConfig; }
            set
            {
                _singleScheduleConfig = value;                
            }
        }
         

        private SmartViewConfig _assemblyViewsConfig;
        public SmartViewConfig SmartViewsConfig
        {
            get { return _assemblyViewsConfig; }
            set { 
                _assemblyViewsConfig = value;
                // Runs after the field is set, so the hooks attach to the new config's items;
                // items of a previously assigned config keep their handlers.
                RefreshConfigValuesAfterReadFromFile();
            }
        }


        /// <summary>
        /// Gives the same object as SmartViewsConfig through IViewConfig, and XmlIgnore keeps that
        /// second path out of the XML.
        /// </summary>
        [XmlIgnore]
        public IViewConfig ViewsConfig
        {
            get { return _assemblyViewsConfig; }
        }

        public override ScheduleTemplateConfigItem ScheduleConfig
        {
            get { return _scheduleConfig; }
            set { 
                _scheduleConfig = value;               
            }
        }

        public override MaterialTakeOffTemplateConfigItem TakeOffConfig
        {
            get { return _takeOffConfig; }
            set { 
                _takeOffConfig = value;                
            }
        }

        public override TagTemplateConfigItem TagConfig
        {
            get { return _tagConfig; }
            set { 
                _tagConfig = value;                
            }
        }

        public override SheetTemplateConfigItem SheetConfig
        {
            get { return _sheetConfig; }
            set { _sheetConfig = value; }
        }


        /// <summary>
        /// Only the listed property names trigger the check. Its result is not kept here because
        /// Persist runs the check again before saving. A null SmartViewsConfig or event argument
        /// throws and is swallowed.
        /// </summary>
        public void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var propertiesAffectingIsCompareAllItems = new List<string>() { 
                                                                        "AssemblieViewType", 
                                                                        "ViewTemplateId",
                                                                        "CreateView",
                                                                        "CreateFreeView",
                                                                        "ViewTemplate",
                                                                        "LayerType",
                                                                        "ViewNumber",
                                                                        "SheetNumberPrefix",
                                                                        "SheetNumberPostfix"
};

                if (propertiesAffectingIsCompareAllItems.Contains(e.PropertyName))
                {
                    SmartViewsConfig.IsAllItemsUniquelyComparable();
                }
            }
            catch { }

        }

        /// <summary>
        /// Pairs the GUID with the configuration name, both taken from the base class.
        /// </summary>
        public GuidAndName GetConfigurationData()
        {
            return new GuidAndName(this.GUID, ConfigurationName);
        }
    }

}
