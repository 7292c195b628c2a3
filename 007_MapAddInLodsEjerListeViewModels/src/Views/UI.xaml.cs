/*
 * The add-in's panel; InitializeComponent loads its XAML layout.
 */
using System.Windows.Controls;

namespace Map.AddIn.LodsEjerListe.Views
{
    public partial class UI : UserControl
    {
        public UI()
        {
            InitializeComponent();
        }
    }
}
