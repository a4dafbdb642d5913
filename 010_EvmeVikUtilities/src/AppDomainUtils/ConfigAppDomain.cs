/*
 * Stores and reads string settings in the current AppDomain's named data slots, so any code loaded
 * into the same domain shares them. SetValue and GetValue wrap AppDomain.SetData and GetData,
 * swallow errors and fall back to a caller default when a slot is empty. The named getters and
 * setters only fix the slot name and the default. InitAppDomain seeds the language, the help URL,
 * and the product and sub-product names that ApplicationData reads to build folder paths. It must
 * therefore run before those path helpers for the passed names to apply.
 */
using Ac.Gui.Controls;
using Ac.ProgressBar;
using Ac.Products;
using System;
using System.Collections.Generic;

namespace EvmeVik.Utilities.AppDomainUtils
{
    /// <summary>
    /// Has only static members; all state lives in the AppDomain, not in instances.
    /// </summary>
    public class ConfigAppDomain
    {
        /// <summary>
        /// Slot names are public mutable statics. Changing one redirects both the getter and the
        /// setter that use it, for every caller in the domain.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";
        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

        /// <summary>
        /// Reads the LibraryPathFull slot, which is separate from the LibraryPath slot that
        /// SetComponentLibaryPath writes. Returns an empty string when unset.
        /// </summary>
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.LibraryPathFull", "").ToString();
        }

        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsD25.LibraryPath", path);
            }
            catch
            {

            }
        }
        
        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.LibraryPath", "").ToString();
        }



        /// <summary>
        /// Domain-level library path, kept in its own slot separate from the extension-scoped one
        /// above.
        /// </summary>
        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                SetValue("EvmeVik.Domain.LibraryPath", path);                
            }
            catch
            {

            }
        }

        public static string GetComponentLibaryPathDomain()
        {
            try
            {
                return GetValue("EvmeVik.Domain.LibraryPath", "").ToString();
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Reads a slot that this class never writes. Returns an empty string when unset or on
        /// error.
        /// </summary>
        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                return GetValue("Ac.Domain.DataFolderPath", "").ToString();
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Stores value as is, null included. A null later reads back as the caller's default,
        /// because GetValue treats a null slot as unset. Any exception is swallowed, so a failed
        /// write is silent.
        /// </summary>
        public static void SetValue(string code, string value)
        {
            try
            {
                AppDomain.CurrentDomain.SetData(code, value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts the stored object with ToString, so non-string data set by other code also
        /// comes back as text. Returns defaulValue when the slot is null or reading throws.
        /// </summary>
        public static string GetValue(string code, string defaulValue)
        {
            try
            {
                object v = AppDomain.CurrentDomain.GetData(code);
                if (v != null)
                {
                    return v.ToString();
                }
                else
                {
                    return defaulValue;
                }
            }
            catch { }
            return defaulValue;
        }
        /// <summary>
        /// Sets the slots in order and stops at the first exception, which is swallowed. For
        /// example, if Progress.HideCancelButton throws, ActiveFunction is not reset to an empty
        /// string.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductD25, string ApplicationData_SubProductD25, string HelpURL)
        {
            try
            {
                ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.LocalizationLanguage", LocalizationLanguage);
                ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.HelpURL", HelpURL);
                ConfigAppDomain.SetValue("ApplicationData_ProductD25", ApplicationData_ProductD25);
                ConfigAppDomain.SetValue("ApplicationData_SubProductD25", ApplicationData_SubProductD25);
                Progress.HideCancelButton();
                ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.ActiveFunction", "");
            }
            catch(Exception)
            { }
        }
        /// <summary>
        /// Runs the base initialization, then records the display name. The display name is set
        /// even if the first part failed, since those errors are swallowed.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductD25, string ApplicationData_SubProductD25, string HelpURL, string ComponentDisplayName)
        {
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductD25, ApplicationData_SubProductD25, HelpURL);
            SetComponentDisplayName(ComponentDisplayName);
        }
        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            SetValue("PelreLiaRevitBidExtentionsD25.ComponentDisplayName", ComponentDisplayName);
        }
        public static void SetComponentName(string componentName)
        {
            SetValue("PelreLiaRevitBidExtentionsD25.ComponentName", componentName);
        }
        public static string GetComponentDisplayName()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.ComponentDisplayName","").ToString();
        }
        public static void SetActiveFunction(string value)
        {
            SetValue("PelreLiaRevitBidExtentionsD25.ActiveFunction", value);
        }
        public static string GetActiveFunction()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.ActiveFunction", "").ToString();
        }
        public static string GetComponentName()
        {
            // Unlike the other getters, falls back to a fixed non-empty name when no component
            // name has been set.
            return GetValue("PelreLiaRevitBidExtentionsD25.ComponentName", "tools4revit").ToString();
        }
        public static void SetDisplayVersion(string displayVersion)
        {
            SetValue("PelreLiaRevitBidExtentionsD25.DisplayVersion", displayVersion);
        }
        public static string GetDisplayVersion()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.DisplayVersion", "").ToString();
        }

        public static void SetComponentProgramDataForlder(string programDataForlder)
        {
            SetValue("PelreLiaRevitBidExtentionsD25.ProgramDataForlder", programDataForlder);
        }

        public static string GetComponentProgramDataForlder()
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.ProgramDataForlder", "").ToString();
        }

        /// <summary>
        /// Opens the stored help URL with HttpLinkLauncher. Failures, including any from the
        /// launcher, are ignored.
        /// </summary>
        public static void ShowHelp()
        {
            try
            {              
                string helpURL = GetHelpUrl();
                if (helpURL != null)
                {
                    HttpLinkLauncher.OpenLink(helpURL);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An unset slot gives defaultValue, which is an empty string unless the caller passes one.
        /// </summary>
        public static string GetHelpUrl(string defaultValue = "")
        {
            return GetValue("PelreLiaRevitBidExtentionsD25.HelpURL", defaultValue);
        }
               

        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);

            }
            catch
            {
            }
        }

        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Looks for a parameter keyed AppGuid in component.Parameters and uses its value as a
        /// prefix: a value of X1 reads slot X1HelpUrl. The cast requires Parameters to be a
        /// List&lt;Parameter&gt;, and a failed cast is caught. Any missing piece, blank value or
        /// error yields an empty string.
        /// </summary>
        public static string GetHelpAdress(Component component)
        {
            try
            {
                Parameter apGuid = ((List<Parameter>)component.Parameters).Find(x => { return (x.Key == "AppGuid"); });
                if (apGuid != null && !string.IsNullOrWhiteSpace(apGuid.Value))
                {
                    string url = GetValue(apGuid.Value + "HelpUrl", "");
                    if (!string.IsNullOrWhiteSpace(url))
                    {
                        return url;
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Blank or whitespace input is stored as en.
        /// </summary>
        public static void SetDesiredLanguage(string twoLetterIsoLanguage)
        {
            if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
            {
                twoLetterIsoLanguage = "en";                        
            }
            SetValue(ConfigAppDomain.DesiredLanguageDomainKey, twoLetterIsoLanguage);                        
        }

        /// <summary>
        /// The default applies only when the slot is unset, since SetDesiredLanguage never stores a
        /// blank value itself.
        /// </summary>
        public static string GetDesiredLanguage(string defaultValue = "en")
        {
            return ConfigAppDomain.GetValue(ConfigAppDomain.DesiredLanguageDomainKey, defaultValue);
        }

        public static string GetDockVendorDomainValue(string defaultValue)
        {
            return GetValue(SmartDockVendorDomainKey, defaultValue);
        }

        /// <summary>
        /// Returns a fixed fallback panel name when no vendor panel name has been set.
        /// </summary>
        public static string GetPanelNameBySmartDock()
        {
            return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
        }
    }
}
