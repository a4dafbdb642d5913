/*
 * A serializable, named set of measure rules plus shared settings. The constructor assigns a fresh
 * Guid and non-null empty Rules, Settings and Name, so a new instance can be walked without null
 * checks.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    [Serializable]
    public class MeasureConfiguration : IConfiguration
    {
        public MeasureConfiguration()
        {
            ID = Guid.NewGuid();
            Rules = new List<MeasureRule>();
            Settings = new MeasureConfigurationSettings();
            Name = string.Empty;
        }

        public Guid ID { get; set; }
        public string Name { get; set; }
        public MeasureConfigurationSettings Settings { get; set; }
        public List<MeasureRule> Rules { get; set; }
        

        /// <summary>
        /// Returns the Rules list itself rather than a copy, so changes made through it change this
        /// configuration.
        /// </summary>
        public List<MeasureRule> GetRules()
        {
            return Rules;
        }
    }
}
