/*
 * Registers the framing tool's smart connection configurations folder in a path configuration
 * stored as PathConfiguration.xml under the SmartConnections app data folder. The public method
 * returns false when that configuration cannot be read. Otherwise it runs the caller's setup
 * callback and copies the tool library's Metric "Smart Connections Configurations" folder into the
 * main tool folder when the target is missing. It then activates that path or writes it into the
 * first blank slot. The configuration is saved in a finally block whatever happens.
 */
using System;
using Ac.Revit.FramingIntegration;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using System.IO;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations
{
    public class SmartDetailsIntegrationManager
    {
        public bool IntegrateToSmartDetails(IFramingTool tool, Document doc, Action<IFramingToolDefinition, Document> setStaticFieldsAndDirectories)
        {
            var pathConfig = GetSettings();
            // Short-circuits, so nothing is created or saved when the settings cannot be read.
            return pathConfig != null && IntegrateToSmartDetails(pathConfig, tool, doc, setStaticFieldsAndDirectories);
        }

        private bool IntegrateToSmartDetails(ConfigurationPathConfig pathConfig, IFramingTool tool, Document doc, Action<IFramingToolDefinition, Document> setStaticFieldsAndDirectories)
        {
            try
            {
                // Becomes false only when the target folder is missing and the metric source
                // folder is missing too; the path is then not registered, yet true is still
                // returned.
                bool resourcesFound = true;
                if (setStaticFieldsAndDirectories != null)
                {
                    // Invoked before the folder path below is built.
                    setStaticFieldsAndDirectories.Invoke(tool.Definition, doc);
                }

                string newFolderInLivePath = Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Smart Connections Configurations");
                if (!Directory.Exists(newFolderInLivePath))
                {
                    string l_CurrentConfigsFolder = Path.Combine(tool.Definition.LibraryLocation, "Metric", "Smart Connections Configurations");
                    if (InputOutputUtilities.DirectoryExists(l_CurrentConfigsFolder))
                    {
                        InputOutputUtilities.CopyDirectoryAndSubDirectories(l_CurrentConfigsFolder, newFolderInLivePath, true);
                    }
                    else
                    {
                        resourcesFound = false;
                    }
                }

                // When the path cannot be activated as an existing entry, the result is whatever
                // SetFirstBlank returns; every other route, including an exception, ends in true.
                if (resourcesFound && !pathConfig.ActivateIfPathExists(newFolderInLivePath))
                {
                    return pathConfig.SetFirstBlank(newFolderInLivePath);
                }
            }
            catch
            {
            }
            finally
            {
                // Saves even after an exception, so changes made before the failure are kept.
                SaveSettings(pathConfig);
            }
            return true;
        }

        private static string GetSmartDetailsSettingsFullPath()
        {
            return Path.Combine(ApplicationData.GetApplicationDataAndToolFolder("Tools 4 Revit", "SmartConnections"), "PathConfiguration.xml");
        }

        private static ConfigurationPathConfig GetSettings()
        {
            try
            {
                return ApplicationData.DeserializeXml(typeof(ConfigurationPathConfig), GetSmartDetailsSettingsFullPath()) as ConfigurationPathConfig;
            }
            catch
            {
            }
            return null;
        }

        private static void SaveSettings(ConfigurationPathConfig pathConfig)
        {
            try
            {
                ApplicationData.SerializeXmlWithPath(pathConfig, GetSmartDetailsSettingsFullPath());
            }
            catch
            {
            }
        }
    }
}
