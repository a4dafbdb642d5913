/*
 * Wraps a frame-join split data object for data binding and passes reads and writes of split type,
 * layer lengthening and stud position straight through to the wrapped model. IsBuildInPlaceEnabled
 * holds no state of its own: it is computed from the split type and stud position. For that
 * reason, changing either of those raises a change notice under its name. The T-join flag is fixed
 * at construction and only decides whether the split-type control is shown.
 */
using System.Xml.Serialization;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Split
{
    public class FrameJoinSplitDataVm : BindableBase
    {
        private PlateSplitFromFrameEnds.FrameJoinSplitData _model;
        private readonly bool _isTJoin;
        public FrameJoinSplitDataVm(PlateSplitFromFrameEnds.FrameJoinSplitData model, bool isTJoin)
        {
            _isTJoin = isTJoin;
            _model = model;
        }

        public PlateSplitFromFrameEnds.FrameJoinSplitData Model
        {
            get => _model;
            // Replacing the model raises no change notice, so bound controls keep their old values
            // until they read again.
            set => _model = value;
        }

        public System.Windows.Visibility SplitTypeVisibility
        {
            // For a T-join the split type cannot be chosen, so the control is collapsed.
            get => _isTJoin ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        public SplitMode SplitType
        {
            get => _model.SplitType;
            set
            {
                _model.SplitType = value;
                // Only the dependent property is announced; SplitType itself raises no notice
                // here.
                OnPropertyChanged("IsBuildInPlaceEnabled");
            }
        }

        public LengthenShortenByConnectedLayerWidth LengthenShortenByConnectedLayer
        {
            get => _model.LengthenShortenByConnectedLayer;
            set => _model.LengthenShortenByConnectedLayer = value;
        }

        public int SplitAtStudPossition
        {
            get => _model.SplitAtStudPossition;
            set
            {
                _model.SplitAtStudPossition = value;
                // A different stud position can flip IsBuildInPlaceEnabled, so bindings are told
                // to read it again.
                OnPropertyChanged("IsBuildInPlaceEnabled");
            }
        }

        public bool IsBuildInPlaceEnabled
        {
            // Both conditions must hold. For example, stud position 2 in Split mode gives true,
            // but stud position 0 in Split mode gives false.
            get => _model.SplitAtStudPossition != 0 && _model.SplitType == SplitMode.Split;
        }
    }
}
