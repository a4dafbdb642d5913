/*
 * Ties a window's bounds to an XML file: BindWindowSettingsToFile resolves the path once and hooks
 * two events, so Restore runs once the window handle exists and Save runs as the window starts
 * closing. Both swallow every exception, so a missing, unreadable or malformed file leaves the
 * window's own placement, and a failed write loses only the remembered bounds. Numbers are written
 * and read with the invariant culture, so the file reads back the same under any regional setting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using EvmeVik.Utilities.Properties;

namespace EvmeVik.Common.UI
{
    /// <summary>
    /// Remembers a window's position, size and maximized state in a small XML file of the
    /// product's application data folder: the saved values are applied when the window opens and
    /// written again when it closes.
    /// </summary>
    public static class ConfigurabelWindowSettingsAutomatic
    {
        public static void BindWindowSettingsToFile(Window window, string fileName)
        {
            string path = GetSettingsPath(fileName);
            window.SourceInitialized += (sender, e) => Restore(window, path);
            window.Closing += (sender, e) => Save(window, path);
        }

        private static string GetSettingsPath(string fileName)
        {
            // The product folder name comes from AppDomain data when a string is stored under that
            // key, else from the resource.
            string product = AppDomain.CurrentDomain.GetData("ApplicationData_ProductD25") as string ?? Resources.ApplicationData_ProductD25;
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(appData, product, "WindowSettings", fileName);
        }

        private static void Restore(Window window, string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return;
                }
                XElement settings = XElement.Load(path);
                // Manual startup location is needed, else a centered startup location would
                // override the restored Left and Top.
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = Read(settings, "Left");
                window.Top = Read(settings, "Top");
                window.Width = Read(settings, "Width");
                window.Height = Read(settings, "Height");
                // Only Maximized is restored; a window closed minimized opens in its default
                // state.
                if ((string)settings.Element("WindowState") == WindowState.Maximized.ToString())
                {
                    window.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception)
            {
            }
        }

        private static void Save(Window window, string path)
        {
            try
            {
                // When the window is not in its normal state, its live bounds describe that state,
                // so RestoreBounds keeps the normal-size bounds instead.
                Rect bounds = window.WindowState == WindowState.Normal
                    ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight)
                    : window.RestoreBounds;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XElement("WindowSettings",
                    Write("Left", bounds.Left),
                    Write("Top", bounds.Top),
                    Write("Width", bounds.Width),
                    Write("Height", bounds.Height),
                    new XElement("WindowState", window.WindowState.ToString())).Save(path);
            }
            catch (Exception)
            {
            }
        }

        private static double Read(XElement settings, string name)
        {
            return double.Parse((string)settings.Element(name), CultureInfo.InvariantCulture);
        }

        private static XElement Write(string name, double value)
        {
            return new XElement(name, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
