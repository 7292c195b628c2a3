/*
 * A dockable WPF window that hosts the UI control, bound to the add-in's shared view model.
 * OpenWindow and CloseWindow are the only entry points; they keep at most one instance in a static
 * field, which OnClosed clears.
 */
using System;
using Map.Host.Connect;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.WPF;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Bentley.Windowing;
using Bentley.ResourceManagement;
using Map.Host.Connect.Views;
using Map.Host.Connect.ViewModels;

namespace Map.Host.Connect.Views
{
    internal class DockWindow : DockableWindow
    {
        static DockWindow s_Window;

        public DockWindow()
        {
            var content = new UI();
            content.DataContext = AddIn.MyAddInsViewModel;
            this.Content = content;
            this.Title = "plugins.example";
            Attach(AddIn.Instance, "Map.Host.Connect", new System.Drawing.Size(200, 200));
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Detach();
            // Clearing the field lets a later OpenWindow create a fresh window.
            s_Window = null;
        }

        void DockWindow_ContentCloseQuery(object sender, ContentCloseEventArgs e)
        {
        }

        #region Static Accessors
        public static void OpenWindow(string unparsed)
        {
            // A second open while a window exists only posts an info message.
            if (s_Window == null)
            {
                s_Window = new DockWindow();
                s_Window.Show();
            }
            else
            {
                AddIn.ComApp.MessageCenter.AddMessage("Tool is already loaded", "", Bentley.Interop.MicroStationDGN.MsdMessageCenterPriority.Info, false);
            }
        }

        public static void CloseWindow(string unparsed)
        {
            // Closing when no window is open does nothing.
            if (s_Window != null)
            {
                s_Window.Close();
            }
        }
        #endregion
    }
}
