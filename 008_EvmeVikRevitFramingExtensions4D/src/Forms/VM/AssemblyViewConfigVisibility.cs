/*
 * Carries the visibility flags and the tool name that decide which parts of the assembly view
 * configuration window are shown. Two static factories return presets. The wall/floor preset keeps
 * every field default. The SmartAssemblies preset shows multi-configuration and view template,
 * hides frame configuration, the other tabs and view scale, and in truss mode hides the details
 * tab as well.
 */
using System;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.VM
{
    public class AssemblyViewConfigVisibility
    {
        /// <summary>
        /// This delegate takes a bool and an object and returns a nullable bool. It is a public
        /// field with no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public Func<bool, object, bool?> ShowDimensionigWindow;

        private bool _frameConfigurationVisible = true;
        private bool _otherTabsVisible = true;
        private bool _viewScaleVisible = true;
        /// <summary>
        /// Fields without initializers default to false, so the view template and multi
        /// configuration parts start hidden in the default preset.
        /// </summary>
        private bool _viewTemplateVisible;
        private string _toolName = "";
        private bool _detailsViewTabVisible = true;
        private bool _multiConfigurationVisible;

        public string ToolName
        {
            get { return _toolName; }
            set => _toolName=value;
        }

       

        public bool MultiConfigurationVisible 
        { 
            get { return _multiConfigurationVisible; }
            set { _multiConfigurationVisible = value; }
        }


        public bool FrameConfigurationVisible
        {
            get { return _frameConfigurationVisible; }
            set { _frameConfigurationVisible = value; }
        }

        public bool OtherTabsVisible
        {
            get { return _otherTabsVisible; }
            set { _otherTabsVisible = value; }
        }

        public bool ViewScaleVisible
        {
            get { return _viewScaleVisible; }
            set { _viewScaleVisible = value; }
        }

        public bool ViewTemplateVisible
        {
            get { return _viewTemplateVisible; }
            set { _viewTemplateVisible = value; }
        }

        public bool DetailsViewTabVisible
        {
            get { return _detailsViewTabVisible; }
            set { _detailsViewTabVisible = value; }
        }

        public static AssemblyViewConfigVisibility GetSmartAssembliesSettings()
        {
            AssemblyViewConfigVisibility assemblyViewConfigVisibility = new AssemblyViewConfigVisibility();
            // The backing fields are written directly here, so the property setters are skipped
            // for these flags.
            assemblyViewConfigVisibility._multiConfigurationVisible = true;
            assemblyViewConfigVisibility._frameConfigurationVisible = false;
            assemblyViewConfigVisibility._otherTabsVisible = false;


            assemblyViewConfigVisibility._viewScaleVisible = false;
            assemblyViewConfigVisibility._viewTemplateVisible = true;

            assemblyViewConfigVisibility.ToolName= "SmartAssemblies";

            // This reads global state at call time. When IsTruss is false, the details view tab
            // keeps its default of true.
            if(GLOBAL_PARAMETERS.IsTruss)
            {
                assemblyViewConfigVisibility.DetailsViewTabVisible = false;
            }

            return assemblyViewConfigVisibility;
        }

        public static AssemblyViewConfigVisibility GetWallFloorAssembliesSettings()
        {
            return new AssemblyViewConfigVisibility();
        }

        public AssemblyViewConfigVisibility() { }

    }
}
