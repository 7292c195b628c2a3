/*
 * WPF panel bound to the add-ins view model. Its refresh button does the same as the refresh
 * key-in.
 */
namespace Map.Host.MicroStation.Views {
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for UI.xaml
    /// </summary>
    public partial class UI : UserControl {
        public UI() {
            this.InitializeComponent();
            RefreshButton.Click += (sender, e) => KeyinCommands.Refresh("");
        }

    }
}
