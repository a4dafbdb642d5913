/*
 * Resolves file and folder paths under the user's roaming or local application-data folder,
 * creates missing directories level by level, and decides what happens when a target file already
 * exists. Folder names start from resource defaults, and ConfigAppDomain values override them when
 * set, so ConfigAppDomain.InitAppDomain has to store the product and sub-product names before
 * these calls if the defaults are not wanted. GetFileName and GetFullPath hold the existing-file
 * logic. The XML save, load, delete, rename and copy helpers build on them, and Serializer does
 * the actual XML work. The last members add, replace or drop entries in the host application's
 * library path table under prefixed display names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvmeVik.Utilities.SerializationUtils;
using EvmeVik.Utilities.Properties;

namespace EvmeVik.Utilities.AppDomainUtils
{
    /// <summary>
    /// Static helpers only, with no state of their own. Methods that use the product folders
    /// re-read them on every call, so a setting changed at run time takes effect on the next call.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Chooses what the path helpers do when the resolved file already exists. It is consulted
        /// only when a file is present at that path.
        /// </summary>
        public enum FileExistsAction
        {
            /// <summary>
            /// Return the existing path unchanged and leave the file in place.
            /// </summary>
            None,
            /// <summary>
            /// Delete the existing file and return the same path.
            /// </summary>
            Delete,
            /// <summary>
            /// Try to delete the file. If deleting throws, fall back to the first free numbered
            /// name, as AddIndex does.
            /// </summary>
            DeleteOrAddIndex,
            /// <summary>
            /// Keep the existing file and return the first free name with a counter before the
            /// extension. For example, data.xml becomes data1.xml, or data2.xml if data1.xml is
            /// also taken.
            /// </summary>
            AddIndex
        }

        /// <summary>
        /// Maps the flag onto the enum overload: true gives Delete and false gives None, so the
        /// numbered-name options cannot be reached through this overload.
        /// </summary>
        public static string GetFileName(string FileName, bool DeleteIfExist)
        {
            return GetFileName(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }

        /// <summary>
        /// Uses the same flag mapping as GetFileName, but the file lands directly in the product
        /// folder, without the sub-product level.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
        {
            return GetFileNameInToolsFolder(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }

        /// <summary>
        /// Builds roaming AppData\product\sub-product without creating anything. Each name starts
        /// from the resource value and is replaced by the ConfigAppDomain slot when that slot is
        /// set. The _HACK slot is read last, so when present it wins over
        /// ApplicationData_SubProductD25.
        /// </summary>
        public static string GetApplicationDataAndToolFolder()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productD25 = Resources.ApplicationData_ProductD25;
            string subProductD25 = Resources.ApplicationData_SubProductD25;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            subProductD25 = ConfigAppDomain.GetValue("ApplicationData_SubProductD25", subProductD25);
            subProductD25 = ConfigAppDomain.GetValue("ApplicationData_SubProductD25_HACK", subProductD25);
            string folderName = Path.Combine(productD25, subProductD25);
            return Path.Combine(appData, folderName);
        }

        /// <summary>
        /// Appends folderName to the product/sub-product folder and creates it by default. With
        /// createIfNotExist false, the returned path may not exist.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
        {
            string p = GetApplicationDataAndToolFolder();
            p = Path.Combine(p, folderName);
            if (createIfNotExist)
            {
                if (!InputOutputUtilities.DirectoryExists(p))
                {
                    InputOutputUtilities.CreateDirectory(p);
                }
            }
            return p;
        }

        /// <summary>
        /// Here toolName takes the sub-product's place, and the configured sub-product names are
        /// ignored. Unlike the folderName helper, it creates nothing unless asked.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string toolName, bool createIfNotExist = false)     
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productD25 = Resources.ApplicationData_ProductD25;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            string subProductD25 = toolName;
            string folderName = Path.Combine(productD25, subProductD25);
            string AppDataFolder = Path.Combine(appData, folderName);
            if (createIfNotExist)
            {
                if (!InputOutputUtilities.DirectoryExists(AppDataFolder))
                {
                    InputOutputUtilities.CreateDirectory(AppDataFolder);
                }
            }
            return AppDataFolder;
        }

        /// <summary>
        /// Plain roaming AppData\t4rName\toolWithVersionName. It reads no resource or
        /// ConfigAppDomain value and creates nothing.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(appData, t4rName, toolWithVersionName);
        }

        /// <summary>
        /// Roaming AppData plus the product name only, with the same resource-then-ConfigAppDomain
        /// precedence.
        /// </summary>
        public static string GetApplicationData()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productD25 = Resources.ApplicationData_ProductD25;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            return Path.Combine(appData, productD25);
        }

        /// <summary>
        /// Central resolver for files under roaming AppData\product\sub-product. FileName may carry
        /// its own subfolders. For example, logs\a.xml gives target product\sub\logs\a.xml,
        /// shortName a.xml and folderName product\sub\logs, so every level exists before the
        /// existing-file rule is applied.
        /// </summary>
        public static string GetFileName(string FileName, FileExistsAction fileExistsAction)
        {
            FileName = StringUtils.PrepareFileName(FileName);
            string APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string product = Resources.ApplicationData_ProductD25;
            string subProduct = Resources.ApplicationData_SubProductD25;
            string productD25 = product;
            string subProductD25 = subProduct;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            subProductD25 = ConfigAppDomain.GetValue("ApplicationData_SubProductD25", subProductD25);
            // Read after the plain sub-product slot so that, when set, it overrides that slot.
            subProductD25 = ConfigAppDomain.GetValue("ApplicationData_SubProductD25_HACK", subProductD25);
            string folderName = Path.Combine(productD25, subProductD25);
            string target = Path.Combine(folderName, FileName);
            // Splitting the combined path again moves any directories carried in FileName into
            // folderName and leaves only the bare file name in shortName.
            string shortName = Path.GetFileName(target);
            folderName = Path.GetDirectoryName(target);
            string filePath = Path.Combine(APPDATA, folderName);
            // The folder is built only when the full path is missing, one backslash-separated
            // level at a time under APPDATA, and levels that already exist are skipped.
            if (!Directory.Exists(filePath))
            {
                string[] splittedString = folderName.Split('\\');
                string partialPath = APPDATA;
                foreach (string s in splittedString)
                {
                    partialPath = Path.Combine(partialPath, s);
                    if (!Directory.Exists(partialPath))
                    {
                        Directory.CreateDirectory(partialPath);
                    }
                }
            }
            string retval = filePath + @"\" + shortName;
            // The existing-file rule applies only when a file is already at the path. Otherwise
            // the path is returned as is and no file is touched.
            if (File.Exists(retval))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(retval);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        // If the delete throws, for example because the file is in use, the
                        // original file stays and the loop below picks a numbered name instead.
                        try
                        {
                            File.Delete(retval);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                // GetFileNameWithoutExtension strips any subfolders FileName
                                // carried. The numbered name is then placed in filePath, which
                                // already includes those subfolders.
                                string f = Path.GetFileNameWithoutExtension(FileName) + i.ToString() + Path.GetExtension(FileName);
                                retval = Path.Combine(filePath, f);
                                i++;
                            } while (File.Exists(retval));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        // Counts up from 1 until a name is free. The original file is never
                        // deleted on this branch.
                        int j = 1;
                        do
                        {
                            string f = Path.GetFileNameWithoutExtension(FileName) + j.ToString() + Path.GetExtension(FileName);
                            retval = Path.Combine(filePath, f);
                            j++;
                        } while (File.Exists(retval));
                        break;
                    default:
                        break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Works like GetFileName, but under LocalApplicationData with the caller's Folder and
        /// without PrepareFileName or any config lookup. Only Delete is acted on: any other action,
        /// including the index options, returns the existing path unchanged.
        /// </summary>
        public static string GetFileNameInUserLocal(string Folder, string FileName, FileExistsAction fileExistsAction)
        {
            string APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string filePath = Path.Combine(APPDATA, Folder);
            if (!Directory.Exists(filePath))
            {
                // Folder is split on backslashes and each level is created in order, so nested
                // names such as a\b work.
                string[] splittedString = Folder.Split('\\');
                string partialPath = APPDATA;
                for (int i = 0; i <= splittedString.Length - 1; i++)
                {
                    partialPath = partialPath + @"\" + splittedString[i];
                    if (!Directory.Exists(partialPath))
                    {
                        Directory.CreateDirectory(partialPath);
                    }
                }
            }
            string retval = Path.Combine(filePath, FileName);
            if (File.Exists(retval))
            {
                if (fileExistsAction == FileExistsAction.Delete)
                {
                    InputOutputUtilities.DeleteFile(retval);
                }
            }
            return retval;
        }

        /// <summary>
        /// Uses Folder as given and creates it when absent. A null or empty Folder skips creation,
        /// and the result then starts with a backslash. The existing-file rule matches GetFileName.
        /// </summary>
        public static string GetFileNameInFolder(string FileName, string Folder, FileExistsAction fileExistsAction)
        {
            string filePath = Folder;
            if (!string.IsNullOrEmpty(filePath) && !Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            string retval = filePath + @"\" + FileName;
            if (File.Exists(retval))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(retval);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(retval);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                string f = Path.GetFileNameWithoutExtension(FileName) + i.ToString() + Path.GetExtension(FileName);
                                retval = Path.Combine(filePath, f);
                                i++;
                            } while (File.Exists(retval));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        do
                        {
                            string f = Path.GetFileNameWithoutExtension(FileName) + j.ToString() + Path.GetExtension(FileName);
                            retval = Path.Combine(filePath, f);
                            j++;
                        } while (File.Exists(retval));
                        break;
                    default:
                        break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns only the product folder name, not a full path. The resource value is overridden
        /// by the ConfigAppDomain slot when set.
        /// </summary>
        public static string GetToolNameFolderName()
        {
            string productD25 = Resources.ApplicationData_ProductD25;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            return productD25;
        }

        /// <summary>
        /// Creates FolderName under Folder level by level, only when the full path is missing, and
        /// returns the combined path.
        /// </summary>
        public static string GetFolderNameInFolder(string FolderName, string Folder, FileExistsAction fileExistsAction)
        {
            string filePath = Path.Combine(Folder, FolderName);
            if (!Directory.Exists(filePath))
            {
                string[] splittedString = FolderName.Split('\\');
                string partialPath = Folder;
                for (int i = 0; i <= splittedString.Length - 1; i++)
                {
                    partialPath = partialPath + @"\" + splittedString[i];
                    if (!Directory.Exists(partialPath))
                    {
                        Directory.CreateDirectory(partialPath);
                    }
                }
            }

            return filePath;
        }

        /// <summary>
        /// Resolves a file directly in roaming AppData\product, one level above where GetFileName
        /// puts files. The product name may itself contain backslashes, and each level is created
        /// before the same existing-file rule as GetFileName is applied.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, FileExistsAction fileExistsAction)
        {
            string APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productD25 = Resources.ApplicationData_ProductD25;
            productD25 = ConfigAppDomain.GetValue("ApplicationData_ProductD25", productD25);
            string filePath = Path.Combine(APPDATA, productD25);
            if (!Directory.Exists(filePath))
            {
                string[] splittedString = productD25.Split('\\');
                string partialPath = APPDATA;
                for (int i = 0; i <= splittedString.Length - 1; i++)
                {
                    partialPath = partialPath + @"\" + splittedString[i];
                    if (!Directory.Exists(partialPath))
                    {
                        Directory.CreateDirectory(partialPath);
                    }
                }
            }
            string retval = filePath + @"\" + FileName;
            if (File.Exists(retval))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(retval);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(retval);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                string f = Path.GetFileNameWithoutExtension(FileName) + i.ToString() + Path.GetExtension(FileName);
                                retval = Path.Combine(filePath, f);
                                i++;
                            } while (File.Exists(retval));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        do
                        {
                            string f = Path.GetFileNameWithoutExtension(FileName) + j.ToString() + Path.GetExtension(FileName);
                            retval = Path.Combine(filePath, f);
                            j++;
                        } while (File.Exists(retval));
                        break;
                    default:
                        break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Writes to the default sub-product location. Passing true to GetFileName removes an
        /// earlier file at that path before the serializer writes.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            string _FileName = GetFileName(sFileName, true);
            Serializer.SerializeXml(oSerializationObject, _FileName);
        }

        /// <summary>
        /// Uses the caller's product and sub-product names as given, with no ConfigAppDomain
        /// lookup. It creates the folders, then removes any existing file through GetFullPath with
        /// Delete before writing.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
        {
            string PM = Path.Combine(productFolder, subProductFolder);
            string APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string filePath = Path.Combine(APPDATA, PM);
            if (!Directory.Exists(filePath))
            {
                string[] splittedString = PM.Split('\\');
                string partialPath = APPDATA;
                for (int i = 0; i <= splittedString.Length - 1; i++)
                {
                    partialPath = partialPath + @"\" + splittedString[i];
                    if (!Directory.Exists(partialPath))
                    {
                        Directory.CreateDirectory(partialPath);
                    }
                }
            }
            string _FileName = GetFullPath(filePath, sFileName, FileExistsAction.Delete);
            Serializer.SerializeXml(oSerializationObject, _FileName);
        }

        /// <summary>
        /// Resolving the path also creates the product folders if they are missing.
        /// </summary>
        public static void DeleteFile(string sFileName)
        {
            string _FileName = GetFileName(sFileName, true);
            InputOutputUtilities.DeleteFile(_FileName);
        }

        /// <summary>
        /// Resolving the path creates missing folders even on a read. Returns null when the file is
        /// absent, so callers must treat null as no saved data. Exceptions from resolving or
        /// deserializing are not caught here.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName)
        {
            string _FileName = GetFileName(sFileName, false);
            if (File.Exists(_FileName))
            {
                return Serializer.DeserializeXml(oSerializationClass, _FileName, false, false);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the folder from the caller's names without creating it, and GetFullPath with None
        /// only forms the path. Returns null when the file is absent.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
        {
            string PM = Path.Combine(productFolder, subProductFolder);
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PM);
            string _FileName = GetFullPath(filePath, sFileName, FileExistsAction.None);
            if (File.Exists(_FileName))
            {
                return Serializer.DeserializeXml(oSerializationClass, _FileName, false, false);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Pure path building: no folder is created and no existing file is changed.
        /// </summary>
        public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
        {
            string PM = Path.Combine(productFolder, subProductFolder);
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PM);
            return GetFullPath(filePath, sFileName, FileExistsAction.None);
        }

        /// <summary>
        /// Joins folder and FileName and applies the existing-file rule, but creates no
        /// directories. With AddIndex, if settings.xml is present and settings1.xml is free,
        /// folder\settings1.xml is returned.
        /// </summary>
        public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
        {
            string retval = folder + @"\" + FileName;
            if (File.Exists(retval))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(retval);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(retval);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                string f = Path.GetFileNameWithoutExtension(FileName) + i.ToString() + Path.GetExtension(FileName);
                                retval = Path.Combine(folder, f);
                                i++;
                            } while (File.Exists(retval));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        do
                        {
                            string f = Path.GetFileNameWithoutExtension(FileName) + j.ToString() + Path.GetExtension(FileName);
                            retval = Path.Combine(folder, f);
                            j++;
                        } while (File.Exists(retval));
                        break;
                    default:
                        break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Tests write access by creating, writing and deleting test_Permissions.txt. It uses the
        /// resource product and sub-product names directly, so ConfigAppDomain overrides do not
        /// apply here. Any exception, including a failed delete after a successful write, makes it
        /// return false.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder()
        {
            string APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string xx = Path.Combine(Resources.ApplicationData_ProductD25, Resources.ApplicationData_SubProductD25);
            string filePath = Path.Combine(APPDATA, xx);
            string FileName = filePath + @"\test_Permissions.txt";
            if (Directory.Exists(filePath))
            {
                try
                {
                    using (FileStream stream = new FileStream(FileName, FileMode.Create))
                    {
                        using (TextWriter writer = new StreamWriter(stream))
                        {
                            writer.WriteLine("some text");
                        }
                    }
                    File.Delete(FileName);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // When the product folder does not exist yet, the AppData root itself is tested
                // instead.
                FileName = APPDATA + @"\test_Permissions.txt";
                try
                {
                    using (FileStream stream = new FileStream(FileName, FileMode.Create))
                    {
                        using (TextWriter writer = new StreamWriter(stream))
                        {
                            writer.WriteLine("sometext");
                        }
                    }
                    File.Delete(FileName);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the same test in a caller-given folder. A folder that does not exist is not tested,
        /// and the result is then true.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
        {
            string FileName = folder + @"\test_Permissions.txt";
            if (Directory.Exists(folder))
            {
                try
                {
                    using (FileStream stream = new FileStream(FileName, FileMode.Create))
                    {
                        using (TextWriter writer = new StreamWriter(stream))
                        {
                            writer.WriteLine("some text");
                        }
                    }
                    File.Delete(FileName);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works like the two-argument overload, but every exception, including folder-creation
        /// errors from GetFileName and serializer failures, becomes null. A missing file and an
        /// unreadable one therefore look the same to the caller.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, bool catchExceptions)
        {
            try
            {
                string _FileName = GetFileName(sFileName, false);
                if (File.Exists(_FileName))
                {
                    return Serializer.DeserializeXml(oSerializationClass, _FileName, false, false);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes a full path with no resolution and no folder creation. useCanDeserializeToCheck is
        /// passed through to Serializer as its last argument.
        /// </summary>
        public static object DeserializeXmlFromPath(Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
        {
            if (File.Exists(fullPath))
            {
                return Serializer.DeserializeXml(oSerializationClass, fullPath, false, useCanDeserializeToCheck);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same path as GetFileName with None: folders are created and an existing file is left
        /// alone.
        /// </summary>
        public static string GetFilePath(string sFileName)
        {
            return GetFileName(sFileName, false);
        }

        /// <summary>
        /// Copies, then deletes, so a failed copy leaves the old file in place. The destination is
        /// resolved with Delete, which removes any file already at the new name so File.Copy
        /// without overwrite can proceed. All errors are swallowed, and a failed delete after a
        /// good copy leaves both files.
        /// </summary>
        public static void RenameFile(string pathOld, string pathNew)
        {
            try
            {
                string FileNameOld = GetFileName(pathOld, false);
                string FileNameNew = GetFileName(pathNew, true);
                File.Copy(FileNameOld, FileNameNew);
                File.Delete(FileNameOld);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes to the exact path given, with no folder creation or existing-file handling.
        /// </summary>
        public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
        {
            Serializer.SerializeXml(oSerializationObject, fullPath);
        }

        /// <summary>
        /// Path only; the folder is not created.
        /// </summary>
        public static string GetFolderPath(string productFolder, string subProductFolder)
        {
            string PM = Path.Combine(productFolder, subProductFolder);
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PM);
        }

        /// <summary>
        /// Errors from File.Delete are ignored, so the caller gets no signal when the file stays.
        /// </summary>
        public static void DeleteFileByFullPath(string fullPath)
        {
            try
            {
                File.Delete(fullPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies a file into the default sub-product folder under destinationFileName, first
        /// deleting any file already there so File.Copy can succeed. Returns the new full path, or
        /// an empty string if the copy throws.
        /// </summary>
        public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
        {
            string _FileName = GetFileName(destinationFileName, true);
            try
            {
                File.Copy(sourceFullFileName, _FileName);
                return _FileName;                
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Registers libraryPath in the host application's library path table under "T4B " plus
        /// displayName. RemoveFromLibraryPath runs first and drops entries under the bare, "T4B "
        /// and "T4R " names. The table is then read again, so the loop sees its current state.
        /// </summary>
        public static void SetLibraryPaths(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {
            RemoveFromLibraryPath(application, displayName);
            var libraryPaths = application.ControlledApplication.GetLibraryPaths();
            displayName = "T4B " + displayName;
            foreach (KeyValuePair<string, string> item in libraryPaths)
            {
                // A matching key with the same path needs no change, and a different path is
                // replaced and saved. Either way the method returns at once, so the foreach does
                // not continue over the changed dictionary.
                if (item.Key.Equals(displayName))
                {
                    if (!item.Value.Equals(libraryPath))
                    {
                        libraryPaths.Remove(item);
                        libraryPaths.Add(displayName, libraryPath);
                        application.ControlledApplication.SetLibraryPaths(libraryPaths);
                    }
                    return;
                }
            }
            // With no entry under the prefixed name, the entry is added and the table is written
            // back.
            libraryPaths.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(libraryPaths);
        }

        public static void RemoveLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {
        }

        /// <summary>
        /// Removes displayName under three keys: bare, with "T4B " and with "T4R ". The table is
        /// written back only when at least one key was found. Any error is swallowed, so the caller
        /// cannot tell whether anything was removed.
        /// </summary>
        public static void RemoveFromLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName)
        {
            try
            {
                var libraryPaths = application.ControlledApplication.GetLibraryPaths();
                string key = "T4B " + displayName;
                bool setPaths = false;
                if (libraryPaths.ContainsKey(displayName))
                {
                    libraryPaths.Remove(displayName);
                    setPaths = true;
                }
                if (libraryPaths.ContainsKey(key))
                {
                    libraryPaths.Remove(key);
                    setPaths = true;
                }
                key = "T4R " + displayName;
                if (libraryPaths.ContainsKey(key))
                {
                    libraryPaths.Remove(key);
                    setPaths = true;
                }
                if (setPaths)
                {
                    application.ControlledApplication.SetLibraryPaths(libraryPaths);
                }
            }
            catch
            {
            }
        }
    }
}
