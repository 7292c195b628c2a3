using System;
using System.AddIn.Hosting;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using Bentley.MstnPlatformNET.WPF;
using Map.Host.Connect.Common.Models;

namespace Map.Host.Connect.Common.ViewModels
{
    /// <summary>
    /// The host's add-in manager: lists the add-ins in the pipeline folder beside this assembly,
    /// loads an add-in into this AppDomain when it is checked, gives it the host and shows its
    /// view in a window attached to the MicroStation add-in, and unloads it when unchecked.
    /// </summary>
    public class AddInsViewModel : IDisposable
    {
        private readonly Bentley.MstnPlatformNET.AddIn addIn;

        public AddInsViewModel(Bentley.MstnPlatformNET.AddIn addIn, Application app, Host host, Guid id, string version)
        {
            this.addIn = addIn;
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
            IAddIn loaded = item.Token.Activate<IAddIn>(AppDomain.CurrentDomain);
            loaded.Initialize(host);
            item.AddIn = loaded;
            item.Panel = Show(item, loaded.GetUI());
        }

        /// <summary>
        /// Shows the view in a window attached to the MicroStation add-in, the way the host shows
        /// its own panel; closing the window unloads the add-in.
        /// </summary>
        private DockableWindow Show(AddInItem item, System.Windows.FrameworkElement view)
        {
            DockableWindow window = new DockableWindow();
            window.Content = view;
            window.Title = item.Name;
            window.Attach(addIn, item.Name, new System.Drawing.Size(200, 200));
            window.Closed += (s, e) =>
            {
                window.Detach();
                item.Checked = false;
            };
            window.Show();
            return window;
        }

        private void Unload(AddInItem item)
        {
            IAddIn loaded = item.AddIn;
            item.AddIn = null;
            loaded.Dispose();
            (item.Panel as DockableWindow)?.Close();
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
