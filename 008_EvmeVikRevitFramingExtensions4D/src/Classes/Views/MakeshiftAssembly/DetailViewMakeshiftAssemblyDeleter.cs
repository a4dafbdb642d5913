/*
 * Deletes the makeshift-assembly section views belonging to a set of framed hosts, behind a
 * cancellable progress window. The static entry gathers hosts from the UI document and builds a
 * deleter only when at least one exists. Delete then looks up each host's views through the base
 * class's cached grouping and removes them one host at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Ac.ProgressBar;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    public class DetailViewMakeshiftAssemblyDeleter : DetailViewMakeshiftAssemblyControllerBase
    {
        public DetailViewMakeshiftAssemblyDeleter(UIDocument uiDoc) : base(uiDoc)
        {
        }
        
        public static Result PromptToDeleteMakeshiftAssembly(UIDocument uiDoc)
        {
            var result = Result.Succeeded;
            
            // Any exception while gathering hosts is swallowed, and the method then reports
            // Succeeded, as it does when there are no hosts.
            try
            {
                var frameHosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(uiDoc);
                if (frameHosts.Any())
                {
                    DetailViewMakeshiftAssemblyDeleter deleter = new DetailViewMakeshiftAssemblyDeleter(uiDoc);
                    return deleter.Delete(frameHosts);
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        public Result Delete(List<WallAndFrames> frameHosts)
        {
            try
            {
                Progress.Show(FramingLocalizationUtils.GetString("messageDeletingViews"));
                Progress.ShowCancelButton();


                var i = 0;
                foreach (var hostAndFrames in frameHosts)
                {
                    //check if the user cancelled the process
                    if (Progress.IsShown && Progress.WasTerminatedByUser)
                    {
                        return Result.Cancelled;
                    }

                    // The counter is pre-incremented, so the second of five hosts passes 2 and 5
                    // to the format string.
                    Progress.SetStatus(string.Format(
                        FramingLocalizationUtils.GetString("messageDeletingMultipleSectionViews"), ++i,
                        frameHosts.Count));
                    Progress.SetTitle(
                        $"{FramingLocalizationUtils.GetString("messageDeletingViews")}. " +
                        $"{string.Format(FramingLocalizationUtils.GetString("globalMessagElementMark"), ParameterUtilsAc.GetMark(hostAndFrames.FrameHost.DirectFrameHost))}");

                    var framingHost = hostAndFrames.FrameHost;
                    // useThisHost is true, so each host's own views are removed even if an
                    // override element was set on this controller.
                    var allViewsOfHost = GetAllViewsOfHost(framingHost.DirectFrameHost, true);
                    DocumentUtils.Delete(allViewsOfHost, UiDoc.Document);
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                if (Progress.IsShown) Progress.Hide();
            }

            return Result.Succeeded;
        }
    }
}
