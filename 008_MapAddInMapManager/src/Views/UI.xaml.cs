/*
 * Code-behind for the UI user control; the constructor loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Map.AddIn.MapManager.Views
{
    public partial class UI : UserControl
    {
        public UI()
        {
            InitializeComponent();
        }
    }
}
