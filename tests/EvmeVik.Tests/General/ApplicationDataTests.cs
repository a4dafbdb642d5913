/*
 * Sets the session's folder values through ConfigAppDomain.InitAppDomain with a temporary product
 * folder and the tool name Framing. It then checks which folder
 * ApplicationData.GetApplicationDataAndToolFolder returns before and after the tool override key
 * is set. Dispose nulls every key in SessionKeys and deletes the product folder only if it exists.
 */
using System;
using System.IO;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Application;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.General
{
    /// <summary>
    /// The tools keep their settings files under the product and tool folders that
    /// ConfigAppDomain.InitAppDomain sets for the session; ApplicationData resolves, writes and
    /// reads them there.
    /// </summary>
    public class ApplicationDataTests : IDisposable
    {
        /// <summary>
        /// AppDomain data keys that Dispose sets back to null, so values from one test do not reach
        /// another in the same AppDomain.
        /// </summary>
        private static readonly string[] SessionKeys =
        {
            "ApplicationData_ProductD25", "ApplicationData_SubProductD25", "ApplicationData_SubProductD25_HACK",
            "PelreLiaRevitBidExtentionsD25.LocalizationLanguage", "PelreLiaRevitBidExtentionsD25.HelpURL",
            "PelreLiaRevitBidExtentionsD25.ActiveFunction"
        };

        private readonly string _product = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());

        public void Dispose()
        {
            foreach (string key in SessionKeys)
            {
                AppDomain.CurrentDomain.SetData(key, null);
            }
            if (Directory.Exists(_product))
            {
                Directory.Delete(_product, true);
            }
        }

        [Fact]
        public void TheToolFolderOverrideWinsOverTheSubProduct()
        {
            ConfigAppDomain.InitAppDomain("en", _product, "Framing", "");
            // Without the override, the result is the product folder joined with the sub-product
            // passed in, here Framing.
            Assert.Equal(Path.Combine(_product, "Framing"), ApplicationData.GetApplicationDataAndToolFolder());

            // Set after InitAppDomain; the override replaces Framing in the returned path.
            ConfigAppDomain.SetValue("ApplicationData_SubProductD25_HACK", "Workshop Configurations");

            Assert.Equal(Path.Combine(_product, "Workshop Configurations"), ApplicationData.GetApplicationDataAndToolFolder());
        }
    }
}
