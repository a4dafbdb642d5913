/*
 * Returns a list of Revit elements for a Document by passing the document and the type set at
 * construction to CollectorUtils.GetElementsOfCategoryClass.
 */
using System;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.ElementUtils;

namespace EvmeVik.Common.ValueProviders.Implementations.ElementValues
{
  public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
  {
    /// <summary>
    /// Set once in the constructor and reused for every Provide call.
    /// </summary>
    private Type _type;
    public ElementsProviderOfType(Type type)
    {
      _type = type;
    }

    public List<Element> Provide(Document doc)
    {
      return CollectorUtils.GetElementsOfCategoryClass(doc, _type);
    }
  }
}
