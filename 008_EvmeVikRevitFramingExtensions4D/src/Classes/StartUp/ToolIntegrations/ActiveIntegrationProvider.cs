/*
 * Stores which framing integration is active in ActiveIntegration.xml inside the main tool's
 * "<name> 20<version> User Settings" folder; the path is fixed at construction. SetActive writes
 * the tool's Guid and display name, and GetActive reads them back. Both swallow exceptions, so a
 * failed write goes unnoticed and a missing or unreadable file yields null.
 */
using System;
using System.IO;
using Ac.Revit.FramingIntegration;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations
{
    public class ActiveIntegrationProvider
    {
        private readonly string _path;

        public ActiveIntegrationProvider(FramingToolDefinition mainTool)
        {
            var toolsRevitVersionYears = "20" + mainTool.VersionMajor;
            _path = Path.Combine(GetPath(toolsRevitVersionYears, mainTool.DisplayName), "ActiveIntegration.xml");
        }

        public void SetActive(IFramingTool integration)
        {
            try
            {
                ApplicationData.SerializeXml(new ActiveIntegration(integration.Definition.Guid, integration.Definition.DisplayName), _path);
            }
            catch (Exception)
            {
            }
        }

        public ActiveIntegration GetActive()
        {
            try
            {
                return ApplicationData.DeserializeXmlFromPath(typeof(ActiveIntegration), _path, false) as ActiveIntegration;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Uses the same folder naming as the main-tool settings folder built at startup.
        /// </summary>
        private static string GetPath(string toolsRevitVersionYears, string mainToolComponentDisplayName)
        {
            var toolsTitle = mainToolComponentDisplayName + " " + toolsRevitVersionYears + " User Settings";
            string allSettings = ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, false);
            ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, true);
            return allSettings;
        }
    }
}
