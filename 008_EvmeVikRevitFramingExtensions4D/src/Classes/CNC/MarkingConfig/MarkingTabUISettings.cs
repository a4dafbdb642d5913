/*
 * Holds one WPF Visibility value for each setting control of a marking tab, so each control can be
 * shown or collapsed on its own. Instances are the values stored in
 * MarkingConfigUISettings.TabsUiSettings, one per category. The properties fall into two groups:
 * detailed position marking and planned marking types. Detailed position marking is split again
 * into marks over each element and marks on the left or right side of a frame. Most properties
 * start Visible, and a few start Collapsed.
 */
using System.Windows;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    public class MarkingTabUISettings
    {

        #region DetailedPositionSettings - Детальная простановка позиций

        /// <summary>
        /// Дополнительные свойства для вывода линий детальной Simple - Detailed, PositionMark.json
        /// </summary>
        public Visibility PrintDetailPositionLinesVisible { get; set; } = Visibility.Collapsed;

        

        #region Position over each element

        /// <summary>
        /// All five settings in this group default to Visible, so every option over each element
        /// shows unless a caller collapses it.
        /// </summary>
        public Visibility EnablePrintElementPositionMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextSettingsVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextSizeVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextPositionVisible { get; set; } = Visibility.Visible;

        #endregion

        #region Position on Left/Right side of frame

        public Visibility PositionElementMarkingTextSettingsVisible { get; set; } = Visibility.Visible;
        public Visibility PositionElementMarkingTextSizeVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionGroupVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility IncludeRotatedPrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility IncludeWithCutEndsPrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextYesNoBtlVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextVerticalBtlVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextHorizontalBtlVisible { get; set; } = Visibility.Visible;

        public Visibility ElementMarkingHeightOfTextVisible { get; set; } = Visibility.Visible;
        public Visibility PositionElementMarkingHeightOfTextVisible { get; set; } = Visibility.Visible;
        public Visibility ElementMarkingTextCrossMeasOffsetVisible { get; set; } = Visibility.Visible;
        /// <summary>
        /// This flag and the two project side layout flags below it start Collapsed, unlike the
        /// rest of this group.
        /// </summary>
        public Visibility MoveOverlappingPositionMarksVisible { get; set; } = Visibility.Collapsed;
        public Visibility ProjectLeftElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;
        public Visibility ProjectRightElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;


        #endregion



        #endregion

        #region MarkingTypeCategorySettings - Простановка планируемых типов маркировок

        /// <summary>
        /// The annotation tab starts Collapsed and appears only once a caller sets this to Visible.
        /// </summary>
        public Visibility ElementAnnotationTabVisible { get; set; } = Visibility.Collapsed;

        #endregion



    }
}
