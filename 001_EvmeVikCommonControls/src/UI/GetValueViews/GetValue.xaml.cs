using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvmeVik.CommonControls.UI.GetValueViews
{
    /// <summary>
    /// Asks for one value, for example a configuration name. OK closes with true unless the value
    /// is blank (and allowEmptyValue is false) or is one of ReservedNames.
    /// </summary>
    public partial class GetValue : Window
    {
        private readonly bool _allowEmptyValue;

        public GetValue(bool allowEmptyValue)
        {
            _allowEmptyValue = allowEmptyValue;
            InitializeComponent();
            Loaded += (s, e) => tbValue.Focus();
        }

        /// <summary>
        /// Values that are refused, compared without case (for example the names already taken).
        /// </summary>
        public List<string> ReservedNames { get; set; } = new List<string>();

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            string value = tbValue.Text;
            if (!_allowEmptyValue && string.IsNullOrWhiteSpace(value))
                return;
            if (ReservedNames != null && ReservedNames.Any(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(this, string.Format("\"{0}\" is already used.", value), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            DialogResult = true;
        }
    }
}
