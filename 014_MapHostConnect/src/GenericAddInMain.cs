/*
 * Bootstraps the add-in and routes key-ins. Run stores the COM application and the add-in instance
 * in static fields, builds the shared AddInsViewModel from the assembly's Guid attribute and
 * version, hooks the reload and unload events, and then parses the command line. The command line
 * decides whether the dock window opens and which add-in, matched by name, gets marked as checked.
 * Keyins and the window code reach everything through these static members, so Run must have
 * completed before any key-in is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Bentley.Interop.MicroStationDGN;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.WPF;
using Bentley.ResourceManagement;
using Bentley.UI.Mvvm;
using Bentley.Windowing;
using Map.Host.Connect.Common.ViewModels;
using Map.Host.Connect.Common.Models;
using Map.Host.Connect.Common;
using Bentley.MstnPlatformNET.InteropServices;
using Map.Host.Connect.Views;

namespace Map.Host.Connect
{
    //In order for the framework to recognize your add-in, you must have to decorate the class and assign the XAttributes("id") parameter.
    [AddIn(MdlTaskID = "Map.Host.Connect")]
    public class AddIn : Bentley.MstnPlatformNET.AddIn
    {
        static Application app;
        static AddInsViewModel addInsViewModel;
        static AddIn s_AddIn;

        AddIn(IntPtr mdlDesc)
            : base(mdlDesc)
        {
        }

        internal static AddIn Instance { get { return s_AddIn; } }
        internal static bool IsLicenseValid { get; set; }

        internal static AddInsViewModel MyAddInsViewModel
        {
            get
            {
                return addInsViewModel;
            }
        }

        internal static Application ComApp
        {
            get
            {
                return app;
            }
        }

        void addInsViewModel_Close()
        {
            CloseForm();
        }
       
        internal static void LoadAddin(string name)
        {
            bool found = false;
            // Names are compared case-insensitively through ToUpper, and the loop stops at the
            // first match. On a match the only action is to report it as already loaded or to set
            // Checked to true.
            foreach (var item in MyAddInsViewModel.Addins)
            {
                if (item.Name.ToUpper() == name.ToUpper())
                {
                    found = true;
                    if (item.Checked.Value)
                    {
                        ComApp.MessageCenter.AddMessage(name + " is already loaded", "", MsdMessageCenterPriority.Info, false);
                        break;
                    }
                    else
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
            // The warning is raised only when no entry's name matched.
            if (!found)
            {
                ComApp.MessageCenter.AddMessage("Cannot find " + name, "", MsdMessageCenterPriority.Warning, false);
            }
        }

        void ParseCommandLine(string[] commandLine)
        {
            List<string> commands = new List<string>();

            // Null entries are dropped before counting, so they never shift the argument positions
            // below.
            for (int i = 0; i < commandLine.Length; i++)
            {
                if (commandLine[i] != null)
                    commands.Add(commandLine[i]);
            }
            // Only entries from index 2 onward are treated as arguments. For example,
            // ["a","b","SILENT","My","Tool"] loads "My Tool" without opening the window.
            // ["a","b","Tool"] opens the window and loads "Tool". Two or fewer entries just open
            // the window.
            if (commands.Count > 2)
            {
                int noClient = 2;

                if (commands[2].ToUpper() == "SILENT")
                    noClient = 3;
                else
                    ShowForm();

                string keyin = "";
                for (; noClient < commands.Count; noClient++)
                {
                    keyin = keyin + " " + commands[noClient];
                }
                keyin = keyin.Trim();
                // A SILENT argument with nothing after it yields an empty key-in, so nothing is
                // loaded and no window is shown.
                if (keyin != "")
                    LoadAddin(keyin);
            }
            else
            {
                ShowForm();
            }
        }

        protected override int Run(String[] commandLine)
        {
            // This sets TLS 1.2 process-wide before the view model and host are created.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The flag is set to true here on every run, so ShowForm's error branch depends on
            // other code clearing it.
            IsLicenseValid = true;

            app = Utilities.ComApp;
            s_AddIn = this;

            System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetAssembly(typeof(AddIn));
            // Indexing [0] requires the assembly to carry a GuidAttribute; without one this line
            // throws.
            System.Runtime.InteropServices.GuidAttribute attribute = thisAssembly.GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true)[0] as System.Runtime.InteropServices.GuidAttribute;
            string version = thisAssembly.GetName().Version.ToString();
            Guid guid = new Guid(attribute.Value);

            addInsViewModel = new AddInsViewModel(this, app, new Map.Host.Connect.Common.Host(app), guid, version);
            addInsViewModel.Close += addInsViewModel_Close;

            // On reload, the same view model is kept and only the new command line is parsed
            // again.
            ReloadEvent += new AddIn.ReloadEventHandler(AddInMain_ReloadEvent);
            UnloadedEvent += new AddIn.UnloadedEventHandler(AddInMain_UnloadedEvent);

            ParseCommandLine(commandLine);

            return 0;
        }

        void AddInMain_ReloadEvent(Bentley.MstnPlatformNET.AddIn sender, AddIn.ReloadEventArgs eventArgs)
        {
            ParseCommandLine(eventArgs.CommandLine);
        }

        void AddInMain_UnloadedEvent(Bentley.MstnPlatformNET.AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            // Disposing on unload releases the view model that was created once in Run.
            addInsViewModel.Dispose();
        }

        internal static void ShowForm()
        {
            if (IsLicenseValid)
            {
                // DockWindow ignores a second open and reports that the tool is already loaded.
                DockWindow.OpenWindow("");
            }
            else
            {
                ComApp.MessageCenter.AddMessage("Tool not allowed", "Can not validate license for plugins.example MicroStation Engine", MsdMessageCenterPriority.Error, false);
            }
        }
        internal static void CloseForm()
        {
            DockWindow.CloseWindow("");
        }
    }

    /// <summary>
    /// Every handler except Load ignores its key-in argument.
    /// </summary>
    class Keyins
    {
        public static void Refresh(string unparsed)
        {
            AddIn.MyAddInsViewModel.host.Refresh();
        }

        public static void Show(string unparsed)
        {
            AddIn.ShowForm();
        }
        public static void Close(string unparsed)
        {
            AddIn.CloseForm();
        }

        public static void Load(string unparsed)
        {
            AddIn.LoadAddin(unparsed);
        }
    }
}
