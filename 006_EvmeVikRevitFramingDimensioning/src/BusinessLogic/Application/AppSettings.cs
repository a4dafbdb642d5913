/*
 * Plain settings object implementing IConfiguration that records a name and the identifier and
 * name of the last used configuration.
 */
using System;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application
{
    public class AppSettings : IConfiguration
    {
        public string Name { get; set; }

        public Guid LastUsedConfiguration { get; set; }

        public string LastUsedConfigurationName { get; set; }
    }
}
