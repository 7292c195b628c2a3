/*
 * Code-behind for the add-in view: it builds the XAML content and saves the user settings whenever
 * the control unloads.
 */
using System.Windows.Controls;


namespace Map.AddIn.Arealer.Views
{
    public partial class UI
    {
        public UI()
        {
            InitializeComponent();
        }

        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Map.AddIn.Arealer.Properties.Settings.Default.Save();
        }
    }
}
