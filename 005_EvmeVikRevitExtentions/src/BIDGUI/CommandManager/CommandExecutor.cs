namespace EvmeVik.Revit.Extentions.BIDGUI.CommandManager
{
    /// <summary>
    /// Joins commands to one kind of UI item.
    /// </summary>
    public abstract class CommandExecutor
    {
        public abstract bool CanAttach(object uiInstance);

        public abstract void Attach(Command command, object uiInstance);

        public abstract void SetEnabled(object uiInstance, bool enabled);

        public abstract void SetVisible(object uiInstance, bool visible);
    }
}
