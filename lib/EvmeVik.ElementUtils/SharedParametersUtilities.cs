using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// Binds the parameters of a shared parameter file to categories of the document, leaving the
    /// application's shared parameter file as it was.
    /// </summary>
    public static class SharedParametersUtilities
    {
        /// <summary>
        /// The file libraryPath\fileName; a missing file binds nothing. The group defaults to
        /// Identity Data.
        /// </summary>
        public static void CreateSharedParametersDoNotMakeCurrent(Document doc, string libraryPath, string fileName, List<Category> categories,
            ForgeTypeId parameterGroup = null, bool createAllAsTypeParameters = false)
        {
            CreateSharedParametersFromTemplateFile(doc, categories, Path.Combine(libraryPath ?? "", fileName), parameterGroup ?? GroupTypeId.IdentityData, createAllAsTypeParameters);
        }

        /// <summary>
        /// Binds every parameter of the file to the categories, as type parameters when asked;
        /// parameters bound already are left as they are.
        /// </summary>
        public static void CreateSharedParametersFromTemplateFile(Document doc, List<Category> categories, string filePath, ForgeTypeId parameterGroup,
            bool createAllAsTypeParameters)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            var application = doc.Application;
            var current = application.SharedParametersFilename;
            try
            {
                application.SharedParametersFilename = filePath;
                var file = application.OpenSharedParameterFile();
                var categorySet = new CategorySet();
                foreach (var category in categories.Where(x => x != null))
                {
                    categorySet.Insert(category);
                }
                foreach (var definition in file.Groups.SelectMany(x => x.Definitions))
                {
                    ElementBinding binding = createAllAsTypeParameters ? new TypeBinding(categorySet) : (ElementBinding)new InstanceBinding(categorySet);
                    doc.ParameterBindings.Insert(definition, binding, parameterGroup);
                }
            }
            finally
            {
                application.SharedParametersFilename = current;
            }
        }
    }
}
