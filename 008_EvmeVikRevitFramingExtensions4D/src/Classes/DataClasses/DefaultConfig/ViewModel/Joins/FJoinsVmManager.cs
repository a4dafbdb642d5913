/*
 * Keeps a list of free-end join view models and repeats one operation over all of them: refreshing
 * beam types, writing edits back to an end segment or to the default wall frame, or running a
 * caller's action on each parameter list. Each fan-out is wrapped in an empty catch, so an
 * exception from one view model silently stops the rest of the list.
 */
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins
{
    public class FJoinsVmManager
    {
        public List<FJoinInfoWPF> ViewModels = new List<FJoinInfoWPF>();
        public FJoinsVmManager() { }

        public void Add(FJoinInfoWPF fJoinInfo)
        {
            ViewModels.Add(fJoinInfo);
        }

        /// <summary>
        /// Passes each model's parameters and group name to the shared re-trigger.
        /// </summary>
        internal void RetrigerBeamType()
        {
            try
            {
                foreach (var item in this.ViewModels)
                {
                    DefaultFrameInfoWPF.ReTriggerFrameJoinBeamTypes(item.RuleParameters, item.GroupName);
                }
            }
            catch
            {
            }
        }

        internal void UpdateFromRuleParameters(EndFrameSegment endSegment, Document doc)
        {
            try
            {
                ViewModels.ForEach(x => x.UpdateFromRuleParameters(endSegment, doc));
            }
            catch
            {
            }
        }

        internal void UpdateFromRuleParameters(DefaultWallFrameInfo defaultWallFrameInfo, Document doc)
        {

            try
            {
                ViewModels.ForEach(x => x.UpdateFromRuleParameters(defaultWallFrameInfo, doc));
            }
            catch
            {
            }

        }

        public void ExecuteOnRuleParameters(Action<ObservableCollectionEx<RuleParameterExtended>> actionToExecute)
        {
            try
            {
                this.ViewModels.ForEach(x => actionToExecute.Invoke(x.RuleParameters));
            }
            catch
            {
            }
        }
    }
}
