using System;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories
{
    /// <summary>
    /// The dimension groups of the view; deleting a group deletes its dimensions.
    /// </summary>
    public class DimensionGroupEntityRepository : GroupEntityRepository
    {
        public DimensionGroupEntityRepository(IProvider<View> viewProvider, DimensionSchemaProvider schemaProvider, Func<DimensionGroup, Guid> idSelector)
            : base(viewProvider, schemaProvider, idSelector)
        {
        }
    }
}
