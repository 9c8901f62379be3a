// Stand-in for Inventor (a CAD system, not rebuilt here): a host program that does Inventor's part
// for the add-in and no more. It reads the add-in manifest named first on its command line, opens the
// documents named after it (the first one active), loads the add-in and calls Activate, shows the
// add-in's ribbon buttons in a window (a click runs the button's command) and calls Deactivate when
// the window is closed.
using Inventor;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace InventorHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Inventor.Application();
            foreach (var path in args.Skip(1))
                application.Documents.Open(Path.GetFullPath(path));
            application.Documents.FirstOrDefault()?.Activate();

            using var window = new Form { Text = "Inventor (stand-in)", Width = 500, Height = 150 };
            application.MainFrameHWND = window.Handle.ToInt32();
            var addIn = LoadAddIn(args[0]);
            addIn.Activate(new ApplicationAddInSite(application), true);

            var ribbon = new FlowLayoutPanel { Dock = DockStyle.Fill };
            var buttons = application.UserInterfaceManager.Ribbons.SelectMany(r => r.RibbonTabs)
                .SelectMany(t => t.RibbonPanels).SelectMany(p => p.CommandControls);
            foreach (var definition in buttons)
            {
                var button = new Button { Text = definition.DisplayName, AutoSize = true };
                button.Click += (sender, e) => Execute(definition);
                ribbon.Controls.Add(button);
            }
            window.Controls.Add(ribbon);
            System.Windows.Forms.Application.Run(window);
            addIn.Deactivate();
        }

        private static void Execute(ButtonDefinition definition)
        {
            try
            {
                definition.Execute();
            }
            catch (Exception ex)
            {
                // A WPF window cannot open where WPF does not run (Mono): the failure is shown here.
                MessageBox.Show(ex.Message, definition.DisplayName);
            }
        }

        /// <summary>
        /// Loads the assembly that the manifest names and creates its class whose GUID is the
        /// manifest's ClassId.
        /// </summary>
        public static ApplicationAddInServer LoadAddIn(string addinFile)
        {
            var manifest = XElement.Load(addinFile);
            var folder = Path.GetDirectoryName(Path.GetFullPath(addinFile));
            var assembly = Assembly.LoadFrom(Path.Combine(folder, manifest.Element("Assembly").Value));
            var classId = new Guid(manifest.Element("ClassId").Value);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types whose base classes cannot load here (WPF's, on Mono) are left out.
                types = ex.Types.Where(t => t != null).ToArray();
            }
            var type = types.First(t => t.GUID == classId && typeof(ApplicationAddInServer).IsAssignableFrom(t));
            return (ApplicationAddInServer)Activator.CreateInstance(type);
        }
    }
}
