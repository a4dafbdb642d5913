using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Forms;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement.Horizontal
{
    /// <summary>
    /// Edits the additional element a picked member belongs to, in the framing configuration
    /// window, and rebuilds the frame with it.
    /// </summary>
    public static class AdditionalHorizontalElementModify
    {
        /// <summary>
        /// A member that is no additional element of the frame opens nothing (Succeeded); Cancel
        /// in the window gives Cancelled, as does a rebuild the user stopped.
        /// </summary>
        public static Result PromptToAdditionalElement(WallAndFrames selectedFrame, Element selectedStud,
            MultiHostMiscServices.ModifyAdditionalCaptions captions, BeamTypesCahce beamCache, FrameHostType frameHostType)
        {
            var frame = selectedFrame.Frames[0];
            var additionalElement = FindByMember(frame, selectedStud.Id);
            if (additionalElement == null)
                return Result.Succeeded;

            var doc = selectedFrame.FrameHost.Document;
            var frm = new MainWindow(frameHostType);
            frm.Init(additionalElement, frame, doc, beamCache);
            frm.SetTitle(GetCaption(additionalElement.AddType, captions), doc, frame);
            frm.configGrid.Visibility = frm.configBorder.Visibility = System.Windows.Visibility.Collapsed;
            frm.ShowDialog();

            if (!(frm.DialogResult.HasValue && frm.DialogResult.Value))
                return Result.Cancelled;

            var framingUpdater = FramingUpdater.GetUpdaterForFrame(selectedFrame.FrameHost, frame);
            frame.PersistOn(selectedFrame.FrameHost, framingUpdater.MainLayer);
            return framingUpdater.UpdateFrame(frame, wasManuallyModified: true) ? Result.Cancelled : Result.Succeeded;
        }

        /// <summary>
        /// The additional element of the frame built with the member, if any.
        /// </summary>
        public static AdditionalElementCreateData FindByMember(TotalFrame frame, ElementId memberId)
        {
            return frame.AdditionalElements.FirstOrDefault(x => x.CreatedSegment != null && x.CreatedSegment.BeamIds.Contains(memberId));
        }

        /// <summary>
        /// The window title for the kind of element: a stud, or a horizontal (also diagonal) one.
        /// </summary>
        public static string GetCaption(AdditionalElementType addType, MultiHostMiscServices.ModifyAdditionalCaptions captions)
        {
            return addType == AdditionalElementType.Vertical ? captions?.ModifyAdditionalStud : captions?.ModifyAdditionalHorizontal;
        }
    }
}
