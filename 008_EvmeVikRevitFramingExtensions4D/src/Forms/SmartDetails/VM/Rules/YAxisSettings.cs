using System;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// Layout of a smart detail rule across the element (Y axis): its layout direction, whether the
    /// direction can be chosen and whether Y offsets apply.
    /// </summary>
    public class YAxisSettings : BindableBase, ICloneable
    {
        private LayoutDirection _yLayoutDirection;
        private bool _isEnabledYLayoutDirection = true;
        private bool _enableYOffsets = true;
        private string _displayName = "";

        public LayoutDirection YLayoutDirection { get => _yLayoutDirection; set => SetProperty(ref _yLayoutDirection, value); }

        public bool IsEnabledYLayoutDirection { get => _isEnabledYLayoutDirection; set => SetProperty(ref _isEnabledYLayoutDirection, value); }

        public bool EnableYOffsets { get => _enableYOffsets; set => SetProperty(ref _enableYOffsets, value); }

        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
