// Stand-in for the ObjectListView package (not served by the registry here): a ListView that
// shows one row per model object, each cell the value of its column's aspect, and edits a cell
// in place with the control that the CellEditStarting handler gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode { None, SingleClick }

        protected IEnumerable objects = new object[0];
        private CellEditEventArgs cellEdit;
        private ToolTip toolTip = new ToolTip();
        private object toolTipModel;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
        }

        public List<OLVColumn> AllColumns { get; private set; }
        public Color AlternateRowBackColor { get; set; }
        public bool UseAlternatingBackColors { get; set; }
        public CellEditActivateMode CellEditActivation { get; set; }
        /// <summary>
        /// RowHeight is only stored, and rows keep the ListView's own height, unlike the library,
        /// which sizes rows to it.
        /// </summary>
        public int RowHeight { get; set; }
        public bool UseOverlays { get; set; }
        public bool UseTranslucentSelection { get; set; }
        public bool HasCollapsibleGroups { get; set; }
        public bool UseCustomSelectionColors { get; set; }

        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditFinishing;
        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event EventHandler<FormatRowEventArgs> FormatRow;

        public void BeginInit() { }

        /// <summary>
        /// This stand-in fills and draws its rows itself, so the designer's owner drawing and
        /// virtual mode are turned off.
        /// </summary>
        public void EndInit()
        {
            OwnerDraw = false;
            VirtualMode = false;
        }

        public void SetObjects(IEnumerable models)
        {
            objects = models ?? new object[0];
            BuildList();
        }

        /// <summary>
        /// The models in row order; a tree adds the children of expanded rows.
        /// </summary>
        protected virtual void AddRows(IEnumerable models, int depth, List<KeyValuePair<object, int>> rows)
        {
            foreach (object model in models) rows.Add(new KeyValuePair<object, int>(model, depth));
        }

        /// <summary>
        /// Rebuilds every row from the models, keeping the selected models selected.
        /// </summary>
        public void BuildList()
        {
            List<object> selected = new List<object>();
            foreach (ListViewItem item in SelectedItems) selected.Add(((OLVListItem)item).RowObject);

            List<KeyValuePair<object, int>> rows = new List<KeyValuePair<object, int>>();
            AddRows(objects, 0, rows);
            BeginUpdate();
            Items.Clear();
            for (int i = 0; i < rows.Count; i++)
            {
                OLVListItem item = new OLVListItem(rows[i].Key);
                item.UseItemStyleForSubItems = false;
                if (UseAlternatingBackColors && i % 2 == 1) item.BackColor = AlternateRowBackColor;
                for (int c = 1; c < Columns.Count; c++) item.SubItems.Add("");
                FillItem(item, rows[i].Value);
                Items.Add(item);
                if (selected.Contains(item.RowObject)) item.Selected = true;
            }
            EndUpdate();
            FitColumns();
        }

        private void FillItem(OLVListItem item, int depth)
        {
            for (int c = 0; c < Columns.Count; c++)
            {
                OLVColumn column = Columns[c] as OLVColumn;
                string text = column == null ? "" : column.GetStringValue(item.RowObject);
                // Tree depth is shown by padding the first cell with four spaces per level. There
                // are no expand glyphs to click, unlike the library's TreeListView, so only Expand
                // and ExpandAll open rows.
                item.SubItems[c].Text = (c == 0 ? new string(' ', depth * 4) : "") + text;
                item.SubItems[c].BackColor = item.BackColor;
            }

            FormatRowEventArgs rowArgs = new FormatRowEventArgs { Model = item.RowObject, Item = item };
            if (FormatRow != null) FormatRow(this, rowArgs);
            if (rowArgs.UseCellFormatEvents && FormatCell != null)
            {
                for (int c = 0; c < Columns.Count; c++)
                {
                    FormatCell(this, new FormatCellEventArgs { Model = item.RowObject, Item = item, ColumnIndex = c, SubItem = item.SubItems[c] });
                }
                // The first column's font is the item's own; setting it sets every cell's on Mono.
                Font[] fonts = new Font[Columns.Count];
                for (int c = 0; c < Columns.Count; c++) fonts[c] = item.SubItems[c].Font;
                item.Font = fonts[0];
                for (int c = 1; c < Columns.Count; c++) item.SubItems[c].Font = fonts[c];
            }
        }

        public void RefreshObject(object model)
        {
            // Every row is rebuilt from all models, whereas the library refreshes only the rows
            // showing the given model.
            BuildList();
        }

        public void RefreshItem(OLVListItem item)
        {
            RefreshObject(item.RowObject);
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedItems.Clear();
                if (value >= 0 && value < Items.Count) Items[value].Selected = true;
            }
        }

        public bool IsCellEditing { get { return cellEdit != null; } }

        /// <summary>
        /// Raises CellEditFinishing with the editing control, then removes the control and shows
        /// the row's values again. The handlers store the values themselves.
        /// </summary>
        public void FinishCellEdit()
        {
            // Cancel set by a CellEditFinishing handler changes nothing here; in the library it
            // stops the edited value being written back through the column's aspect.
            CellEditEventArgs args = cellEdit;
            if (args == null) return;
            cellEdit = null;
            if (CellEditFinishing != null) CellEditFinishing(this, args);
            if (args.Control != null)
            {
                Controls.Remove(args.Control);
                args.Control.Dispose();
            }
            RefreshObject(args.RowObject);
        }

        /// <summary>
        /// Left edge and width of each shown column, in display order; a column that fills free
        /// space reaches the right edge.
        /// </summary>
        private Rectangle GetCellBounds(OLVListItem item, int columnIndex)
        {
            int x = 0;
            Rectangle row = item.Bounds;
            foreach (ColumnHeader column in Columns)
            {
                if (column.Index == columnIndex) return new Rectangle(x, row.Y, column.Width, row.Height);
                x += column.Width;
            }
            return Rectangle.Empty;
        }

        private int GetColumnAt(int x)
        {
            int left = 0;
            foreach (ColumnHeader column in Columns)
            {
                if (x >= left && x < left + column.Width) return column.Index;
                left += column.Width;
            }
            return -1;
        }

        private void FitColumns()
        {
            int used = 0;
            OLVColumn fill = null;
            foreach (ColumnHeader column in Columns)
            {
                OLVColumn olvColumn = column as OLVColumn;
                if (olvColumn != null && olvColumn.FillsFreeSpace) fill = olvColumn;
                else used += column.Width;
            }
            if (fill != null) fill.Width = Math.Max(30, ClientSize.Width - used - 4);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitColumns();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            FinishCellEdit();
            OLVListItem item = GetItemAt(e.X, e.Y) as OLVListItem;
            int columnIndex = GetColumnAt(e.X);
            if (CellEditActivation != CellEditActivateMode.SingleClick || item == null || columnIndex < 0) return;
            OLVColumn column = Columns[columnIndex] as OLVColumn;
            if (column != null && column.IsEditable) StartCellEdit(item, column);
        }

        private void StartCellEdit(OLVListItem item, OLVColumn column)
        {
            CellEditEventArgs args = new CellEditEventArgs(column, item, GetCellBounds(item, column.Index));
            if (CellEditStarting != null) CellEditStarting(this, args);
            // With no Control from a handler no edit starts, whereas the library would use its
            // default editor.
            if (args.Cancel || args.Control == null) return;

            cellEdit = args;
            Control control = args.Control;
            control.Leave += EditorLeft;
            control.VisibleChanged += EditorHidden;
            Controls.Add(control);
            control.BringToFront();
            control.Focus();
        }

        /// <summary>
        /// Leaving the editor for another control of this window, or the editor hiding itself,
        /// ends the edit once the event is over; a dialog opened from the editor does not.
        /// </summary>
        private void EditorLeft(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (cellEdit != null && cellEdit.Control == control)
            {
                BeginInvoke((MethodInvoker)delegate
                {
                    if (!IsDisposed && cellEdit != null && cellEdit.Control == control && !control.ContainsFocus
                        && (Form.ActiveForm == null || Form.ActiveForm == FindForm())) FinishCellEdit();
                });
            }
        }

        private void EditorHidden(object sender, EventArgs e)
        {
            if (!((Control)sender).Visible) EditorLeft(sender, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OLVListItem item = GetItemAt(e.X, e.Y) as OLVListItem;
            object model = item == null ? null : item.RowObject;
            if (model == toolTipModel) return;
            toolTipModel = model;
            ToolTipShowingEventArgs args = new ToolTipShowingEventArgs { Model = model };
            // Raised once when the pointer reaches another row, with only Model set; the library
            // raises it per cell with the column given.
            if (model != null && CellToolTipShowing != null) CellToolTipShowing(this, args);
            toolTip.ToolTipTitle = args.Title ?? "";
            toolTip.ToolTipIcon = (ToolTipIcon)args.ToolTipControl.StandardIcon;
            toolTip.SetToolTip(this, args.Text ?? "");
        }
    }

    /// <summary>
    /// An ObjectListView whose rows can hold children, shown indented under an expanded parent.
    /// </summary>
    public class TreeListView : ObjectListView
    {
        public delegate bool CanExpandGetterDelegate(object model);
        public delegate IEnumerable ChildrenGetterDelegate(object model);

        private HashSet<object> expanded = new HashSet<object>();

        public CanExpandGetterDelegate CanExpandGetter { get; set; }
        public ChildrenGetterDelegate ChildrenGetter { get; set; }

        private bool CanExpand(object model)
        {
            return CanExpandGetter != null && ChildrenGetter != null && CanExpandGetter(model);
        }

        protected override void AddRows(IEnumerable models, int depth, List<KeyValuePair<object, int>> rows)
        {
            foreach (object model in models)
            {
                rows.Add(new KeyValuePair<object, int>(model, depth));
                if (expanded.Contains(model) && CanExpand(model)) AddRows(ChildrenGetter(model), depth + 1, rows);
            }
        }

        public void Expand(object model)
        {
            expanded.Add(model);
            BuildList();
        }

        public void ExpandAll()
        {
            ExpandAll(objects);
            BuildList();
        }

        private void ExpandAll(IEnumerable models)
        {
            foreach (object model in models)
            {
                if (CanExpand(model))
                {
                    expanded.Add(model);
                    ExpandAll(ChildrenGetter(model));
                }
            }
        }
    }
}
