/*
 * Turns this assembly into a MicroStation add-in. Run builds one shared view model from the host
 * COM application, the assembly's Guid and its version. It then reads the command line, which can
 * show a dockable WPF panel and can also tick one add-in by name. Key-in commands and host events
 * reach that shared static state through static members, so Run must finish before any key-in uses
 * it. A null windowContent means no panel is open: ShowForm creates it and the panel's close query
 * sets it back to null.
 */
namespace Map.Host.MicroStation {
    using global::Bentley.Interop.MicroStationDGN;
    using global::Bentley.MicroStation.WinForms;
    using global::Bentley.Windowing;
    using Map.Host.Bentley.Common;
    using Map.Host.Bentley.Common.Models;
    using Map.Host.Bentley.Common.ViewModels;
    using Map.Host.MicroStation.Views;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.Integration;

    /// <summary>
    /// Static entry points for key-ins. Only Load uses its argument, and all of them depend on Run
    /// having already created the view model.
    /// </summary>
    internal class KeyinCommands {
        public static void Refresh(string unparsed) {
            AddInMain.MyAddInsViewModel.host.Refresh();
        }

        public static void Show(string unparsed) {
            AddInMain.ShowForm();
        }

        public static void Close(string unparsed) {
            AddInMain.CloseForm();
        }

        /// <summary>
        /// The whole unparsed key-in text is taken as the add-in name, spaces included.
        /// </summary>
        public static void Load(string unparsed) {
            AddInMain.LoadAddin(unparsed);
        }
    }

    [global::Bentley.MicroStation.AddInAttribute(MdlTaskID = "AddIns", KeyinTree = "AddIns.Commands.xml")]
    public class AddInMain : global::Bentley.MicroStation.AddIn {
        /// <summary>
        /// Static state shared by key-ins, event handlers and the panel. The constructor and Run
        /// fill it in.
        /// </summary>
        static AddInMain mainAddIn = null;
        static AddInsViewModel addInsViewModel;
        static Application app = null;
        static WindowContent windowContent;

        private AddInMain(System.IntPtr mdlDesc) : base(mdlDesc) {
            mainAddIn = this;
        }

        protected override int Run(String[] commandLine) {
            // Sets TLS 1.2 as the only protocol for .NET network connections made by this process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            IsLicenseValid = true;
            app = global::Bentley.MicroStation.InteropServices.Utilities.ComApp;
            base.NewDesignFileEvent += OnNewDesignFileEvent;
            base.ModelChangedEvent += OnModelChangedEvent;
            var assembly = Assembly.GetAssembly(typeof(AddInMain));
            // Indexing element zero throws if the assembly has no GuidAttribute.
            var id = (GuidAttribute)assembly.GetCustomAttributes(typeof(GuidAttribute), true)[0];
            var assemblyVersion = assembly.GetName().Version.ToString();
            Guid c = new Guid(id.Value);
            addInsViewModel = new AddInsViewModel(app, new Bentley.Common.Host(app), c, assemblyVersion);
            addInsViewModel.Close += addInsViewModel_Close;
            base.ReloadEvent += AddInMain_ReloadEvent;
            base.UnloadedEvent += AddInMain_UnloadedEvent;
            ParseCommandLine(commandLine);

            return 0;
        }

        private void OnModelChangedEvent(global::Bentley.MicroStation.AddIn senderIn, global::Bentley.MicroStation.AddIn.ModelChangedEventArgs eventArgsIn) {

        }

        private void OnNewDesignFileEvent(global::Bentley.MicroStation.AddIn sender, global::Bentley.MicroStation.AddIn.NewDesignFileEventArgs eventArgs) {

        }

        /// <summary>
        /// Once the view model raises Close, ShowForm refuses to open the panel until Run sets the
        /// flag to true again.
        /// </summary>
        void addInsViewModel_Close() {
            IsLicenseValid = false;
            CloseForm();
        }
        internal static void LoadAddin(string name) {
            var found = false;
            // The name match ignores case because both sides are upper-cased. The first match ends
            // the loop.
            foreach (var addIn in MyAddInsViewModel.Addins) {
                if (addIn.Name.ToUpper() == name.ToUpper()) {
                    found = true;
                    if (addIn.Checked.Value) {
                        ComApp.MessageCenter.AddMessage($"{name} is already loaded", "", MsdMessageCenterPriority.msdMessageCenterPriorityInfo, false);
                    }
                    else {
                        // Setting Checked to true is how an add-in gets loaded. A name that is
                        // already checked only produces an info message.
                        addIn.Checked = true;
                    }
                    break;
                }
            }
            if (!found) {
                ComApp.MessageCenter.AddMessage($"Cannot find {name}", "", MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
            }
        }

        /// <summary>
        /// Drops null entries first, then ignores the first two remaining entries. For example,
        /// ["a","b","SILENT","My","Tool"] calls LoadAddin("My Tool") without opening the panel.
        /// ["a","b","X"] shows the panel and then loads "X". With fewer than three entries, only
        /// the panel is shown.
        /// </summary>
        void ParseCommandLine(String[] commandLine) {
            List<String> commandArray = new List<string>();
            for (int i = 0; i < commandLine.Length; i++) {
                if (commandLine[i] != null) {
                    commandArray.Add(commandLine[i]);
                }
            }

            if (commandArray.Count > 2) {
                int startIndex = 2;
                if (commandArray[2].ToUpper() == "SILENT") {
                    startIndex = 3;
                }
                else {
                    // loading from silent batch should not show the UI
                    ShowForm();
                }
                string command = "";
                // The name is rebuilt from the separate entries with single spaces between them,
                // so a name with several words still arrives whole. Trim removes the leading
                // space, and a name that ends up empty is skipped.
                for (int i = startIndex; i < commandArray.Count; i++) {
                    command += " " + commandArray[i];
                }
                command = command.Trim();
                if (command != "") {
                    LoadAddin(command);
                }
            }
            else {
                ShowForm();
            }
        }

        internal static bool IsLicenseValid { get; set; }
        internal static global::Bentley.MicroStation.AddIn MyAddin => mainAddIn;

        internal static AddInsViewModel MyAddInsViewModel => addInsViewModel;

        internal static global::Bentley.Interop.MicroStationDGN.Application ComApp => app;

        /// <summary>
        /// A reload re-reads the new command line, so it can open the panel or load an add-in just
        /// as a first run does.
        /// </summary>
        void AddInMain_ReloadEvent(global::Bentley.MicroStation.AddIn sender, global::Bentley.MicroStation.AddIn.ReloadEventArgs eventArgs) {
            this.ParseCommandLine(eventArgs.CommandLine);
        }

        /// <summary>
        /// Unloading disposes the view model, but the static field still points to it.
        /// </summary>
        void AddInMain_UnloadedEvent(global::Bentley.MicroStation.AddIn sender, global::Bentley.MicroStation.AddIn.UnloadedEventArgs eventArgs) {
            addInsViewModel.Dispose();
        }

        /// <summary>
        /// Builds the WPF UI inside an ElementHost on a dockable adapter form, bound to the shared
        /// view model. If the panel is already open, it only posts a message.
        /// </summary>
        internal static void ShowForm() {
            if (IsLicenseValid) {
                if (windowContent == null) {
                    var control = new UI();
                    control.DataContext = addInsViewModel;
                    var adapter = new Adapter();
                    var host = new ElementHost();
                    host.Dock = System.Windows.Forms.DockStyle.Fill;
                    host.Child = control;
                    adapter.Controls.Add(host);
                    adapter.Name = "toolhub.example";
                    adapter.Text = "toolhub.example";
                    adapter.AttachAsTopLevelForm(mainAddIn, true);
                    adapter.AutoOpen = false;
                    adapter.NETDockable = true;
                    WindowManager mgr = WindowManager.GetForMicroStation();
                    if (windowContent != null) {
                        windowContent.Close();
                    }
                    windowContent = mgr.DockPanel(adapter, adapter.Name, adapter.Name, DockLocation.None);
                    windowContent.CanDockHorizontally = false;
                    // Hooking the close query clears windowContent, so the next ShowForm call
                    // builds a new panel.
                    windowContent.ContentCloseQuery += windowContent_ContentCloseQuery;
                }
                else {
                    app.MessageCenter.AddMessage("Tool is already loaded", "", MsdMessageCenterPriority.msdMessageCenterPriorityInfo, false);
                }
            }
            else {
                app.MessageCenter.AddMessage("Tool not allowed", "Can not validate license for toolhub.example MicroStation Engine", MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
            }
        }

        static void windowContent_ContentCloseQuery(object sender, ContentCloseEventArgs e) {
            windowContent = null;
        }

        /// <summary>
        /// The field is not cleared here. That is left to the close-query handler.
        /// </summary>
        internal static void CloseForm() {
            if (windowContent != null) {
                windowContent.Close();
            }
        }
    }
}
