/*
 * Chooses the tab content template by looking up a resource keyed by the tab's TAG, starting from
 * the container element and searching up through the resource tree. DefaultTemplate is returned
 * when the item is not a tab provider, the container is not a FrameworkElement, or no DataTemplate
 * is found under that key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;

namespace EvmeVik.CommonControls.UI.TreeConfiguration
{
    public class TreeWindowTabContentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate
        {
            get;
            set;
        }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			try
			{
				var context = item as ITreeViewTabProvider;
				if (context != null)
				{
					var element = container as FrameworkElement;
					if (element != null)
					{
						// TryFindResource returns null for a missing key. A null TAG throws, and
						// the catch below falls back to DefaultTemplate.
						var template = element.TryFindResource( context.TAG) as DataTemplate;
						if (template != null)
						{
							return template;
						}
					}
				}
			}
			catch(Exception)
			{
			}
			return DefaultTemplate;
		}
	}
}
