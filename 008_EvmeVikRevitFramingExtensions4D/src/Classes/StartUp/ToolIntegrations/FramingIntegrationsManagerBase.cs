/*
 * Keeps the list of framing tools the user can switch between and tracks which one is active. The
 * constructor puts the main tool at index 0, ahead of the fetched integrations; that fetch returns
 * an empty list, so the main tool is the only entry. It then restores the active tool from
 * ActiveIntegrationProvider, falling back to the main tool when the stored Guid matches nothing.
 * With no stored value, the active tool stays null. Lookups match by Guid string, and SetActive
 * also saves the choice. Derived classes supply the main tool's Guid and definition and the menu
 * hook through virtual members.
 */
using Ac.Revit.FramingIntegration;
using System.Collections.Generic;
using System.Linq;
namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations
{
    public class FramingIntegrationsManagerBase
    {
        protected IFramingTool _activeIntegration;

        private readonly List<IFramingTool> _availableIntegrations;
        private readonly ActiveIntegrationProvider _activeProvider;

        public FramingIntegrationsManagerBase()
        {
            _availableIntegrations = FetchIntegrations();
            var mainTool = GetMainTool();
            _availableIntegrations.Insert(0, mainTool);
            // The save location is taken from the main tool definition's version and display name.
            _activeProvider = new ActiveIntegrationProvider(mainTool.Definition as FramingToolDefinition);
            var persistedActive = _activeProvider.GetActive();
            if (persistedActive != null)
            {
                _activeIntegration = _availableIntegrations.Find(x => x.Definition.Guid == persistedActive.Guid);
                if (_activeIntegration == null)
                {
                    _activeIntegration = mainTool;
                }
            }
        }

        private List<IFramingTool> FetchIntegrations()
        {
            return new List<IFramingTool>();
        }

        protected virtual string GetIntegrationsFilter()
        {
            return "wall-wood";
        }

        public List<IFramingTool> GetIntegrations()
        {
            return _availableIntegrations;
        }

        public IFramingTool GetIntegration(string guid)
        {
            return _availableIntegrations.FirstOrDefault(x => x.Definition.Guid == guid);
        }

        /// <summary>
        /// An unknown Guid returns null and leaves both the active tool and the saved file as they
        /// were.
        /// </summary>
        public IFramingTool SetActive(string guid)
        {
            var integration = GetIntegration(guid);
            if (integration != null)
            {
                SetActive(integration);
            }

            return integration;
        }

        private void SetActive(IFramingTool integration)
        {
            _activeIntegration = integration;
            _activeProvider.SetActive(integration);
        }

        /// <summary>
        /// Returns a new definition copied from the active one with VersionMajor set to 21; with no
        /// active tool, the main tool definition is returned.
        /// </summary>
        public virtual FramingToolDefinition GetActiveTool()
        {
            if (_activeIntegration != null)
            {
                return new FramingToolDefinition(_activeIntegration.Definition)
                {
                    VersionMajor = 21
                };
            }

            return GetMainToolDefinition();
        }

        public virtual FramingTool GetMainTool()
        {
            return new FramingTool
            {
                Definition = GetMainToolDefinition(),
                Menu = new FramingIntegrationMenu
                {
                    LargeImage = null
                }
            };
        }

        public virtual FramingToolDefinition GetMainToolDefinition()
        {
            return new FramingToolDefinition
            {
                Guid = GetMainToolGuid()
            };
        }

        protected virtual string GetMainToolGuid()
        {
            return string.Empty;
        }

        /// <summary>
        /// Activates only a tool whose Guid differs from the main tool's and returns its result; in
        /// every other case, including no active tool, it returns true.
        /// </summary>
        public bool OnAppStart()
        {
            if (_activeIntegration?.Definition != null)
            {
                if (_activeIntegration?.Definition.Guid != GetMainToolGuid())
                {
                    return _activeIntegration.Activate();
                }
            }

            return true;
        }

        public virtual void GetIntegrationSplitButton(IFramingTool integration)
        {

        }

        public void AppStartSetActiveIntegrationOnMenu()
        {
            // Passes null when no active tool was restored.
            GetIntegrationSplitButton(_activeIntegration);
        }
    }
}
