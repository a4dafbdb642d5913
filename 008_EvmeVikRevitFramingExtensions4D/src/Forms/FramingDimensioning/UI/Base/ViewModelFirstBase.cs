using System;
using System.Windows;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base
{
    /// <summary>
    /// A view model that owns its window: it shows it as a dialog and keeps the result the window
    /// was closed with.
    /// </summary>
    public abstract class ViewModelFirstBase<TView> : BindableBase where TView : Window
    {
        protected ViewModelFirstBase(TView view)
        {
            View = view;
        }

        public TView View { get; }

        public bool ShowResult { get; protected set; }

        /// <summary>
        /// Raised by CloseView with the result the view is closed with.
        /// </summary>
        public event Action<bool> Close;

        protected void CloseView(bool result) => Close?.Invoke(result);

        public virtual bool ShowView()
        {
            View.ShowDialog();
            return ShowResult;
        }
    }
}
