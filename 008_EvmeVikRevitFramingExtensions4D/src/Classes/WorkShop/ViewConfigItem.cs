using EvmeVik.ElementUtils;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    public class ViewConfigItem
    {
        /// <summary>
        /// Returns false only when the final name differs from prefix + name; a null view, a blank
        /// combined name, or any exception all return true.
        /// </summary>
        public bool SetViewName(View view, string name, string viewNamePrefix = "", bool tryToSetOtherNameIfFailedToSetPassedOne = false, bool addErrorsToLog = true)
        {
            try
            {
                if (view != null && !string.IsNullOrWhiteSpace(viewNamePrefix + name))
                {
                    if (tryToSetOtherNameIfFailedToSetPassedOne)
                    {
                        string str = name;
                        for (int index = 1; index <= 5; ++index)
                        {
                            try
                            {
                                view.SetViewName(viewNamePrefix + str);
                                break;
                            }
                            catch
                            {
                                // Next attempt appends the counter, e.g. prefix + "Wall1" after
                                // "Wall" fails; five tries, the last fallback being name + "4".
                                str = name + index.ToString();
                            }
                        }
                    }
                    else
                        view.SetViewName(viewNamePrefix + name);
                    // Compares against the requested name, so a numbered fallback that did succeed
                    // still counts as failure and is logged.
                    if (view.GetViewName() != viewNamePrefix + name)
                    {
                        if (addErrorsToLog)
                            Forms.AssemblyErrorReport.AssemblyErrorLoger.Log(Forms.AssemblyErrorReport.ReportItemType.SettingAssemblyViewNameFailed, view, string.Format(Resources.ML.SmartAssembliesML.GetString(Resources.ML.SmartAssemblies.warnSettingAssemblyViewNameFailed), viewNamePrefix + name));
                        return false;
                    }
                }
            }
            catch
            {
            }
            return true;
        }
    }
}
