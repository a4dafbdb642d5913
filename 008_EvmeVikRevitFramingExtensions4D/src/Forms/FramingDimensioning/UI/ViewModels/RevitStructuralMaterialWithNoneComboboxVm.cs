using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels
{
    /// <summary>
    /// Choice of the structural material a rule's elements must have; null stands for none.
    /// </summary>
    public class RevitStructuralMaterialWithNoneComboboxVm : BindableBase
    {
        private readonly StructuralMaterialFilterConfig _config;
        private Visibility _visibility;

        public RevitStructuralMaterialWithNoneComboboxVm() : this(new StructuralMaterialFilterConfig())
        {
        }

        public RevitStructuralMaterialWithNoneComboboxVm(StructuralMaterialFilterConfig config)
        {
            _config = config;
        }

        public IEnumerable<StructuralMaterialType?> Materials =>
            new StructuralMaterialType?[] { null }.Concat(Enum.GetValues(typeof(StructuralMaterialType)).Cast<StructuralMaterialType?>());

        public StructuralMaterialType? SelectedMaterial
        {
            get => _config.Material;
            set
            {
                _config.Material = value;
                OnPropertyChanged();
            }
        }

        public Visibility Visibility
        {
            get => _visibility;
            private set => SetProperty(ref _visibility, value);
        }

        public void SetVisibility(Visibility visibility) => Visibility = visibility;
    }
}
