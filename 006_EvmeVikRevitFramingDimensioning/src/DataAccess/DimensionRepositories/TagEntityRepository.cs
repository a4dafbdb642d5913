using System;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories
{
    /// <summary>
    /// The tag groups of the view; deleting a group deletes its tags.
    /// </summary>
    public class TagEntityRepository : GroupEntityRepository
    {
        public TagEntityRepository(IProvider<View> viewProvider, TagsSchemaProvider schemaProvider, Func<DimensionGroup, Guid> idSelector)
            : base(viewProvider, schemaProvider, idSelector)
        {
        }
    }
}
