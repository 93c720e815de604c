/*
 * Hosts the sensor library plug-in in a bare WPF application. It composes the plug-in's assembly,
 * creates the tool window through an edit site, registers the view there and shows it in a window.
 */
using System;
using System.Windows;
using NationalInstruments.Composition;
using NationalInstruments.SensorLibrary.Shell;
using NationalInstruments.Shell;

namespace SensorLibraryHost
{
    /// <summary>Does the host's part: composes the plug-in, creates its tool window and shows it.</summary>
    public static class Program
    {
        /// <summary>
        /// WPF requires the thread that creates its windows to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var host = new CompositionHost(typeof(SensorLibraryToolWindowType).Assembly);
            var editSite = new ToolWindowEditSite(host);
            var toolWindow = host.GetSharedExportedValue<IToolWindowType>().CreateToolWindow(editSite);
            editSite.AddToolWindow(SensorLibraryToolWindowType.SensorLibraryToolWindowTypeId, toolWindow.View);
            // Run blocks until the window closes.
            application.Run(new Window { Title = "Sensor Library", Width = 400, Height = 600, Content = toolWindow.View });
        }
    }
}
