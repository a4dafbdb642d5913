/*
 * An invisible WPF element that passes the value of In on to whatever Out is bound to. When In
 * changes and Out has a binding, the new value is copied to Out. If Out takes a non-local value
 * that differs from In, Out is reset to In later through the dispatcher, so Out keeps mirroring
 * In.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.Validation
{
    public class Proxy : FrameworkElement
    {
        public static readonly DependencyProperty InProperty = DependencyProperty.Register(
            "In", typeof(object), typeof(Proxy),
            new FrameworkPropertyMetadata(
                (p, args) =>
                {
                    // The copy happens only while Out has a binding; without one, changes to In
                    // are not pushed anywhere.
                    if (BindingOperations.GetBinding(p, OutProperty) != null)
                        (p as Proxy).Out = args.NewValue;
                })
            {
                BindsTwoWayByDefault = false,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

        public static readonly DependencyProperty OutProperty = DependencyProperty.Register(
            "Out", typeof(object), typeof(Proxy), new FrameworkPropertyMetadata(
                (p, args) =>
                {
                    // Only values whose base source is not Local are checked for the revert.
                    if (DependencyPropertyHelper.GetValueSource(p, args.Property).BaseValueSource != BaseValueSource.Local)
                    {
                        var prox = p as Proxy;


                        var inVal = prox.In;
                        // Here != compares object references, so two boxed values that are equal
                        // still count as different and trigger the reset.
                        if (args.NewValue != inVal)
                        {
                            // The reset is queued at DataBind priority instead of being set inside
                            // this callback, so it runs after the current property change has
                            // finished.
                            Dispatcher.CurrentDispatcher.BeginInvoke(
                               DispatcherPriority.DataBind,
                               (System.Action)(() => prox.Out = prox.In));
                        }
                    }
                })
            {
                BindsTwoWayByDefault = true,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
        public Proxy()
        {
            // Hidden keeps the element out of view while it still takes layout space and its
            // bindings still work.
            Visibility = Visibility.Hidden;
        }

        public object In
        {
            get => GetValue(InProperty);
            set => SetValue(InProperty, value);
        }

        public object Out
        {
            get => GetValue(OutProperty);
            set => SetValue(OutProperty, value);
        }
    }
}
