/*
 * Stores groups on a view through EntityRepository and, on deletion, removes the document elements
 * a group lists. Dimension, tag and text note group repositories differ only in the schema they
 * pass.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;

namespace EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories
{
    /// <summary>
    /// Groups kept on a view. Deleting a group also deletes the elements it holds, those still in
    /// the document.
    /// </summary>
    public abstract class GroupEntityRepository : EntityRepository<DimensionGroup>
    {
        protected GroupEntityRepository(IProvider<View> viewProvider, IProvider<Schema> schemaProvider, Func<DimensionGroup, Guid> idSelector)
            : base(viewProvider, schemaProvider, idSelector)
        {
        }

        /// <summary>
        /// The group is read before base.Delete removes its entry; in the other order its element
        /// ids would be lost.
        /// </summary>
        public override void Delete(Guid id)
        {
            // An unknown or unparsable id finds no group, so only the base removal runs, and it
            // changes nothing.
            Get(id.ToString()).Do(group =>
            {
                // The document of the element the groups are stored on, the view, is the one
                // searched and changed. As with any model change, this must run inside an open
                // transaction.
                Document document = Element.Document;
                // Ids whose elements are already gone from the document are skipped instead of
                // being passed to Delete.
                foreach (ElementId elementId in group.ElementIds.Select(i => new ElementId(i)).Where(i => document.GetElement(i) != null))
                    document.Delete(elementId);
            });
            base.Delete(id);
        }
    }
}
