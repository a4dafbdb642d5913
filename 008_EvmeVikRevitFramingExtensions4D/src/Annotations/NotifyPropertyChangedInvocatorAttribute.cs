using System;

namespace EvmeVik.Revit.FramingExtensions4D.Annotations
{
    /// <summary>
    /// Marks the method that raises PropertyChanged (a code-analysis hint; it changes nothing at
    /// run time).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
