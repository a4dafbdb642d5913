using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Xunit;

namespace EvmeVik.Tests.CutOpening
{
    /// <summary>
    /// The jobs as the commands start them: through Core (its job method, behind the licence
    /// check, by reflection), and a command run from the host, which ends at the licence message.
    /// </summary>
    public partial class MepOpeningsTests
    {
        private static readonly Type CoreType = typeof(ElementPair).Assembly.GetType("EvmeVik.Revit.CutOpeningPro.Core", true);

        private Result RunCoreJob(string method, params object[] arguments) => RunCoreJob(_uiApp, method, arguments);

        private Result RunCoreJob(UIApplication uiApp, string method, params object[] arguments)
        {
            object core = Activator.CreateInstance(CoreType, true);
            CoreType.GetField("uiApp").SetValue(core, uiApp);
            return (Result)CoreType.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(core, arguments);
        }

        /// <summary>
        /// Join/unjoin on a model saved and reopened as a new session finds it: the two
        /// selected openings become one joined opening over both ducts, stored with its two
        /// sub-pairs; selecting the joined opening splits it back into two.
        /// </summary>
        [Fact]
        public void JoinUnjoinThroughCoreJoinsTwoOpeningsOfAReopenedModelAndSplitsThemAgain()
        {
            var first = InsertFromReport(20).Item2;
            var second = InsertFromReport(22).Item2;
            Document reopened = TestModels.Reopen(_doc);
            var uiApp = new UIApplication(reopened.Application);
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(uiApp, new UIDocument(reopened));
            uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { first.oElement.Id, second.oElement.Id });

            Assert.Equal(Result.Succeeded, RunCoreJob(uiApp, "JoinUnjoinOpenings", new object[] { null }));

            ElementPair joined = Assert.Single(ElementPairCollection.ReadElementPairCollectionForDocument(reopened), x => x.IsJoined);
            Assert.Equal(new[] { first.PairGuid, second.PairGuid }.OrderBy(x => x), joined.SubElementPairs.Select(x => x.PairGuid).OrderBy(x => x));
            // Centred between the two openings.
            var opening = (FamilyInstance)reopened.GetElement(joined.GUID);
            Assert.True(((LocationPoint)opening.Location).Point.IsAlmostEqualTo(new XYZ(11, 0.328, 5)));
            // b runs along the wall over both ducts' outer edges (centres 2 apart, 1.64 wide); h is their height.
            Assert.Equal(0, opening.HandOrientation.Z, 6);
            Assert.Equal(2 + 1.64, opening.LookupParameter("b").AsDouble(), 3);
            Assert.Equal(0.98, opening.LookupParameter("h").AsDouble(), 3);

            uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { opening.Id });
            Assert.Equal(Result.Succeeded, RunCoreJob(uiApp, "JoinUnjoinOpenings", new object[] { null }));
            List<ElementPair> split = ElementPairCollection.ReadElementPairCollectionForDocument(reopened);
            Assert.Equal(new[] { false, false }, split.Select(x => x.IsJoined));
            Assert.All(split, x => Assert.NotNull(reopened.GetElement(x.GUID)));
        }

        [Fact]
        public void ACutOpeningCommandRunFromTheHostEndsAtTheLicenceMessage()
        {
            string model = Path.Combine(_folder, "model.xml");
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The licence message is a task dialog, which the stand-in prints.
                RevitHost.Program.Run(model, "EvmeVik.Revit.CutOpeningPro.Commands.CommandJoinUnjoinOpenings", "",
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvmeVik.addin"), output);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Licence: No valid licence", output.ToString());
            Assert.DoesNotContain("FamilyInstance", File.ReadAllText(model));
        }
    }
}
