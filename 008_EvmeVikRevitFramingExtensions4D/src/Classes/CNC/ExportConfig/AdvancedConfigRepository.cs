/*
 * Loads advanced export configurations from one directory and picks among them by name, by GUID or
 * by a stored default name. The constructor creates the directory, reads the default-name provider
 * and then calls ReLoad. ReLoad fills the shared _configurations sequence that every lookup reads.
 * If the constructor fails before that, Configurations stays null. Lookups mostly call
 * AddMissingConfigItems on what they return. They turn exceptions into a null, a partial list or a
 * new empty configuration.
 */
using EvmeVik.Repository.Common;
using EvmeVik.Repository.Configuration;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using System;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    public class AdvancedConfigRepository : IConfigurationFilesRepositorySimple<AdvancedConfigVM>
    {
        string _path;
        IEnumerable<DeserializedObjectFromFile<AdvancedConfigVM>> _configurations;
        DefaultConfigurationNameProvider _defaultConfigInfo;
        public DefaultConfigurationNameProvider DefaultConfigInfo { get => _defaultConfigInfo; set => _defaultConfigInfo = value; }
        public IEnumerable<DeserializedObjectFromFile<AdvancedConfigVM>> Configurations { get => _configurations; }

        /// <summary>
        /// ReLoad skips this file name, so it is never loaded as a configuration.
        /// </summary>
        string _excludeFile = "_Default_Configuration.xml";
        public AdvancedConfigRepository(string path)
        {
            try
            {
                _path = path;
                // Creates the folder when it is missing and leaves an existing folder as it is, so
                // the provider in ReLoad has a directory to scan.
                Directory.CreateDirectory(_path);
                _defaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(_path);
                // Runs after the default info is read. Any exception here is swallowed and leaves
                // Configurations unset.
                ReLoad();
            }
            catch
            {
            }
        }

        public string GetFullPath(string fileName)
        {
            return Path.Combine(_path, fileName);
        }

        public void ReLoad()
        {
            // Replaces the whole sequence on every call. The manager calls this after save-as,
            // rename and delete, so the list follows the files in the folder.
            SerializedTypeProvider provider = new SerializedTypeProvider(_path);
            provider.ExcludeNames = new List<string> { _excludeFile };
            _configurations = provider.GetObjectsAndFileInfoFromPath<AdvancedConfigVM>(true);
        }

        /// <summary>
        /// When no name matches or the lookup throws, falls back to the first configuration whose
        /// name is not "-1", without completing its items. That fallback sits outside the try, so a
        /// null Configurations throws to the caller.
        /// </summary>
        public DeserializedObjectFromFile<AdvancedConfigVM> GetDefaultConfig()
        {
            try
            {
                // Matches on the name stored by the default provider. The matched item is
                // completed with missing items before it is returned.
                var a = Configurations.FirstOrDefault(x => x.Item.ConfigurationName == _defaultConfigInfo.ConfigurationName);
                if(a!= null && a.Item!=null)
                {
                    a.Item.AddMissingConfigItems();
                    return a;
                }
            }
            catch
            {
            }
            //first element :
            return Configurations.FirstOrDefault(x => x.Item.ConfigurationName != "-1");
        }
        /// <summary>
        /// Picks in this order: the given name, then the stored default name, then the first loaded
        /// configuration, and completes whichever is chosen. An empty list triggers one ReLoad
        /// first. If nothing is loaded or anything throws, a new AdvancedConfigVM is returned, so
        /// the result is never null.
        /// </summary>
        public AdvancedConfigVM GetDefaultConfiggg(string defaultConfigName = null)
        {
            try
            {
                if (_configurations.Count() == 0)
                {
                    this.ReLoad();
                }
                var a = GetConfigBaseInfo();
                if(CollectionUtils.IsNullOrEmptyIList(a) == false)
                {
                    AdvancedConfigVM config = null;
                    if(!string.IsNullOrWhiteSpace(defaultConfigName))
                    {
                        // Example: with defaultConfigName "A" absent from the folder and a stored
                        // default "B" present, this misses and the next lookup returns "B".
                        config = a.Find(x => x.ConfigurationName == defaultConfigName);
                    }
                    if (config == null)
                    {
                        config = a.Find(x => x.ConfigurationName == _defaultConfigInfo.ConfigurationName);
                    }
                    if(config != null)
                    {
                        config.AddMissingConfigItems();
                        return config;
                    }
                    else
                    {
                        //return first element :
                        config = GetConfigBaseInfo().First();
                        if (config != null)
                        {
                            config.AddMissingConfigItems();
                            return config;
                        }
                    }
                }
            }
            catch 
            {
                //ignore
            }
            return new AdvancedConfigVM();
        }
        /// <summary>
        /// Collects every non-null loaded item after completing it with AddMissingConfigItems. An
        /// exception partway through returns the items gathered so far.
        /// </summary>
        public List<AdvancedConfigVM> GetConfigBaseInfo(bool addToCount = false)
        {
            List<AdvancedConfigVM> configs = new List<AdvancedConfigVM>();
            try
            {
                foreach (var item in Configurations)
                {
                    if (item != null && item.Item != null)
                    {
                        item.Item.AddMissingConfigItems();
                        configs.Add(item.Item);
                    }
                }
            }
            catch 
            {
                //ignore
            }
            return configs;
        }
        /// <summary>
        /// Same walk as GetConfigBaseInfo, but it leaves out the "-- Select Configuration --"
        /// placeholder and does not complete the items.
        /// </summary>
        public List<AdvancedConfigVM> GetConfigBaseInfoWithoutDefault(bool addToCount = false)
        {
            List<AdvancedConfigVM> configs = new List<AdvancedConfigVM>();
            try
            {
                foreach (var item in Configurations)
                {
                    if (item != null && item.Item != null)
                    {
                        if (item.Item.ConfigurationName != "-- Select Configuration --")
                        {
                            configs.Add(item.Item);
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return configs;
        }

        public AdvancedConfigVM GetConfiguration(string name)
        {
            AdvancedConfigVM res = null;
            try
            {
                // When no name matches, reading Item from the null result throws, and the catch
                // turns that into a null return.
                res =  this.Configurations.FirstOrDefault(x => x.Item.ConfigurationName == name).Item;
                if(res != null)
                {
                    res.AddMissingConfigItems();
                }
            }
            catch 
            {
                //ignore
            }
            return res;
        }

        /// <summary>
        /// When the layer stores a GUID, the configuration with that GUID is found and its current
        /// name is written back into layerConfigVM before the name lookup. A configuration renamed
        /// on disk therefore still resolves. This changes the caller's object.
        /// </summary>
        public AdvancedConfigVM GetConfiguration(HostObjectLayerConfigVM layerConfigVM)
        {
            AdvancedConfigVM res = null;
            try
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(layerConfigVM.ConfigurationGUID))
                    {
                        // First throws when no GUID matches. The inner catch then keeps the
                        // layer's old name for the lookup below.
                        var itemToChange = this.Configurations.First(x => x.Item.GUID == layerConfigVM.ConfigurationGUID);
                        layerConfigVM.ConfigurationName = itemToChange.Item.ConfigurationName;
                    }
                }
                catch 
                {
                    //ignore
                }
                return GetConfiguration(layerConfigVM.ConfigurationName);
            }
            catch 
            {
                //ignore
            }
            return res;
        }
        /// <summary>
        /// Builds a new repository on each call, so the directory is read again every time.
        /// </summary>
        public static AdvancedConfigVM GetDefaultConfigStatic(string configurationsDirectory, string defaultConfigName = null)
        {
            AdvancedConfigRepository repository = new AdvancedConfigRepository(AdvancedConfigVM.GetPath(configurationsDirectory));
            return repository.GetDefaultConfiggg(defaultConfigName);
        }
    }
}
