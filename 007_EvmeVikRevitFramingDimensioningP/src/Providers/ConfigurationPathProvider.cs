/*
 * Resolves the folder that holds element measure configuration files. It takes the base path from
 * the path config provider and, when that folder exists, creates and returns a subfolder named
 * after the display unit. If creating the subfolder fails, the exception is swallowed and the base
 * path is returned instead. The unit comes through a provider, either passed in directly or built
 * by wrapping a fixed DisplayUnit in QuickProvider.
 */
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using EvmeVik.Utilities.Extensions;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using System;
using System.IO;

namespace EvmeVik.Revit.FramingDimensioning.Plugin.Providers
{
    public class ConfigurationPathProvider : IProvider<string>
    {
        private readonly IProvider<ConfigurationPathConfig> _pathConfigProvider;
        private readonly IProvider<DisplayUnit> _unitProvider;

        public ConfigurationPathProvider(IProvider<ConfigurationPathConfig> pathConfigProvider,DisplayUnit unit) : this (pathConfigProvider,new QuickProvider<DisplayUnit>(unit))
        {

        }
        public ConfigurationPathProvider(IProvider<ConfigurationPathConfig> pathConfigProvider, IProvider<DisplayUnit> unitProvider)
        {
            _pathConfigProvider = pathConfigProvider;
            _unitProvider = unitProvider;
        }


        /// <summary>
        /// Provide concrete location where configuration files with element measure rule of framing components hide. Path=[pathConfigSettings]\[unit].
        /// </summary>
        /// <returns>Example path = [Settings.ElementMeasureConfigsFolderPath]\Millimeters.</returns>
        public string Provide()
        {
            // The path config provider is asked on every call, so any caching depends on the
            // provider passed in.
            var path = _pathConfigProvider.Provide().GetPath();

            // if path+unit does not exist - create unit directory 

            path = TryCreateUnitDirectoryIfNotExists(path);

            return path;
        }

        private string TryCreateUnitDirectoryIfNotExists(string path)
        {
            // A missing base folder is returned as is, and no unit subfolder is created under it.
            if (!Directory.Exists(path))
            {
                return path;
            }

            // With no unit provider the name stays empty, and Path.Combine(path, "") yields path
            // itself, so the base folder is returned.
            string unit = "";

            if (_unitProvider != null)
            {
                // For example, DisplayUnit.METRIC becomes "metric" here before FirstLetterToUpper
                // is applied.
                unit = _unitProvider.Provide().ToString().ToLower();
                unit = unit.FirstLetterToUpper();
            }
            
            if (TryCreateUnitDirectory(path, unit))
                path = Path.Combine(path, unit);

            // do not crash plugin. User can create config in existing folders.

            return path;
        }

        private bool TryCreateUnitDirectory(string path, string unit)
        {
            string unitExistPath = Path.Combine(path, unit);

            try
            {
                // CreateDirectory also succeeds when the folder already exists, so an existing
                // unit folder still yields true and its path.
                Directory.CreateDirectory(unitExistPath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
