/*
 * Decides whether a Revit element is a kind the opening tools handle, and whether a host is in a
 * horizontal category. IsTypeSupported first accepts ducts, pipes, cable trays, conduits and
 * structural framing instances. If none matches, it falls back to IsElementIFCElement, which
 * accepts family instances or direct shapes in predefined cutting categories for which IfcGeometry
 * returns insert data. Every check catches exceptions and returns false.
 */
namespace EvmeVik.Revit.CutOpeningPro.Utils
{
    #region Using

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Plumbing;

    using EvmeVik.Revit.Extentions.IFC;

    #endregion

    /// <summary>
    /// Class for validation elements type
    /// </summary>
    public class ElementChecker
    {
        /// <summary>
        /// Check the belonging to the type
        /// </summary>
        /// <param name="oElement"></param>
        /// <returns>true - the element is supported</returns>
        public static bool IsTypeSupported(Element oElement)
        {
            try
            {
                // A null element fails every is test without throwing. An instance with no
                // category throws on the framing test; that exception is caught, so the IFC check
                // below still runs.
                var modelTypeSupported = oElement is Duct
                                         || oElement is Pipe
                                         || oElement is CableTray
                                         || oElement is Conduit
                                         || (oElement is FamilyInstance && oElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming);

                if (modelTypeSupported)
                {
                    return true;
                }
            }
            catch { }

            // Проверка на ифц элемент
            try
            {
                if (IsElementIFCElement(oElement))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }


        /// <summary>
        /// Проверяет, является ли элемент ИФЦ элементом
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static bool IsElementIFCElement(Element el)
        {
            try
            {
                if (el is FamilyInstance || el is DirectShape)
                {
                    // The integer category id is cast straight to BuiltInCategory, so only ids
                    // already in the predefined list reach the geometry call.
                    if (GlobalParametersOpenings.PredefinedCategoriesCutting.Contains(el.Category.Id.IntegerValue))
                    {                        
                        var itemBuiltInCategory = (BuiltInCategory)el.Category.Id.IntegerValue;

                        if (IfcGeometry.GetInsertElementData(el, itemBuiltInCategory, false, true) != null)
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }
        public static bool IsHostHorizontalCategory(Element host)
        {
            try
            {
                // A null host or a host without a category returns false before the list lookup.
                if (host != null && host.Category != null && GlobalParametersOpenings.PredefinedHorizontalHostCategotries.Contains(host.Category.Id.IntegerValue))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }
    }
}
