/*
 * Loads the XAML template dictionaries that a TreeConfigMainWindow needs to render its
 * configuration tabs and merges them into the window's resources. Each URI is a pack URI into the
 * EvmeVik.Revit.FramingExtensions4D assembly. SetTemplateDictionaries adds the general set of
 * twelve, and SetTrussNumberingTemplateDictionaries adds only the truss member mark tab templates.
 * Each call creates new dictionary instances and appends them, so calling a method twice on the
 * same window merges the same templates twice. Call the method before the window looks up these
 * templates, or they will not be found.
 */
using System;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using System.Windows;

public static class TreeConfigWindowHelper
{
	public static void SetTemplateDictionaries(TreeConfigMainWindow window)
	{
		// Setting Source loads the XAML at once, so a path that does not resolve throws here,
		// before any dictionary has been merged into the window.
		ResourceDictionary item = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Dictionaries\\ComboBox.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item2 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\Dictionaries\\HeaderTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item3 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\SmartAssemblies\\Templates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item4 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\SmartAssemblies\\ConfigTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item5 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\View\\TabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item6 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\View\\TabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item7 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Classes\\WorkShop\\FramingDimensionConfig\\Templates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item8 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Classes\\Joins\\CustomFramingJoins\\ViewModel\\CustomJoinVmTabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item9 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Classes\\Roof\\HipValley\\HipValleyConfigVmTabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item10 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\FramingDimensioning\\UI\\Resources\\TemplateResources\\TabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item11 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Classes\\CNC\\MarkingConfig\\Templates.xaml", UriKind.RelativeOrAbsolute)
		};
		ResourceDictionary item12 = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Classes\\Mark\\NumberingSetup\\View\\NumberingSetupTabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		// Merge order matters: WPF searches merged dictionaries from the last added back to the
		// first, so a key defined in both item2 and item12 resolves to the one in item12. Entries
		// placed directly in window.Resources still take precedence over all of them.
		window.Resources.MergedDictionaries.Add(item);
		window.Resources.MergedDictionaries.Add(item2);
		window.Resources.MergedDictionaries.Add(item3);
		window.Resources.MergedDictionaries.Add(item4);
		window.Resources.MergedDictionaries.Add(item5);
		window.Resources.MergedDictionaries.Add(item6);
		window.Resources.MergedDictionaries.Add(item7);
		window.Resources.MergedDictionaries.Add(item8);
		window.Resources.MergedDictionaries.Add(item9);
		window.Resources.MergedDictionaries.Add(item10);
		window.Resources.MergedDictionaries.Add(item11);
		window.Resources.MergedDictionaries.Add(item12);
	}

	/// <summary>
	/// Adds just one dictionary and can be called on its own or after SetTemplateDictionaries,
	/// which then leaves both sets merged.
	/// </summary>
	public static void SetTrussNumberingTemplateDictionaries(TreeConfigMainWindow window)
	{
		ResourceDictionary item = new ResourceDictionary
		{
			Source = new Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\TrussRT\\TrussMemberMark\\View\\TrussMemberMarkTabTemplates.xaml", UriKind.RelativeOrAbsolute)
		};
		window.Resources.MergedDictionaries.Add(item);
	}
}
