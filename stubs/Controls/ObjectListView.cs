// Replacement for BrightIdeasSoftware's ObjectListView (FastObjectListView, OLVColumn; outside library):
// a plain ListView in Details view whose rows are objects; each cell is read by reflection from the
// row object's property (or field) named by its column's AspectName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A list view that shows one row per model object; each ListViewItem's Tag is its model object.
    /// </summary>
    public class FastObjectListView : ListView, ISupportInitialize
    {
        private bool fitting;

        /// <summary>
        /// Creates an empty list in Details view.
        /// </summary>
        public FastObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            View = View.Details;
            FullRowSelect = true;
        }

        /// <summary>
        /// Every column the list knows of, shown or not (the shown ones are in Columns).
        /// </summary>
        public List<OLVColumn> AllColumns { get; private set; }

        /// <summary>
        /// Stored only: cells are not edited here.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }

        /// <summary>
        /// Stored only: headers are drawn by the ListView.
        /// </summary>
        public bool HeaderUsesThemes { get; set; }

        /// <summary>
        /// Stored only: headers are drawn by the ListView.
        /// </summary>
        public bool HeaderWordWrap { get; set; }

        /// <summary>
        /// Stored only: selected rows use the ListView's own colours.
        /// </summary>
        public Color HighlightBackgroundColor { get; set; }

        /// <summary>
        /// Stored only: selected rows use the ListView's own colours.
        /// </summary>
        public Color HighlightForegroundColor { get; set; }

        /// <summary>
        /// Stored only: copying rows is not offered.
        /// </summary>
        public bool IncludeColumnHeadersInCopy { get; set; }

        /// <summary>
        /// Stored only: sub-items show text.
        /// </summary>
        public bool ShowImagesOnSubItems { get; set; }

        /// <summary>
        /// Stored only; hides ListView.VirtualMode so that the list always holds real items.
        /// </summary>
        public new bool VirtualMode { get; set; }

        /// <summary>
        /// The model objects of the rows, in row order.
        /// </summary>
        public IEnumerable Objects
        {
            get
            {
                ArrayList list = new ArrayList(Items.Count);
                foreach (ListViewItem item in Items)
                {
                    list.Add(item.Tag);
                }
                return list;
            }
        }

        /// <summary>
        /// The model object of the first selected row, or null.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null;
            }
        }

        /// <summary>
        /// The model objects of the selected rows.
        /// </summary>
        public IList SelectedObjects
        {
            get
            {
                ArrayList list = new ArrayList(SelectedItems.Count);
                foreach (ListViewItem item in SelectedItems)
                {
                    list.Add(item.Tag);
                }
                return list;
            }
        }

        /// <summary>
        /// Appends one row per object at the end of the list.
        /// </summary>
        public void AddObjects(ICollection objects)
        {
            if (objects == null || objects.Count == 0)
            {
                return;
            }
            List<ListViewItem> items = new List<ListViewItem>(objects.Count);
            foreach (object model in objects)
            {
                items.Add(MakeItem(model));
            }
            Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Removes all rows.
        /// </summary>
        public void ClearObjects()
        {
            Items.Clear();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            FitFreeSpace();
        }

        /// <summary>
        /// Stretches the FillsFreeSpace columns when the list is resized.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitFreeSpace();
        }

        private ListViewItem MakeItem(object model)
        {
            ListViewItem item = new ListViewItem(GetCellText(model, 0));
            for (int i = 1; i < Columns.Count; i++)
            {
                item.SubItems.Add(GetCellText(model, i));
            }
            item.Tag = model;
            return item;
        }

        private string GetCellText(object model, int column)
        {
            OLVColumn olvColumn = column < Columns.Count ? Columns[column] as OLVColumn : null;
            if (model == null || olvColumn == null || string.IsNullOrEmpty(olvColumn.AspectName))
            {
                return "";
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            Type type = model.GetType();
            object value = null;
            PropertyInfo property = type.GetProperty(olvColumn.AspectName, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                value = property.GetValue(model, null);
            }
            else
            {
                FieldInfo field = type.GetField(olvColumn.AspectName, flags);
                if (field != null)
                {
                    value = field.GetValue(model);
                }
            }
            return value == null ? "" : value.ToString();
        }

        private void FitFreeSpace()
        {
            if (fitting || View != View.Details)
            {
                return;
            }
            fitting = true;
            try
            {
                List<ColumnHeader> fills = new List<ColumnHeader>();
                int used = 0;
                foreach (ColumnHeader column in Columns)
                {
                    OLVColumn olvColumn = column as OLVColumn;
                    if (olvColumn != null && olvColumn.FillsFreeSpace)
                    {
                        fills.Add(column);
                    }
                    else
                    {
                        used += column.Width;
                    }
                }
                int free = ClientSize.Width - used - SystemInformation.VerticalScrollBarWidth;
                if (fills.Count > 0 && free > 30 * fills.Count)
                {
                    foreach (ColumnHeader column in fills)
                    {
                        column.Width = free / fills.Count;
                    }
                }
            }
            finally
            {
                fitting = false;
            }
        }
    }

    /// <summary>
    /// A column of a FastObjectListView, showing the row object's member named by AspectName.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        /// <summary>
        /// Name of the row object's property (or field) shown in this column; empty shows nothing.
        /// </summary>
        public string AspectName { get; set; }

        /// <summary>
        /// Stored only: cells hold no buttons.
        /// </summary>
        public int ButtonMaxWidth { get; set; }

        /// <summary>
        /// When true, the column takes the list's width left over by the other columns.
        /// </summary>
        public bool FillsFreeSpace { get; set; }

        /// <summary>
        /// Stored only: rows are not grouped.
        /// </summary>
        public bool Groupable { get; set; }

        /// <summary>
        /// Stored only: headers have no check boxes.
        /// </summary>
        public bool HeaderCheckBoxUpdatesRowCheckBoxes { get; set; }

        /// <summary>
        /// Stored only: headers are drawn by the ListView.
        /// </summary>
        public Color HeaderForeColor { get; set; }

        /// <summary>
        /// Key of the header's image in the list's SmallImageList (the ColumnHeader's ImageKey).
        /// </summary>
        public string HeaderImageKey
        {
            get { return ImageKey; }
            set { ImageKey = value; }
        }

        /// <summary>
        /// Stored only: cells show text.
        /// </summary>
        public string ImageAspectName { get; set; }

        /// <summary>
        /// Stored only: the list is not sorted by column.
        /// </summary>
        public bool Sortable { get; set; }

        /// <summary>
        /// Stored only: headers show no tool tips.
        /// </summary>
        public string ToolTipText { get; set; }
    }
}
