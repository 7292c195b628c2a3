/*
 * The add-in's panel, whose refresh button calls the Refresh key-in to refresh the view model's
 * host.
 */
using System.Windows;
using System.Windows.Controls;
using Map.Host.Connect.Common.Models;

namespace Map.Host.Connect.Views
{
    /// <summary>
    /// Interaction logic for UI.xaml
    /// </summary>
    public partial class UI : UserControl
    {
        public UI()
        {
            InitializeComponent();
            RefreshButton.Click += (sender, e) => Keyins.Refresh("");
        }
    }
}
