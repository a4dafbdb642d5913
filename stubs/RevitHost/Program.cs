// The host example: does Revit's part for one external command. It loads a model file into the
// Revit API stand-in, builds the UI application, document and command data, checks that the
// command is registered in EvmeVik.addin, creates it from the add-in assembly, runs Execute,
// prints the result and message, and writes the model back. Picks take the ids of --pick, dialogs
// with buttons the answers of --answer (Yes, No, Ok, Cancel, ...), in order.
//   mono RevitHost.exe MODEL.xml Full.Command.ClassName [--pick ID,...] [--answer Yes,...]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: RevitHost.exe MODEL.xml Full.Command.ClassName [--pick ID,...] [--answer Yes,...]");
                return 2;
            }
            int pickAt = Array.IndexOf(args, "--pick");
            string picks = pickAt >= 0 && pickAt + 1 < args.Length ? args[pickAt + 1] : "";
            int answerAt = Array.IndexOf(args, "--answer");
            foreach (string answer in (answerAt >= 0 && answerAt + 1 < args.Length ? args[answerAt + 1] : "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                TaskDialog.Answers.Enqueue((TaskDialogResult)Enum.Parse(typeof(TaskDialogResult), answer, true));
            string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvmeVik.addin");
            return Run(args[0], args[1], picks, manifest, Console.Out);
        }

        /// <summary>One run: 0 when the command succeeded, 1 otherwise.</summary>
        public static int Run(string modelPath, string className, string picks, string manifestPath, TextWriter output)
        {
            var application = new Application();
            Document document = Document.Load(modelPath, application);
            output.WriteLine($"Loaded {modelPath}: {document.Elements.Count()} elements");

            XElement addIn = XDocument.Load(manifestPath).Root.Elements("AddIn")
                .FirstOrDefault(a => (string)a.Attribute("Type") == "Command" && (string)a.Element("FullClassName") == className);
            if (addIn == null)
            {
                output.WriteLine($"{className} is not registered in {Path.GetFileName(manifestPath)}");
                return 1;
            }

            var uiApplication = new UIApplication(application);
            uiApplication.ActiveUIDocument = new UIDocument(document, uiApplication);
            var commandData = new ExternalCommandData(uiApplication);
            foreach (string id in picks.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new ElementId(int.Parse(id)));

            // The manifest's assembly path is relative to the manifest, as Revit reads it.
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)), (string)addIn.Element("Assembly"));
            Type commandType = Assembly.LoadFrom(assemblyPath).GetType(className, true);
            var command = (IExternalCommand)Activator.CreateInstance(commandType);

            string message = "";
            Result result;
            try
            {
                result = command.Execute(commandData, ref message, new ElementSet());
            }
            catch (Exception exception)
            {
                output.WriteLine($"Result: {Result.Failed}");
                output.WriteLine($"Message: {exception}");
                return 1;
            }
            output.WriteLine($"Result: {result}");
            output.WriteLine($"Message: {message}");
            document.Save(modelPath);
            output.WriteLine($"Saved {modelPath}");
            return result == Result.Succeeded ? 0 : 1;
        }
    }
}
