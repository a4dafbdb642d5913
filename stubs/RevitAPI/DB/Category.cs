// Stand-in for the Revit API: the category of an element, one object per built-in category.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Category
    {
        private static readonly Dictionary<BuiltInCategory, Category> Categories = new Dictionary<BuiltInCategory, Category>();

        private Category(BuiltInCategory builtInCategory)
        {
            Id = new ElementId(builtInCategory);
            Name = builtInCategory.ToString().Replace("OST_", "");
        }

        public ElementId Id { get; }
        public string Name { get; }

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => Of(categoryId);

        /// <summary>The stand-in hides no categories in views.</summary>
        public bool get_Visible(View view) => true;

        internal static Category Of(BuiltInCategory builtInCategory)
        {
            if (builtInCategory == BuiltInCategory.INVALID) return null;
            // Tests load models on several threads at once.
            lock (Categories)
            {
                if (!Categories.TryGetValue(builtInCategory, out Category category))
                    Categories[builtInCategory] = category = new Category(builtInCategory);
                return category;
            }
        }
    }
}
