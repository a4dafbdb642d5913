/*
 * Checks at startup that product and software information can be loaded. Reading the identifiers
 * forces the static constructors of CurrentPackage and CurrentComponent to run. Any exception they
 * throw is shown to the user and turned into false.
 */
using System;
using System.Windows;

using Ac.Gui.Forms;

namespace EvmeVik.Revit.FramingDimensioning.Plugin
{
    internal class CheckCurrentPackageAndSoftware
    {
        public static bool Check()
        {
            try
            {
                // The values are discarded; only the side effect of running the static
                // initializers matters.
                var x1 = CurrentPackage.Package.Definition.Id;
                var x2 = CurrentPackage.InstalledPackage.Id;

                var x3 = CurrentComponent.Component.Definition.Id;
                var x4 = CurrentComponent.InstalledComponent.Id;
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show("Unable to load product information." + Environment.NewLine + "Please try to reinstall this product.");
                ExceptionHandler.Show(exception);
                return false;
            }
        }
    }
}
