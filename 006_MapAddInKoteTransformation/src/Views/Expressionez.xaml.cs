/*
 * Code-behind of the panel. It creates a fresh ViewModelUI as data context and saves the user
 * settings when the control unloads. It also mirrors list-view selection into the map's selection
 * and zoom, and sorts the list view when a column header is clicked. Sorting and selection act
 * only on the bound rows and their geometries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using Map.AddIn.KoteTransformation.Commands;

namespace Map.AddIn.KoteTransformation.Views
{
    /// <summary>
    /// Interaction logic for UI.xaml
    /// </summary>
    public partial class UI : UserControl
    {
        #region Listview
        /// <summary>
        /// Last sorted header and direction, kept so a second click on the same header flips the
        /// order and the previous header's arrow can be removed.
        /// </summary>
        GridViewColumnHeader _lastHeaderClicked = null;
        ListSortDirection _lastDirection = ListSortDirection.Ascending;
        #endregion

        public UI()
        {
            InitializeComponent();
            // Each UI instance gets its own view model, which creates a feature and subscribes to
            // host events in its constructor.
            DataContext = new ViewModels.ViewModelUI();
        }
        #region Events
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting setters only change Settings.Default in memory; this is where the values are
            // persisted.
            Properties.Settings.Default.Save();
        }
        #region Listview
        private void lv_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView lv = sender as ListView;
            // The map selection is cleared first, so it ends up holding exactly the point rows
            // selected in the list, or nothing.
            AddIn.Host.ActiveModel.UnselectAllGeometries();
            // zoom til område
            if (lv.SelectedItems.Count > 0)
            {
                // The first selected row whose geometry is a point seeds the bounding box.
                IPoint p = null;
                foreach (Map.AddIn.KoteTransformation.Models.KoteRow row in lv.SelectedItems)
                {
                    p = row.Geometry as IPoint;
                    if (p != null)
                        break;
                }
                // If no selected row is a point, the map selection stays empty and no zoom
                // happens.
                if (p == null)
                    return;
                // The box spans all selected points: (10, 20) and (15, 5) give min (10, 5) and max
                // (15, 20). One selected row zooms on that point with fixed arguments, while
                // several rows zoom to the box.
                double maxX = p.X, minX = p.X, maxY = p.Y, minY = p.Y;
                foreach (Map.AddIn.KoteTransformation.Models.KoteRow kr in lv.SelectedItems)
                {
                    if (kr.Geometry.Type == GeometryType.Point)
                    {
                        IPoint pPoint = kr.Geometry as IPoint;
                        pPoint.IsSelected = true;
                        AddIn.Host.ActiveModel.SelectGeometry(pPoint);
                        if (pPoint.X > maxX)
                            maxX = pPoint.X;
                        if (pPoint.Y > maxY)
                            maxY = pPoint.Y;
                        if (pPoint.X < minX)
                            minX = pPoint.X;
                        if (pPoint.Y < minY)
                            minY = pPoint.Y;
                    }
                }
                // zoom
                if (lv.SelectedItems.Count == 1)
                    AddIn.Host.Zoom(new Models.Point(minX, minY, 0), 5, false);
                else
                    AddIn.Host.Zoom(new Models.Point(minX, minY, 0), new Models.Point(maxX, maxY, 0));
            }
        }
        /// <summary>
        /// Sorter i ListViewet
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender,
                                                RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null &&
                headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                // A new header starts ascending and the same header again flips the last
                // direction, so clicking X, X, Y gives ascending, descending, ascending.
                if (headerClicked != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {

                    if (_lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // The sort key is the column's binding path, so every sortable column needs a
                // Binding as its DisplayMemberBinding.
                var columnBinding = headerClicked.Column.DisplayMemberBinding as Binding;
                var sortBy = columnBinding.Path.Path;

                Sort(sortBy, direction);
                // add arrow up / arrow down
                if (direction == ListSortDirection.Ascending)
                {
                    // Arrow templates are looked up in the control's resources; a missing key
                    // yields null and shows the plain header.
                    headerClicked.Column.HeaderTemplate =
                      Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    headerClicked.Column.HeaderTemplate =
                      Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }
                // fjern pil op / pil ned når der sorteres på ny kolonne
                if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                {
                    _lastHeaderClicked.Column.HeaderTemplate = null;
                }
                // opdater foekg
                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;
            }
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {

            // Sorts the default collection view of the bound collection, so Koter's own order,
            // which the report uses, stays unchanged.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(lv.ItemsSource);

            // Replacing all sort descriptions means only one column sorts at a time.
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }
        #endregion
        #endregion
    }
}
