/*
 * Builds the summary figures for an assembly error report from the static log held by
 * AssemblyErrorLoger. The constructor reads that shared log once: it picks one SDC name or
 * "-Various-", takes the project label from the first item that has a project name, and counts the
 * created assemblies. It then strips those created entries so only warnings remain, and counts the
 * distinct assembly names among them.
 */
using Ac.Mui;

using System.Collections.Generic;
using System.Linq;


namespace EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public class AssemblyErrorLogerVM
    {
        private string projectName = "";

        private string sdcName = "-Various-";

        private int createdUpdatedCount = 6;

        private int warningCount = 3;

        private int okCount = 1;

        /// <summary>
        /// This holds the same list object as AssemblyErrorLoger.LogItems, and it is set before the
        /// constructor body runs, so the RemoveAll below also removes entries from the static log.
        /// </summary>
        public List<AssemblyErrorLogItem> LogItems = AssemblyErrorLoger.LogItems;
        public string ProjectName
        {
            get { return projectName; }
            set => projectName = value;
        }

        public string SDCName
        {
            get { return sdcName; }
            set => sdcName = value;
        }

        public int CreatedUpdatedCount
        {
            get { return createdUpdatedCount; }
            set => createdUpdatedCount = value;
        }

        public int WarningCount
        {
            get { return warningCount; }
            set => warningCount = value;
        }

        public int OkCount
        {
            get { return okCount; }
            set => okCount = value;
        }

        public AssemblyErrorLogerVM()
        {
            if (LogItems != null)
            {
                SDCName = AssemblyErrorLoger.SDCName;

                if (AssemblyErrorLoger.SDCNames.Count > 1)
                {
                    // Duplicates are dropped first, so names A, A still keep the value from
                    // AssemblyErrorLoger.SDCName; only two or more distinct names switch to
                    // -Various-.
                    AssemblyErrorLoger.SDCNames = AssemblyErrorLoger.SDCNames.Distinct().ToList();

                    if (AssemblyErrorLoger.SDCNames.Count > 1)
                    {
                        SDCName = "-Various-";
                    }
                }

                var projectItem = LogItems.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.GetProjectName()));

                if (projectItem != null)
                {
                    ProjectName = Localization.GetString("labelCurrentProject", "Current Project") + " - " + projectItem.GetProjectName();
                }

                CreatedUpdatedCount = LogItems.Count(x => x.TypeOfLogItem == ReportItemType.AssemblyCreated);

                // This must run after the created count is taken; whatever remains is counted as
                // warnings.
                LogItems.RemoveAll(x => x.TypeOfLogItem == ReportItemType.AssemblyCreated);

                WarningCount = LogItems.Select(x => x.AssemblyName).Distinct().Count();

                // For example, 6 created entries and 3 distinct assemblies with warnings give an
                // OK count of 3.
                OkCount = CreatedUpdatedCount - WarningCount;
            }

        }
    }
}
