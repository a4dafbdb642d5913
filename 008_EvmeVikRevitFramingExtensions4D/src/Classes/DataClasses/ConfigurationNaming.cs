/*
 * Holds an old name paired with an editable new name and an overwrite flag, and reports changes to
 * both editable values through the inherited property-change notification.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.BaseUI;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

public class ConfigurationNaming : ObservableObject
{
    /// <summary>
    /// Chains to the two-argument constructor, so NewName starts as null.
    /// </summary>
    public ConfigurationNaming(string oldName) : this(oldName, null)
    {
    }
    public ConfigurationNaming(string oldName, string newName)
    {
        this.OldName = oldName;
        NewName = newName;
    }
    private bool? _oldConfigExist;


    private bool _overwriteExisting;

    /// <summary>
    /// Set only in the constructors and raises no change notification.
    /// </summary>
    public string OldName { get; private set; }
    private string _newName;
    public string NewName
    {
        set
        {
            _newName = value; 
            // The name passed must match the property name exactly.
            OnPropertyChanged("NewName");
        }
        get => _newName;
    }

    public bool OverwriteExisting
    {
        get => _overwriteExisting;
        set
        {
            _overwriteExisting = value;
            OnPropertyChanged("OverwriteExisting");
        }
    }
}
