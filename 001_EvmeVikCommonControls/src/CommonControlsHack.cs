/*
 * Declares an empty public class in the common controls namespace, with compiler warning CS0219
 * suppressed around it.
 */
using System.CodeDom.Compiler;
using System.Windows;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Utilities;

#pragma warning disable CS0219
namespace EvmeVik.CommonControls
{
    public class CommonControlsHack
    {

    }
}
#pragma warning restore CS0219
