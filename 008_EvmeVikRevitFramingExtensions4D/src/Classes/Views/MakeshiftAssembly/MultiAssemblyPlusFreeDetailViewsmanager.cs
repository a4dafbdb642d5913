/*
 * Creates and updates detail views for an assembly type that can have several placed instances. At
 * construction it collects every instance sharing the given assembly's type name and chooses a
 * main one: the instance found by owning views, or failing that the first one. The remaining
 * instances are kept alongside it. Update runs a DetailViewMakeshiftAssemblyUpdater for the main
 * assembly's frames. Depending on the primary-only setting, it then either deletes the views of
 * the instances in AllAssembliesOfMainType or updates each of them with its own stored frames.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

public class MultiAssemblyPlusFreeDetailViewsManager
{
    private readonly UIApplication _uiApp;
    private readonly UIDocument _uiDoc;
    private readonly AssemblyInstance _assembly;
    private readonly DefaultWorkShopmanager _workshopConfiguration;
    private readonly MainAssemblyBase _mainAndSecondaryAssemblies;
    /// <summary>
    /// Left null by the four-argument constructor, yet still passed to the updater in Update.
    /// </summary>
    private readonly ISmartTags _taggingManager;
    /// <summary>
    /// Also null when the four-argument constructor is used.
    /// </summary>
    private readonly Transaction _tr;
    private ISmartDimensionsAvailableParameterFilters _documentParametersProvider;

    public MultiAssemblyPlusFreeDetailViewsManager(UIApplication uiApp, AssemblyInstance assembly,
        DefaultWorkShopmanager workshopConfiguration, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
    {
        _uiApp = uiApp;
        _uiDoc = uiApp.ActiveUIDocument;
        _assembly = assembly;
        _workshopConfiguration = workshopConfiguration;
        // InitMainAndSecondaryAssemblies reads _uiDoc and _assembly, so it must run after both are
        // assigned.
        _mainAndSecondaryAssemblies = InitMainAndSecondaryAssemblies();
        _documentParametersProvider = documentParametersProvider;
    }
    public MultiAssemblyPlusFreeDetailViewsManager(UIApplication uiApp, AssemblyInstance assembly,
        DefaultWorkShopmanager workshopConfiguration, ISmartDimensionsAvailableParameterFilters documentParametersProvider, ISmartTags taggingManager, Transaction tr)
    {
        _taggingManager = taggingManager;
        _uiApp = uiApp;
        _uiDoc = uiApp.ActiveUIDocument;
        _assembly = assembly;
        _workshopConfiguration = workshopConfiguration;
        _mainAndSecondaryAssemblies = InitMainAndSecondaryAssemblies();
        _tr = tr;
        _documentParametersProvider = documentParametersProvider;
    }

    /// <summary>
    /// Example: for instances [A,B,C] with no main found by owning views, A becomes main and [B,C]
    /// stay. With no instances at all, the main is null and the list is empty.
    /// </summary>
    private MainAssemblyBase InitMainAndSecondaryAssemblies()
    {
        List<AssemblyInstance> exsitingAssemblies =
            FramingAssemblyManagerUtils.GetAllAssemblyInstancesOfType(_uiDoc.Document, _assembly.AssemblyTypeName);
        AssemblyInstance mainAssembly = FramingAssemblyManagerUtils.GetMainAssemblieByOwningViews(exsitingAssemblies);
        if (mainAssembly == null && exsitingAssemblies.Any()) mainAssembly = exsitingAssemblies[0];
        if (mainAssembly != null) exsitingAssemblies.RemoveAll(x => x.Id == mainAssembly.Id);

        return new MainAssemblyBase(mainAssembly, exsitingAssemblies);
    }

    public void Create(List<WallAndFrames> frameHosts)
    {
        // Create is Update with calledFromUpdate set to false.
        Update(frameHosts,false);
    }

    public void Update(List<WallAndFrames> frameHosts, bool calledFromUpdate)
    {
        AssemblyAndFramesInAssembly mainAssemblyAndItFrames = GetMainAssemblyAndItFrames(frameHosts);
        DetailViewMakeshiftAssemblyUpdater detailViewUpdater = new(_uiApp, _workshopConfiguration, _taggingManager, _tr, _documentParametersProvider, calledFromUpdate);
        // The link target is set before each UpdateVirtualAssemblies call, so that the views
        // created or updated are tied to that assembly.
        detailViewUpdater.SetMainElementForLinkBetweenViewAndElement(mainAssemblyAndItFrames.Assembly);
        detailViewUpdater.UpdateVirtualAssemblies(mainAssemblyAndItFrames.FrameHostAndFrames);

        if (CreateUpdateViewsOnlyForPrimaryAssembly())
        {
            foreach (AssemblyInstance multiplicatedAssembly in _mainAndSecondaryAssemblies.AllAssembliesOfMainType)
                DocumentUtils.Delete(detailViewUpdater.GetAllViewsOfHost(multiplicatedAssembly, true), _uiDoc.Document);
        }
        else
        {
            foreach (AssemblyInstance multiplicatedAssembly in _mainAndSecondaryAssemblies.AllAssembliesOfMainType)
            {
                detailViewUpdater.SetMainElementForLinkBetweenViewAndElement(multiplicatedAssembly);
                // Each instance's frames come from the multi-host info stored on that assembly,
                // not from the caller's list.
                detailViewUpdater.UpdateVirtualAssemblies(MultiHostAssemblyInstanceInfo.GetFromAssembly(multiplicatedAssembly, FrameAssemblyType.Frame).FrameHostAndFrames);

            }
        }
        
    }

    /// <summary>
    /// A missing workshop configuration counts as primary-only.
    /// </summary>
    private bool CreateUpdateViewsOnlyForPrimaryAssembly()
    {
        return _workshopConfiguration == null || _workshopConfiguration.AssemblyViewsConfig
            .CreateDetailViewsOnlyForPrimaryAssembly;
    }

    /// <summary>
    /// When any instance of the type exists, the main assembly's stored info is used and the
    /// caller's list is ignored. Only when no instance exists is the given assembly paired with the
    /// passed frames.
    /// </summary>
    private AssemblyAndFramesInAssembly GetMainAssemblyAndItFrames(
        List<WallAndFrames> frameHostAndFrames)
    {
        if (_mainAndSecondaryAssemblies != null && _mainAndSecondaryAssemblies.AllAssembliesOfMainType != null && _mainAndSecondaryAssemblies.AllAssembliesOfMainType.Any())
            return MultiHostAssemblyInstanceInfo.GetFromAssembly(_mainAndSecondaryAssemblies.MainAssemblie, FrameAssemblyType.Frame);
        return new AssemblyAndFramesInAssembly(_assembly, frameHostAndFrames);
    }
}
