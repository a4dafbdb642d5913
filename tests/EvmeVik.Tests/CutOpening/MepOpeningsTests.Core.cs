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

        private Result RunCoreJob(string method, params object[] arguments)
        {
            object core = Activator.CreateInstance(CoreType, true);
            CoreType.GetField("uiApp").SetValue(core, _uiApp);
            return (Result)CoreType.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(core, arguments);
        }

        [Fact]
        public void JoinUnjoinThroughCoreJoinsTheSelectedOpeningsAndStoresTheJoinedPair()
        {
            var first = InsertFromReport(20).Item2;
            var second = InsertFromReport(22).Item2;
            _uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { first.oElement.Id, second.oElement.Id });

            Assert.Equal(Result.Succeeded, RunCoreJob("JoinUnjoinOpenings", new object[] { null }));

            List<ElementPair> stored = ElementPairCollection.ReadElementPairCollectionForDocument(_doc);
            ElementPair joined = Assert.Single(stored, x => x.IsJoined);
            Assert.Equal(new[] { first.PairGuid, second.PairGuid }.OrderBy(x => x), joined.SubElementPairs.Select(x => x.PairGuid).OrderBy(x => x));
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
