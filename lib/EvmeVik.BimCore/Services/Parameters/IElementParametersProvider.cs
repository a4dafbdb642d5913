using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;

namespace EvmeVik.BimCore.Services.Parameters
{
    /// <summary>
    /// Gives the parameters of an element that are collected from it.
    /// </summary>
    public interface IElementParametersProvider : IValueProvider<Element, List<Parameter>>
    {
    }
}
