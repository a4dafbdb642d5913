using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.Model;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base
{
    /// <summary>
    /// Base of the rule details view models.
    /// </summary>
    public abstract class ViewModelBaseForDetails : BindableBase
    {
        /// <summary>
        /// The entry of the loaded list with the stored model's id, so a combo box selects an item
        /// it holds; a stored model the list lacks is kept as it is.
        /// </summary>
        protected DisplayModel LoadDimensionDisplayModels(object repository, IEnumerable<DisplayModel> loaded, DisplayModel stored)
        {
            return loaded?.FirstOrDefault(m => m.Equals(stored)) ?? stored;
        }
    }
}
