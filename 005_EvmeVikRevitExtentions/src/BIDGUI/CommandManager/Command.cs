using System;
using System.Collections.Generic;

namespace EvmeVik.Revit.Extentions.BIDGUI.CommandManager
{
    /// <summary>
    /// One command of an element grid, known by its name, with the menu items that run it.
    /// </summary>
    public class Command
    {
        private readonly List<KeyValuePair<CommandExecutor, object>> _uiInstances = new List<KeyValuePair<CommandExecutor, object>>();
        private bool _enabled = true;
        private bool _visible = true;

        public Command(string name, EventHandler execute)
        {
            Name = name;
            Execute = execute;
        }

        public string Name { get; private set; }

        public EventHandler Execute { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _uiInstances.ForEach(x => x.Key.SetEnabled(x.Value, value));
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _uiInstances.ForEach(x => x.Key.SetVisible(x.Value, value));
            }
        }

        /// <summary>
        /// Lets the UI item run the command, through the executor that knows its kind.
        /// </summary>
        public void AddUiInstance(CommandExecutor executor, object uiInstance)
        {
            executor.Attach(this, uiInstance);
            executor.SetEnabled(uiInstance, _enabled);
            executor.SetVisible(uiInstance, _visible);
            _uiInstances.Add(new KeyValuePair<CommandExecutor, object>(executor, uiInstance));
        }
    }
}
