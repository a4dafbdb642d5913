/*
 * Feeds the static assembly error logger with entries for three assemblies. It then checks the
 * totals and entries that the report view model shows. A's and B's warnings make them the warned
 * assemblies, and C is the only one left OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class AssemblyReportTests : IDisposable
    {
        private const string Model = @"<model title='Report' units='METRIC'>
  <element class='ElementType' id='50' name='Wall W1' category='OST_Assemblies' />
  <element class='AssemblyInstance' id='60' name='A' category='OST_Assemblies' type='50' />
  <element class='AssemblyInstance' id='61' name='B' category='OST_Assemblies' type='50' />
  <element class='AssemblyInstance' id='62' name='C' category='OST_Assemblies' type='50' />
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public AssemblyReportTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ReportCountsCreatedAssembliesAndListsTheWarningsOncePerAssembly()
        {
            // The logger is static, so Init is called before any assembly is made current.
            AssemblyErrorLoger.Init();
            foreach (int id in new[] { 60, 61, 62 })
            {
                AssemblyErrorLoger.InitCurrent((AssemblyInstance)_doc.GetElement(new ElementId(id)), null);
                // Each assembly first gets its AssemblyCreated entry, and only A and B also get a
                // warning.
                AssemblyErrorLoger.Log(ReportItemType.AssemblyCreated);
                if (id != 62)
                    AssemblyErrorLoger.Log(ReportItemType.MainElementHasNoMaterial, "no material");
            }
            // Making A current again adds to A's entries rather than counting a new assembly.
            AssemblyErrorLoger.InitCurrent((AssemblyInstance)_doc.GetElement(new ElementId(60)), null);
            AssemblyErrorLoger.Log(ReportItemType.CalculateAssemblyWeightFailed, "weight");

            // The view model is built after all the logging, so it reports every entry made above.
            var report = new AssemblyErrorLogerVM();

            Assert.Equal(3, report.CreatedUpdatedCount);
            // There are three warnings but the count is 2, because A's two warnings count once.
            Assert.Equal(2, report.WarningCount);
            Assert.Equal(1, report.OkCount);
            // The AssemblyCreated entries are not among LogItems, which hold only A's two warnings
            // and B's one.
            Assert.Equal(new[] { "A", "A", "B" }, report.LogItems.Select(x => x.AssemblyName).OrderBy(x => x));
        }
    }
}
