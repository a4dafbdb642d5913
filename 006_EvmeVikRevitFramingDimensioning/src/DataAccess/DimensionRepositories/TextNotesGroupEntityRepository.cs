using System;
using Autodesk.Revit.DB;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories
{
    /// <summary>
    /// The text note groups of the view; deleting a group deletes its text notes.
    /// </summary>
    public class TextNotesGroupEntityRepository : GroupEntityRepository
    {
        public TextNotesGroupEntityRepository(IProvider<View> viewProvider, TextNoteSchemaProvider schemaProvider, Func<DimensionGroup, Guid> idSelector)
            : base(viewProvider, schemaProvider, idSelector)
        {
        }
    }
}
