/*
 * Tests assembly view naming, creation, matching and tag rule setup on a metric model holding one
 * assembly, four section views, a framing tag type with a fixed uid and a framing type. Each test
 * builds its own document from XML written to a fresh temp folder. Much of the code under test
 * keeps static state: AssemblyErrorLoger's log is reset with Init before it is read, while
 * UniqueComparer.IsFramingTool and GLOBAL_SETTINGS' document are set for one test and cleared
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingExtensions4D;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using EvmeVik.Revit.FramingExtensions4D.Frame.Layers;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class AssemblyViewsTests
    {
        /// <summary>
        /// View 2 already bears the name "Wall", which the naming test asks other views to take;
        /// tag type 6 carries the uid "tag-mark" that the tag rule test looks up.
        /// </summary>
        private const string Model = @"<model title='Assemblies' units='METRIC'>
  <element class='AssemblyInstance' id='1' name='W1' category='OST_Assemblies' />
  <element class='ViewSection' id='2' name='Wall' category='OST_Views' viewType='Section' />
  <element class='ViewSection' id='3' name='Section 1' category='OST_Views' viewType='Section' />
  <element class='ViewSection' id='4' name='Section 2' category='OST_Views' viewType='Section' />
  <element class='ViewSection' id='5' name='Section 3' category='OST_Views' viewType='Section' />
  <element class='FamilySymbol' id='6' name='Mark' uid='tag-mark' category='OST_StructuralFramingTags' />
  <element class='FamilySymbol' id='7' name='Stud' category='OST_StructuralFraming' />
</model>";

        private readonly Document _doc;

        public AssemblyViewsTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
        }

        private View View(int id) => (View)_doc.GetElement(new ElementId(id));

        [Fact]
        public void AViewNameTheViewCannotTakeIsReportedAgainstTheCurrentAssembly()
        {
            var item = new AssemblyViewConfigItem(RevitAssemblyViewType.ElevationFront, true, "Wall");
            AssemblyErrorLoger.Init();
            // Makes assembly W1 current, so logged failures carry its name.
            AssemblyErrorLoger.InitCurrent((AssemblyInstance)_doc.GetElement(new ElementId(1)), null);

            // This name is free, so the call succeeds and nothing is logged.
            Assert.True(item.SetViewName(View(4), "Front", "W1-"));
            Assert.Empty(AssemblyErrorLoger.LogItems);

            // The name is taken: without retries the view keeps its name; with them it takes the
            // first free numbered name. Both count as failed and are logged.
            Assert.False(item.SetViewName(View(3), "Wall"));
            // View 2 holds "Wall", so without retries view 3 keeps "Section 1".
            Assert.Equal("Section 1", View(3).Name);
            Assert.False(item.SetViewName(View(5), "Wall", "", true));
            // With retries view 5 takes "Wall1", and the call still reports failure.
            Assert.Equal("Wall1", View(5).Name);

            // The log keeps failures in call order: view 3's under its kept name, then view 5's
            // under the numbered name, with the requested name quoted in the message.
            Assert.Equal(2, AssemblyErrorLoger.LogItems.Count);
            Assert.Equal("Section 1", AssemblyErrorLoger.LogItems[0].ViewName);
            var logged = AssemblyErrorLoger.LogItems[1];
            Assert.Equal(ReportItemType.SettingAssemblyViewNameFailed, logged.TypeOfLogItem);
            Assert.Equal("W1", logged.AssemblyName);
            Assert.Equal("Wall1", logged.ViewName);
            Assert.Contains("\"Wall\"", logged.Message);
        }

        [Fact]
        public void AssemblyViewsAreMadeByKindAndAMissingTitleBlockIsReported()
        {
            var assemblyId = new ElementId(1);
            var config = new AssemblyViewConfig();
            var front = new AssemblyViewConfigItem(RevitAssemblyViewType.ElevationFront, true, "Front");
            // Title block "A1" is not in the model, so making the sheet logs
            // TitleBlockNotFoundInCurentProject; the prefix "S-" followed by the assembly name W1
            // gives sheet number "S-W1".
            var sheet = new AssemblyViewSheetConfigItem(null, RevitAssemblyViewType.Sheet, true, "Sheet", _doc, null, false)
            {
                TitleBlockName = "A1", TitleBlockFullName = "Titles: A1", SheetNumberPrefix = "S-",
            };
            AssemblyErrorLoger.Init();

            var view = AssemblyViewCreator.CreateAssemblyView(_doc, assemblyId, front, config, null);
            var made = (ViewSheet)AssemblyViewCreator.CreateAssemblyView(_doc, assemblyId, sheet, config, null);

            Assert.Equal(("Front", assemblyId), (view.Name, view.AssociatedAssemblyInstanceId));
            Assert.Equal(RevitAssemblyViewType.ElevationFront, AssemblyViewConfigItem.GetViewType(view));
            Assert.Equal("S-W1", made.SheetNumber);
            Assert.Equal(ReportItemType.TitleBlockNotFoundInCurentProject, Assert.Single(AssemblyErrorLoger.LogItems).TypeOfLogItem);
            // A single-category schedule item yields a ViewSchedule.
            Assert.IsType<ViewSchedule>(AssemblyViewCreator.CreateAssemblyView(_doc, assemblyId, new AssemblyViewConfigItem(RevitAssemblyViewType.SingleCategorySchedule, true, "Studs"), config, null));
        }

        [Fact]
        public void FramingViewsAreFoundAgainByKindAndLayerTheyWereMadeWith()
        {
            var config = new AssemblyViewConfig();
            var frame = new AssemblyViewConfigItem(RevitAssemblyViewType.ElevationFront, true, "Front") { LayerType = FrameLayerType.Frame };
            // Same kind and name as frame, differing only in layer.
            var sheeting = new AssemblyViewConfigItem(RevitAssemblyViewType.ElevationFront, true, "Front") { LayerType = FrameLayerType.Sheeting };
            frame.SetViewByConfig(View(3), config);
            sheeting.SetViewByConfig(View(4), config);
            // Applies frame's config to view 5 without renaming it.
            frame.SetViewByConfig(View(5), config, setViewName: false);
            // View 5 is left out of the list, so matching it must find view 3, which the same
            // frame item set.
            var views = new List<View> { View(2), View(3), View(4) };

            try
            {
                // The comparisons below depend on this static flag; finally resets it so that
                // other tests see the default.
                UniqueComparer.IsFramingTool = true;
                Assert.Equal(RevitAssemblyViewType.ElevationFront, AssemblyViewConfigItem.GetViewType(View(3)));
                // View 2 was never set by a config item, so it has no assembly view kind.
                Assert.Equal(RevitAssemblyViewType.Invalid, AssemblyViewConfigItem.GetViewType(View(2)));
                // Views 3 and 4 share kind and name but not layer, so their extended data differs,
                // while 3 and 5 match.
                Assert.False(UniqueComparer.IsEqualExtendedData(View(3), View(4)));
                Assert.True(UniqueComparer.IsEqualExtendedData(View(3), View(5)));
                Assert.Same(View(4), UniqueComparer.GetEqualView(views, sheeting));
                Assert.Same(View(3), UniqueComparer.GetEqualView(views, View(5)));
            }
            finally
            {
                UniqueComparer.IsFramingTool = false;
            }
        }

        [Fact]
        public void TagRulesOfferTheTagTypesOfTheirCategoryAndDropChoicesTheDocumentLacks()
        {
            // SetTagTypes reads tag types from this static document, which is cleared at the end
            // of the test.
            GLOBAL_SETTINGS.SetStaticDocument(_doc);
            var rule = new TaggingRule(new[] { ElementViewType.Vertical, ElementViewType.Section }, (int)BuiltInCategory.OST_StructuralFramingTags);
            rule.TaggingDetails[0].TaggingTemplate.TaggingGUID = new GuidAndName("tag-mark", "Mark");
            // The first detail points at the tag type in the model, the second at a uid the model
            // lacks.
            rule.TaggingDetails[1].TaggingTemplate.TaggingGUID = new GuidAndName("tag-gone", "Old");

            rule.SetTagTypes();

            // The second detail is offered a "-1" entry followed by the category's tag types, here
            // only "tag-mark"; its missing uid is replaced by that "-1" entry, while the first
            // detail keeps its choice.
            Assert.Equal(new[] { "-1", "tag-mark" }, rule.TaggingDetails[1].TaggingTemplate.AllTemplates.Select(x => x.GUID));
            Assert.Equal(new[] { "tag-mark", "-1" }, rule.TaggingDetails.Select(x => x.TaggingTemplate.TaggingGUID.GUID));
            // True because the first detail kept "tag-mark".
            Assert.True(rule.HasAnyTagFamilySet());
            GLOBAL_SETTINGS.SetStaticDocument(null);
        }

        [Fact]
        public void SheetsWithoutNumberTextCountAsTheSameSheet()
        {
            // The comparer takes two sheet items and the document.
            var comparer = UniqueComparer.GetComparer();
            var plain = new AssemblyViewSheetConfigItem(null, RevitAssemblyViewType.Sheet, true, "Sheet", _doc, null, false);
            var other = new AssemblyViewSheetConfigItem(null, RevitAssemblyViewType.Sheet, true, "Sheet B", _doc, null, false) { ViewNumber = AssemblyViewViewNumberId.Second };
            var numbered = new AssemblyViewSheetConfigItem(null, RevitAssemblyViewType.Sheet, true, "Sheet C", _doc, null, false) { SheetNumberPrefix = "S-", ViewNumber = AssemblyViewViewNumberId.Third };

            // Neither plain nor other has a sheet number prefix, so they count as the same sheet
            // despite differing names and view numbers; numbered has one and so differs from
            // other.
            Assert.True(comparer(plain, other, _doc));
            Assert.False(comparer(numbered, other, _doc));
            // The rule is read on the first item only.
            Assert.True(comparer(other, numbered, _doc));
        }
    }
}
