using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvmeVik.Revit.FramingDimensioning.Common.Executors;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    /// <summary>
    /// The smart dimensions panel's buttons, one per action, the groups apart.
    /// </summary>
    public class AsyncView : UserControl
    {
        public AsyncView(AsyncMainViewModel viewModel)
        {
            DataContext = viewModel;
            var panel = new StackPanel { Margin = new Thickness(4) };
            if (viewModel != null)
            {
                foreach (IGrouping<string, TaskAction> group in viewModel.TaskActions.GroupBy(a => a.Group))
                {
                    if (panel.Children.Count > 0)
                        panel.Children.Add(new Separator());
                    foreach (TaskAction action in group)
                        panel.Children.Add(new Button
                        {
                            Content = action.Name,
                            ToolTip = action.Tooltip?.Description,
                            Margin = new Thickness(2),
                            Command = viewModel.ExecuteTaskCommand,
                            CommandParameter = action,
                        });
                }
            }
            Content = new ScrollViewer { Content = panel };
        }
    }
}
