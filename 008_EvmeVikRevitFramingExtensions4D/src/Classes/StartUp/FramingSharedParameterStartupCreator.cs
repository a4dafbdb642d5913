/*
 * Binds shared parameters from a fixed sequence of text files to categories of the given document.
 * The targets are the opening categories, parts, assemblies, structural connections and framing,
 * the active tool's category and materials. Some files are bound as type parameters, and some use
 * the Construction group. CreateSharedParametersFromOstFiles handles per-category template files.
 * It looks for each file first in the main tool's "Shared Parameters" user folder and then in the
 * library folder, so a file found in both places is applied twice, user copy first. Any exception
 * ends the rest of its try block silently, so one failing file skips every file after it in that
 * block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Settings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp
{
    public static class FramingSharedParameterStartupCreator
    {
        public static void CreateSharedParameters(Document doc, string libraryPath)
        {
            try
            {
                // Resolves one category per opening built-in category; both opening files below
                // bind to this same list.
                var cats = GlobalOpeningSettings.FramingOpeningCategories.Select(bic =>
                {
                    return CategoryUtils.GetCategory(doc, bic);
                }).ToList();

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "OpeningsSharedParameters.txt",
                    cats);
                // Same files' categories as above, but every parameter in this file is created as
                // a type parameter.
                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "OpeningsTypeSharedParameters.txt",
                    cats, createAllAsTypeParameters: true);

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "PartSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Parts) }, GroupTypeId.Construction);

                // The wall frame file and the assemblies file below both target the assemblies
                // category.
                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "WallFrameSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Assemblies) });

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "AssembliesSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Assemblies) });

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "StructuralConnectionsSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_StructConnections) });

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "StructuralFramingSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_StructuralFraming) });

                // Has its own try block, so a failure inside it does not skip the files that
                // follow.
                CreateSharedParametersFromOstFiles(doc, libraryPath);

                // The trailing true makes every parameter in this file a type parameter, grouped
                // under Construction.
                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "StructuralConnectionsTypeSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_StructConnections) }, GroupTypeId.Construction, true);

                // The category comes from the active tool, so it changes with whichever framing
                // tool is running.
                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "WallSharedTypeParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, GLOBAL_STATE.GetBuiltinCategoryOfTool()) }, createAllAsTypeParameters: true);

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "WallSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, GLOBAL_STATE.GetBuiltinCategoryOfTool()) });

                SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(doc, libraryPath, "WallMaterialSharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Materials) });
            }
            catch
            {
            }
        }

        public static void CreateSharedParametersFromOstFiles(Document doc, string libraryPath)
        {
            try
            {
                CreateSharedParametersFormTemplateFileDoNotMakeCurrent(libraryPath, doc, "T4R-OST_StructuralFraming-SharedParameters.txt",
                new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_StructuralFraming) });

                CreateSharedParametersFormTemplateFileDoNotMakeCurrent(libraryPath, doc, "T4R-OST_StructuralConnections-SharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_StructConnections) });

                CreateSharedParametersFormTemplateFileDoNotMakeCurrent(libraryPath, doc, "T4R-OST_Walls-SharedParameters.txt",
                    new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Walls) });

                CreateSharedParametersFormTemplateFileDoNotMakeCurrent(libraryPath, doc, "T4R-OST_Parts-SharedParameters.txt",
                   new List<Category>() { CategoryUtils.GetCategory(doc, BuiltInCategory.OST_Parts) });
            }
            catch
            {
            }
        }

        private static void CreateSharedParametersFormTemplateFileDoNotMakeCurrent(string libraryPath, Document doc, string fileName,
            List<Category> forCategories, ForgeTypeId parameterGroup = null, bool createAllAsTypeParameters = false)
        {
            // When the caller gives no group, parameters go under Identity Data.
            if (parameterGroup == null)
            {
                parameterGroup = GroupTypeId.IdentityData;
            }

            // Drops categories whose lookup returned null; this changes the caller's list in
            // place.
            forCategories.RemoveAll(cat => null == cat);

            // User-specific copy in the main tool folder, applied before the library copy.
            var userTemplatePath = Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Shared Parameters", fileName);

            if (File.Exists(userTemplatePath))
            {
                SharedParametersUtilities.CreateSharedParametersFromTemplateFile(doc, forCategories, userTemplatePath, parameterGroup, createAllAsTypeParameters);
            }

            // The library copy is applied as well, even when a user copy was already processed.
            var templatePath = Path.Combine(libraryPath, fileName);

            if (File.Exists(templatePath))
            {
                SharedParametersUtilities.CreateSharedParametersFromTemplateFile(doc, forCategories, templatePath, parameterGroup, createAllAsTypeParameters);
            }
        }
    }
}
