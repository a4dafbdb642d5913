using EvmeVik.ElementUtils;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop
{
    public class ViewConfigItem
    {
        /// <summary>
        /// Returns false when the final name differs from prefix + name, as when the view cannot
        /// take it; a null view or a blank combined name returns true.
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
                    {
                        try
                        {
                            view.SetViewName(viewNamePrefix + name);
                        }
                        catch
                        {
                            // A name the view cannot take leaves it as it was, which the check
                            // below reports.
                        }
                    }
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
