/*
 * Gives a ListView click-to-sort behaviour. ListView_ColumnClick is wired to a list's ColumnClick
 * event. It keeps the chosen column and direction in the ListViewSort that must already be the
 * list's ListViewItemSorter, then calls Sort. Sort in turn calls ListViewSort.Compare on pairs of
 * items, which orders rows by the case-insensitive text of the chosen column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace common
{
    public class ListViewHelper
    {
        public ListViewHelper()
        { }
        /// <summary>
        /// The sender must be a ListView whose ListViewItemSorter is a ListViewSort. Clicking the
        /// current sort column flips between Ascending and Descending. Clicking any other column
        /// switches to it and starts again at Ascending. Example: column 2 ascending, a click on 2
        /// gives column 2 descending, then a click on 0 gives column 0 ascending.
        /// </summary>
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView listcontrol = sender as ListView;

            if (e.Column == (listcontrol.ListViewItemSorter as ListViewSort).SortColumn)
            {
                if ((listcontrol.ListViewItemSorter as ListViewSort).Order == SortOrder.Ascending)
                {
                    (listcontrol.ListViewItemSorter as ListViewSort).Order = SortOrder.Descending;
                }
                else
                {
                    (listcontrol.ListViewItemSorter as ListViewSort).Order = SortOrder.Ascending;
                }
            }
            else
            {
                (listcontrol.ListViewItemSorter as ListViewSort).SortColumn = e.Column;
                (listcontrol.ListViewItemSorter as ListViewSort).Order = SortOrder.Ascending;
            }
            (sender as ListView).Sort();
        }

    }

    //ListView排序
    public class ListViewSort : System.Collections.IComparer
    {
        /// <summary>
        /// Order starts as None, so Compare returns 0 for every pair until a click or a caller sets
        /// Ascending or Descending.
        /// </summary>
        public ListViewSort() //Class   constructor
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        //IComparer   interface   implementation   
        public int Compare(Object x, Object y)
        {
            // Both items need a subitem at ColumnToSort. Descending negates the comparer result,
            // and None treats all rows as equal.
            int CompareResult;
            ListViewItem ListItemX, ListItemY;

            //Cast   the   objects   to   be   compared   to   ListViewItem   objects   
            ListItemX = (ListViewItem)x;
            ListItemY = (ListViewItem)y;

            //Compare   the   two   items   
            CompareResult = ObjectCompare.Compare(ListItemX.SubItems[ColumnToSort].Text, ListItemY.SubItems[ColumnToSort].Text);

            //Calculate   correct   return   value   based   on   object   comparison   
            if (OrderOfSort == SortOrder.Ascending)
            {
                //Ascending   sort   is   selected,   return   normal   result   of   compare   operation   
                return CompareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                //Descending   sort   is   selected,   return   negative   result   of   compare   operation   
                return (-CompareResult);
            }
            else
            {
                //Return   '0'   to   indicate   they   are   equal   
                return 0;
            }
        }

        //返回点击的列号
        public Int32 SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        //返回排序方式
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

        private Int32 ColumnToSort;
        private SortOrder OrderOfSort;
        /// <summary>
        /// Case-insensitive ordering makes "abc" and "ABC" compare as equal, so such rows keep no
        /// defined order between them.
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;
    }
}
