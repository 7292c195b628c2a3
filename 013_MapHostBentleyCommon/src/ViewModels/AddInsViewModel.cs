using System;
using System.AddIn.Hosting;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DockStyle = System.Windows.Forms.DockStyle;
using System.Windows.Forms.Integration;
using Bentley.Interop.MicroStationDGN;
using Map.Host.Bentley.Common.Models;
using global::Bentley.MicroStation.WinForms;
using global::Bentley.Windowing;

namespace Map.Host.Bentley.Common.ViewModels
{
    /// <summary>
    /// The host's add-in manager: lists the add-ins in the pipeline folder beside this assembly,
    /// loads an add-in into this AppDomain when it is checked, gives it the host and docks its
    /// view, and unloads it when unchecked.
    /// </summary>
    public class AddInsViewModel : IDisposable
    {
        public AddInsViewModel(Application app, Host host, Guid id, string version)
        {
            this.host = host;
            string root = Path.Combine(Path.GetDirectoryName(typeof(AddInsViewModel).Assembly.Location), "Pipeline");
            foreach (string warning in AddInStore.Update(root))
            {
                host.WriteMessage(warning, "", MessagePriority.Medium);
            }
            Addins = new ObservableCollection<AddInItem>(AddInStore.FindAddIns(typeof(IAddIn), root).Select(t => new AddInItem(t)));
            foreach (AddInItem item in Addins)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        public Host host;

        public ObservableCollection<AddInItem> Addins { get; }

        /// <summary>
        /// Raised when the manager is disposed, so the host's own panel closes too.
        /// </summary>
        public event Action Close;

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AddInItem item = (AddInItem)sender;
            try
            {
                if (item.Checked == true && item.AddIn == null)
                {
                    Load(item);
                }
                else if (item.Checked != true && item.AddIn != null)
                {
                    Unload(item);
                }
            }
            catch (Exception ex)
            {
                host.WriteMessage(item.Name + ": " + ex.Message, ex.StackTrace, MessagePriority.High);
                item.AddIn = null;
                item.Checked = false;
            }
        }

        /// <summary>
        /// Loads the add-in as its metadata asks (Isolation: CurrentAppDomain) and shows its view.
        /// </summary>
        private void Load(AddInItem item)
        {
            IAddIn addIn = item.Token.Activate<IAddIn>(AppDomain.CurrentDomain);
            addIn.Initialize(host);
            item.AddIn = addIn;
            item.Panel = Dock(item, addIn.GetUI());
        }

        /// <summary>
        /// Docks the view the way the host docks its own panel; closing the panel unloads the
        /// add-in.
        /// </summary>
        private WindowContent Dock(AddInItem item, System.Windows.FrameworkElement view)
        {
            Adapter adapter = new Adapter();
            ElementHost elementHost = new ElementHost();
            elementHost.Dock = DockStyle.Fill;
            elementHost.Child = view;
            adapter.Controls.Add(elementHost);
            adapter.Name = item.Name;
            adapter.Text = item.Name;
            adapter.NETDockable = true;
            WindowContent panel = WindowManager.GetForMicroStation().DockPanel(adapter, adapter.Name, adapter.Name, DockLocation.None);
            panel.ContentCloseQuery += (s, e) => item.Checked = false;
            return panel;
        }

        private void Unload(AddInItem item)
        {
            IAddIn addIn = item.AddIn;
            item.AddIn = null;
            addIn.Dispose();
            (item.Panel as WindowContent)?.Close();
            item.Panel = null;
        }

        /// <summary>
        /// Unloads every loaded add-in and raises Close.
        /// </summary>
        public void Dispose()
        {
            foreach (AddInItem item in Addins.Where(a => a.AddIn != null))
            {
                item.Checked = false;
            }
            Close?.Invoke();
        }
    }
}
