using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager.TypeChange
{
    /// <summary>
    /// Gives the copies of a main assembly its type. Before a copy changes, its place, its info and
    /// its free (makeshift) views are noted; after, the views are tied to it again, and at the
    /// end each copy is put back where it stood, moved by the main assembly's own move.
    /// </summary>
    public class SmartAssembliesAssemblyReplacer
    {
        private readonly AssemblyInstance _mainAssembly;
        private readonly Dictionary<ElementId, AssemblyInstanceLocationState> _locations = new Dictionary<ElementId, AssemblyInstanceLocationState>();
        private readonly Dictionary<ElementId, AssemblyInfo> _infos = new Dictionary<ElementId, AssemblyInfo>();
        private readonly Dictionary<ElementId, List<ViewSection>> _freeViews = new Dictionary<ElementId, List<ViewSection>>();
        private XYZ _mainAssemblyDelta = XYZ.Zero;

        public SmartAssembliesAssemblyReplacer(AssemblyInstance mainAssembly, Transaction tr)
        {
            _mainAssembly = mainAssembly;
        }

        public void SetMainAssemblyDelta(XYZ delta)
        {
            _mainAssemblyDelta = delta;
        }

        public void PreChangeType(AssemblyInstance assembly)
        {
            _locations[assembly.Id] = new AssemblyInstanceLocationState(assembly);
            _infos[assembly.Id] = AssemblyInfo.Get(assembly);
        }

        public void PreChangeGetFreeViews(AssemblyInstance assembly)
        {
            _freeViews[assembly.Id] = DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(assembly.Document)
                .TryGetValue(assembly.UniqueId, out var views) ? views : new List<ViewSection>();
        }

        /// <summary>
        /// The copy after the change (the same instance here; Revit may give a new one).
        /// </summary>
        public AssemblyInstance ChangeType(AssemblyInstance assembly, ElementId typeId)
        {
            assembly.ChangeTypeId(typeId);
            var changed = assembly.Document.GetElement(assembly.Id) as AssemblyInstance ?? assembly;
            if (changed.Id != assembly.Id)
            {
                _locations[changed.Id] = _locations[assembly.Id];
                _infos[changed.Id] = _infos[assembly.Id];
                _freeViews[changed.Id] = _freeViews[assembly.Id];
            }
            SmartAssembliesChangeTypeUtils.SetAssemblyInfo(_infos[changed.Id], changed);
            return changed;
        }

        public void PostChangeSetFreeViews(AssemblyInstance assembly)
        {
            if (_freeViews.TryGetValue(assembly.Id, out var views))
                views.Where(v => v.Document.GetElement(v.Id) != null).ToList().ForEach(v => new MakeshiftAssemblyIdentity(assembly.UniqueId).PersistOn(v));
        }

        /// <summary>
        /// Puts each copy (not the main assembly) back where it stood before its change, moved by
        /// the main assembly's delta.
        /// </summary>
        public void PostChangeType(List<AssemblyInstance> assemblies)
        {
            foreach (var assembly in assemblies.Where(x => x.Id != _mainAssembly.Id && _locations.ContainsKey(x.Id)))
            {
                var move = _locations[assembly.Id].Origin + _mainAssemblyDelta - assembly.GetTransform().Origin;
                if (!move.IsZeroLength())
                    ElementTransformUtils.MoveElement(assembly.Document, assembly.Id, move);
            }
        }
    }
}
