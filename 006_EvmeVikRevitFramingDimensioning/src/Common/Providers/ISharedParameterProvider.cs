/*
 * Supplies parameters together with their categories; the second overload filters them with a
 * predicate on an integer category id.
 */
using System;
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.Common.Model.DTOs;

namespace EvmeVik.Revit.FramingDimensioning.Common.Providers
{
    public interface ISharedParameterProvider
    {
        IEnumerable<ParameterWithCategories> Provide();

        IEnumerable<ParameterWithCategories> Provide(Func<int , bool> categoryAllower);
    }
}
