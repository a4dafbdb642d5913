using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Smart assemblies keep the copies of an assembly type equal to its main assembly, the one
    /// that owns the assembly views; their workshop views are named from the chosen parts.
    /// </summary>
    public class SmartAssembliesTests : IDisposable
    {
        private const string Model = @"<model title='Assemblies' units='METRIC'>
  <element class='ElementType' id='50' name='Wall W1' category='OST_Assemblies' />
  <element class='ElementType' id='51' name='Wall W2' category='OST_Assemblies' />
  <element class='AssemblyInstance' id='60' name='Wall W1' category='OST_Assemblies' type='50' />
  <element class='AssemblyInstance' id='61' name='Wall W1' category='OST_Assemblies' type='50' />
  <element class='AssemblyInstance' id='62' name='Wall W1' category='OST_Assemblies' type='50' />
  <element class='AssemblyInstance' id='63' name='Wall W2' category='OST_Assemblies' type='51' />
  <element class='ViewSection' id='70' name='Elevation Front' category='OST_Views' owner='61' />
  <element class='Wall' id='80' name='Generic' category='OST_Walls'>
    <param builtin='ALL_MODEL_MARK' name='Mark' storage='String'>W1</param>
  </element>
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public SmartAssembliesTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            var application = (Application)Activator.CreateInstance(typeof(Application), true);
            _doc = (Document)typeof(Document).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path, application });
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheMainAssemblyIsTheOneOwningTheViewsAmongAllOfItsType()
        {
            var any = (AssemblyInstance)_doc.GetElement(new ElementId(60));

            var main = new MainAssemblyAndCopies(any, FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews);

            Assert.Equal(61, main.MainAssemblie.Id.IntegerValue);
            Assert.Equal(new[] { 60, 61, 62 }, main.AllAssembliesOfMainType.Select(x => x.Id.IntegerValue).OrderBy(x => x));

            // A type none of whose assemblies owns views keeps the assembly it was asked for.
            var other = (AssemblyInstance)_doc.GetElement(new ElementId(63));
            Assert.Equal(63, new MainAssemblyAndCopies(other, FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews).MainAssemblie.Id.IntegerValue);
        }

        [Fact]
        public void WorkshopViewsAreNamedFromTheChosenPartsSkippingEmptyOnes()
        {
            var naming = new DetailViewNameModel();
            var wall = _doc.GetElement(new ElementId(80));
            var assembly = _doc.GetElement(new ElementId(60));

            Assert.Equal("W1 - Elevation Front", DetailViewMakeshiftAssemblyUtils.GetDetailViewName(naming, wall, null, "Elevation Front", null));
            Assert.Equal("Stud 3 - Elevation Front", DetailViewMakeshiftAssemblyUtils.GetDetailViewName(naming, wall, null, "Elevation Front", "Stud 3"));

            naming.SelectedItems.Insert(0, new DetailViewNameParameterItem(DetailViewNameParameterItemType.AssemblyName));
            Assert.Equal("Wall W1 - W1 - Plan", DetailViewMakeshiftAssemblyUtils.GetDetailViewName(naming, wall, assembly, "Plan", null));
            // Without an assembly the assembly part gives nothing and is left out.
            Assert.Equal("W1 - Plan", DetailViewMakeshiftAssemblyUtils.GetDetailViewName(naming, wall, wall, "Plan", null));
        }
    }
}
