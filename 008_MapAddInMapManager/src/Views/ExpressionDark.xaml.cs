/*
 * Code-behind for a resource dictionary. Its ListView selection handler reads the Name column of
 * each selected row, and each row must be a DataRowView or the foreach cast throws.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;

namespace Map.AddIn.MapManager.Views
{
    public partial class ExpressionDark : ResourceDictionary
    {
        void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = (ListView)sender;
            var layernames = new List<string>();
            foreach (System.Data.DataRowView r in list.SelectedItems)
            {
                layernames.Add(r.Row["Name"].ToString());
            }
            

        }
    }
}
