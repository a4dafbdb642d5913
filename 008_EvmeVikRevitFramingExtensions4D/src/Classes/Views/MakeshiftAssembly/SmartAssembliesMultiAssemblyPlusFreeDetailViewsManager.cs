/*
 * Drops the main assembly from the given copies by id and hands the rest to a
 * DetailViewMakeshiftAssemblyUpdaterSA built from the stored configuration, UI document and
 * callback. The configuration's CreateDetailViewsOnlyForPrimaryAssembly switch decides whether
 * each copy's host views are deleted or its virtual assemblies updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// The free detail views of the copies of a main smart assembly: updated on every copy, or,
    /// when the configuration keeps views only on the main assembly, deleted from the copies.
    /// </summary>
    public class SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager
    {
        private readonly UIDocument _uiDoc;
        private readonly AssemblyInstance _mainAssembly;
        private readonly DefaultWorkShopmanager _configuration;
        /// <summary>
        /// Only passed on to the updater; this class never calls it.
        /// </summary>
        private readonly Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool> _createDimensionsCallBack;

        public SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager(UIDocument uiDoc, AssemblyInstance mainAssembly, DefaultWorkShopmanager configuration,
            Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool> createDimensionsCallBack)
        {
            _uiDoc = uiDoc;
            _mainAssembly = mainAssembly;
            _configuration = configuration;
            _createDimensionsCallBack = createDimensionsCallBack;
        }

        public void UpdateSecondaryOnly(List<AssemblyInstance> copies)
        {
            // Filtering by id keeps the main assembly's views intact even when the caller lists
            // it; an empty list leaves both branches with nothing to do.
            copies = copies.Where(x => x.Id != _mainAssembly.Id).ToList();
            var updater = new DetailViewMakeshiftAssemblyUpdaterSA(_configuration, _uiDoc, _createDimensionsCallBack);
            // The updater is built in both branches because it also finds the views to delete.
            if (_configuration.AssemblyViewsConfig.CreateDetailViewsOnlyForPrimaryAssembly)
                copies.ForEach(x => DocumentUtils.Delete(updater.GetAllViewsOfHost(x, true), _uiDoc.Document));
            else
                updater.UpdateVirtualAssemblies(copies);
        }
    }
}
