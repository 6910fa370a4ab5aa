/*
 * A ListView whose View must be a GridView. When the control loads, it can add a column-header
 * context menu with a checkable item for each column that shows or hides that column. Hiding sets
 * the width to 0, and showing sets it to NaN, which is auto width. Two properties forward to the
 * VirtualizingStackPanel attached properties on the control. ColumnOrder holds a comma-separated
 * list of original column indices. OrderColumns applies that list to the columns.
 * ColumnOrderChanged, used as a handler for the columns' CollectionChanged event, records drag
 * moves in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex._Resources.Languages;

namespace WelleNex.Extensions.Lists
{
    public class WelleNexListView : ListView
    {
        public WelleNexListView()
            : base()
        {
            Loaded += delegate
            {                

                // The flag is read once per Loaded event, so changing it afterwards does not add
                // or remove the menu.
                if (ShowHeaderContextMenu)
                {

                // The cast throws InvalidCastException if View is not a GridView.
                var menu = new ContextMenu();
                ((GridView)View).ColumnHeaderContextMenu = menu;

                foreach (GridViewColumn column in ((GridView)View).Columns)
                {
                    
                    // The column whose header equals Strings.AUSWAEHLEN gets no menu item, so it
                    // cannot be hidden from the menu.
                    if ((string)column.Header == Strings.AUSWAEHLEN)
                    {
                        continue;

                    }
                    var column1 = column;
                    var menuItem = new MenuItem
                    {
                        IsCheckable = true,
                        Header = column.Header,
                        IsChecked = (column1.Width > 0) || column1.Width.Equals(double.NaN),
                        Command = new RelayCommand(o =>
                        {
                            // A column counts as visible when its width is positive or NaN (auto).
                            // NaN is tested with Equals because NaN == NaN is false.
                            if (column1.Width > 0 || column1.Width.Equals(double.NaN))
                            {
                                // A width of 0 hides the column but keeps it in the collection, so
                                // its position in ColumnOrder still holds.
                                column1.Width = 0;
                            }
                            else
                            {
                                // NaN makes the GridView size the column to its content again.
                                column1.Width = Double.NaN;
                            }
                        })
                    };

                    menu.Items.Add(menuItem);
                }
                }

            };
        }

        /// <summary>
        /// Defaults to true, so the header menu is built unless XAML turns it off.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderContextMenuProperty = DependencyProperty.Register("ShowHeaderContextMenu", typeof(bool), typeof(WelleNexListView), new PropertyMetadata(true));

        public bool ShowHeaderContextMenu
        {
            get { return (bool)GetValue(ShowHeaderContextMenuProperty); }
            set { SetValue(ShowHeaderContextMenuProperty, value); }
        }

        #region "*** Virtualize the ListView ***"

        #region "public bool StackPanelIsVirtualizing"

        /// <summary>
        /// The setter writes the VirtualizingStackPanel.IsVirtualizing attached property on this
        /// control itself.
        /// </summary>
        public bool StackPanelIsVirtualizing
        {
            private get { return (bool)GetValue(VirtualizingStackPanel.IsVirtualizingProperty); }
            set { SetValue(VirtualizingStackPanel.IsVirtualizingProperty, value); }
        }

        public static readonly DependencyProperty StackPanelIsVirtualizingProperty = DependencyProperty.RegisterAttached("StackPanelIsVirtualizing", typeof(bool), typeof(WelleNexListView));

        #endregion

        #region "public VirtualizationMode StackPanelVirtualizingMode"

        public VirtualizationMode StackPanelVirtualizingMode
        {
            private get { return (VirtualizationMode)GetValue(VirtualizingStackPanel.VirtualizationModeProperty); }
            // The value goes to VirtualizingStackPanel.VirtualizationMode on this control, for
            // example Recycling.
            set { SetValue(VirtualizingStackPanel.VirtualizationModeProperty, value); }
        }

        public static readonly DependencyProperty StackPanelVirtualizingModeProperty = DependencyProperty.RegisterAttached("StackPanelVirtualizingMode", typeof(VirtualizationMode), typeof(WelleNexListView));

        #endregion

        #endregion

        #region "*** Ordering ***"

        #region "public string ColumnOrder"

        public string ColumnOrder
        {
            get { return (string)GetValue(ColumnOrderProperty); }
            set { SetValue(ColumnOrderProperty, value); }
        }

        public static readonly DependencyProperty ColumnOrderProperty = DependencyProperty.RegisterAttached("ColumnOrder", typeof(string), typeof(WelleNexListView));

        #endregion

        #region "private void AdjustColumnList(List<string> columnList, int length)"

        /// <summary>
        /// Pads the list with the next index numbers, or trims it from the top, until it has
        /// exactly length entries. For example, ["1","0"] with a length of 4 becomes
        /// ["1","0","2","3"], and ["2","0","1"] with a length of 2 loses "2" and becomes ["0","1"].
        /// </summary>
        private void AdjustColumnList(List<string> columnList, int length)
        {
            while (columnList.Count < length)
                columnList.Add(columnList.Count.ToString(CultureInfo.InvariantCulture));
            while (columnList.Count > length)
                columnList.Remove((columnList.Count - 1).ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        #region "public void OrderColumns()"

        public void OrderColumns()
        {
            if (ColumnOrder == null)
                return;

            var orderList = ColumnOrder.Split(',').ToList<string>();
            // The snapshot keeps the columns in their current positions, so each index in
            // orderList picks a column as it stood before any moves made in this call.
            var columns = ((GridView)View).Columns.ToArray().Clone() as GridViewColumn[];

            // An empty ColumnOrder splits into one empty entry, which is read as index 0 and then
            // padded to the column count below.
            if (orderList.Count == 1 && string.IsNullOrEmpty(orderList[0]))
            {
                orderList[0] = "0";
            }

            // A list of the wrong length is normalized and written back, so ColumnOrder always
            // matches the column count after this call.
            if (orderList.Count != columns.Length)
            {
                AdjustColumnList(orderList, columns.Length);
                ColumnOrder = string.Join(",", orderList);
            }

            // The last position is skipped because the one remaining column is already there once
            // the others are placed. For columns A,B,C and the order "2,0,1", C moves to index 0,
            // giving C,A,B, and A is then already at index 1. int.Parse throws on a non-numeric
            // entry.
            for (var index = 0; index < orderList.Count - 1; index++)
            {
                var column = columns[int.Parse(orderList[index])];
                if (!Equals(((GridView)View).Columns[index], column))
                {
                    ((GridView)View).Columns.Remove(column);
                    ((GridView)View).Columns.Insert(index, column);
                }
            }
        }

        #endregion

        #region "public void ColumnOrderChanged(object sender, NotifyCollectionChangedEventArgs e)"

        public void ColumnOrderChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Move events are recorded; adds and removes leave ColumnOrder as it is.
            if (e.Action != NotifyCollectionChangedAction.Move) return;
            // ColumnOrder must be set before a move arrives, because a null string cannot be
            // split.
            var orderList = ColumnOrder.Split(',').ToList<string>();
            var column = orderList[e.OldStartingIndex];
            orderList.Remove(column);
            orderList.Insert(e.NewStartingIndex, column);
            // Dragging a column from position 0 to position 2 turns "0,1,2" into "1,2,0".
            ColumnOrder = string.Join(",", orderList);
        }

        #endregion

        #endregion
    }
}
