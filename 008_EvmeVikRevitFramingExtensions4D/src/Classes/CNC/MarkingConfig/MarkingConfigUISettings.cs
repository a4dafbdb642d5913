/*
 * Holds switches for which nodes and tabs a marking configuration screen includes, plus a map of
 * tab settings for each category. The frame naming node and the four part filter, material and
 * member type tabs default to off. The common settings tab, the details and filters nodes, and the
 * plate, stud, CLT panel and module marking nodes default to on.
 */
using System.Collections.Generic;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    public class MarkingConfigUISettings
    {

        #region MainWindow

        public bool AddFrameNamingNode { get; set; } = false;
        public bool AddPartFiltersTab { get; set; } = false;
        public bool AddMaterialTab { get; set; } = false;
        public bool AddMemberTypeNameTab { get; set; } = false;
        public bool AddMemberTypeIdNameTab { get; set; } = false;

        /// <summary>
        /// Show Tab CommonSettings. Следует добавлять значения Visible на 4 маркера в параметрах
        /// </summary>
        public bool AddCommonSettingsTab { get; set; } = true;

        public bool AddDetailsNode { get; set; } = true;
        public bool AddFiltersNode { get; set; } = true;

        public bool AddPlatesMarkingNode { get; set; } = true;
        public bool AddStudsMarkingNode { get; set; } = true;
        public bool AddCltPanelsMarkingNode { get; set; } = true;
        
        public bool AddModuleMarkingNode { get; set; } = true;

        #endregion


        /// <summary>
        /// Starts empty, so indexing a category that was never added throws KeyNotFoundException;
        /// add entries first or use TryGetValue.
        /// </summary>
        public Dictionary<MarkingUiCategory, MarkingTabUISettings> TabsUiSettings = 
            new Dictionary<MarkingUiCategory, MarkingTabUISettings>();
    }
}
