using System;
using System.Windows;
using EvmeVik.Revit.WPFStyles.Application.User.ModelsC.Classes;
using EvmeVik.Revit.WPFStyles.Events;

namespace EvmeVik.CommonControls.UI.ToolTipModlessWindow
{
    /// <summary>
    /// Modeless help window that stays docked to its main window: it follows the
    /// MainWindowLocationChangedEvent the main window publishes while it is open.
    /// </summary>
    public partial class TooltipModelessView : Window
    {
        public TooltipModelessView()
        {
            InitializeComponent();
            EventAgregatorProvider.GetWpfStylesEventAggregator().GetEvent<MainWindowLocationChangedEvent>().Subscribe(MainWindowLocationChanged);
            Closed += TooltipModelessView_Closed;
        }

        private void MainWindowLocationChanged(MainWindowLocationChangedPayload payload)
        {
            if (payload == null)
                return;
            Top = payload.Top;
            Left = payload.Left;
        }

        private void TooltipModelessView_Closed(object sender, EventArgs e)
        {
            EventAgregatorProvider.GetWpfStylesEventAggregator().GetEvent<MainWindowLocationChangedEvent>().Unsubscribe(MainWindowLocationChanged);
        }
    }
}
