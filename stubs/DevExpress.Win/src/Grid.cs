// Stand-in for the grid of the third-party WinForms suite that the desktop panels use: a grid
// control showing a list through a view of columns, built on System.Windows.Forms.DataGridView.
// Cells show the column's repository item (lookups show the display member of the stored value,
// check columns a box over their checked/unchecked values, password columns masked text); edits
// are written back to the list's objects. Appearance and option values that do not change the
// data are kept and not applied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            MultiSelect = false,
            RowHeadersWidth = 24,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = SystemColors.Window
        };
        private BaseView _mainView;
        private object _dataSource;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.CurrentCellChanged += (s, e) => View?.OnCurrentCellChanged();
            Grid.CellClick += (s, e) => View?.OnCellClick(e.RowIndex, e.ColumnIndex);
            Grid.Click += (s, e) => View?.OnClick(e);
            Grid.CellFormatting += (s, e) => View?.OnCellFormatting(e);
            Grid.CellPainting += (s, e) => View?.OnCellPainting(e);
            Grid.CellValueChanged += (s, e) => View?.OnCellValueChanged(e.RowIndex, e.ColumnIndex);
            Grid.EditingControlShowing += (s, e) => View?.OnEditingControlShowing(e.Control);
            Grid.DataError += (s, e) => e.ThrowException = false;
        }

        private GridView View => _mainView as GridView;

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; RefreshDataSource(); }
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        public RangeCollection<RepositoryItem> RepositoryItems { get; } = new RangeCollection<RepositoryItem>();
        public RangeCollection<BaseView> ViewCollection { get; } = new RangeCollection<BaseView>();

        /// <summary>Shows the data source's rows again (rows added, removed or replaced).</summary>
        public void RefreshDataSource() => View?.Rebind();

        public void BeginInit() { }
        public void EndInit() => RefreshDataSource();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public DefaultBoolean AllowFilterModeChanging { get; set; }
        public DefaultBoolean FilterBySortField { get; set; }
    }

    /// <summary>A member (FieldName) of the rows, shown when Visible, in VisibleIndex order.</summary>
    public class GridColumn : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        /// <summary>
        /// Visible and VisibleIndex are independent here, so a Visible column whose VisibleIndex is
        /// -1 is still shown, placed after the others. In the real grid, setting VisibleIndex to -1
        /// hides the column, and making it visible assigns it an index.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the new handle is carried. The real event arguments also give the previously
        /// focused row handle.
        /// </summary>
        public FocusedRowChangedEventArgs(int focusedRowHandle) => FocusedRowHandle = focusedRowHandle;

        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Row and column under a click.</summary>
    public class GridHitInfo
    {
        public GridHitInfo(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowClickEventArgs : EventArgs
    {
        /// <summary>
        /// Only the row handle is kept. The real arguments are mouse event arguments that also
        /// carry the button, click count and location.
        /// </summary>
        public RowClickEventArgs(GridHitInfo hit) { RowHandle = hit.RowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellClickEventArgs : EventArgs
    {
        public RowCellClickEventArgs(GridHitInfo hit)
        {
            RowHandle = hit.RowHandle;
            Column = hit.Column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    /// <summary>
    /// Rows of the grid control's data source in SortInfo order; row handles are positions in that
    /// order, a negative handle means no row. Events name the view as sender.
    /// </summary>
    public class GridView : BaseView
    {
        private const int NoRow = int.MinValue;
        private IList _source = new object[0];
        private List<int> _order = new List<int>();
        private List<GridColumn> _shown = new List<GridColumn>();
        private int _focused = NoRow;
        private bool _busy;
        private ComboBox _lookup;

        public RangeCollection<GridColumn> Columns { get; } = new RangeCollection<GridColumn>();
        public RangeCollection<GridColumnSortInfo> SortInfo { get; } = new RangeCollection<GridColumnSortInfo>();
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler Click;
        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;

        private DataGridView Grid => GridControl?.MainView == this ? GridControl.Grid : null;

        public int FocusedRowHandle
        {
            get { return _focused; }
            set
            {
                if (value >= 0 && value < _order.Count)
                    MoveFocus(value);
            }
        }

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < _order.Count ? _source[_order[rowHandle]] : null;

        /// <summary>Removes the row from the data source.</summary>
        public void DeleteRow(int rowHandle)
        {
            if (GetRow(rowHandle) == null || _source.IsReadOnly || _source.IsFixedSize)
                return;
            _source.RemoveAt(_order[rowHandle]);
            Rebind();
        }

        /// <summary>Writes the value of the cell being edited to its row.</summary>
        public void PostEditor()
        {
            // This method returns nothing in this stub. The real PostEditor returns a bool telling
            // whether the editor's value was posted.
            CloseLookup();
            Grid?.EndEdit();
        }

        public void RefreshData() => Rebind();

        public override void EndInit() => Rebind();

        internal void Rebind()
        {
            DataGridView grid = Grid;
            if (grid == null)
                return;
            CloseLookup();
            grid.EndEdit();
            _busy = true;
            try
            {
                _source = Values.AsList(GridControl.DataSource);
                IEnumerable<int> order = Enumerable.Range(0, _source.Count);
                // Only the first entry that has a column and a direction orders the rows, and the
                // columns below are made NotSortable so header clicks never sort. The real view
                // sorts by every SortInfo entry in turn and lets users sort by clicking a header.
                GridColumnSortInfo sort = SortInfo.FirstOrDefault(s => s.Column != null && s.SortOrder != ColumnSortOrder.None);
                if (sort != null)
                {
                    Func<int, object> key = i => Values.Member(_source[i], sort.Column.FieldName);
                    order = sort.SortOrder == ColumnSortOrder.Ascending
                        ? order.OrderBy(key, Comparer<object>.Default)
                        : order.OrderByDescending(key, Comparer<object>.Default);
                }
                _order = order.ToList();

                foreach (GridColumn column in Columns)
                    if (column.ColumnEdit != null)
                    {
                        column.ColumnEdit.Changed -= RepositoryChanged;
                        column.ColumnEdit.Changed += RepositoryChanged;
                    }
                _shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
                grid.Rows.Clear();
                grid.Columns.Clear();
                if (RowHeight > 0)
                    grid.RowTemplate.Height = RowHeight;
                foreach (GridColumn column in _shown)
                {
                    var cell = new DataGridViewTextBoxColumn
                    {
                        HeaderText = column.Caption,
                        FillWeight = column.Width > 0 ? column.Width : 75,
                        SortMode = DataGridViewColumnSortMode.NotSortable,
                        ReadOnly = !column.OptionsColumn.AllowEdit || column.ColumnEdit is RepositoryItemLookUpEdit || column.ColumnEdit is RepositoryItemCheckEdit
                    };
                    if (column.DisplayFormat.FormatType != FormatType.None)
                        cell.DefaultCellStyle.Format = column.DisplayFormat.FormatString;
                    if (column.ColumnEdit is RepositoryItemMemoEdit)
                        cell.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    grid.Columns.Add(cell);
                }
                if (_shown.Count > 0)
                    foreach (int index in _order)
                        grid.Rows.Add(_shown.Select(c => Values.Member(_source[index], c.FieldName)).ToArray());
            }
            finally
            {
                _busy = false;
            }
            int focus = _order.Count == 0 ? NoRow : Math.Min(Math.Max(_focused, 0), _order.Count - 1);
            MoveFocus(focus);
            grid.Invalidate();
        }

        private void RepositoryChanged(object sender, EventArgs e)
        {
            Grid?.Invalidate();
        }

        private void MoveFocus(int rowHandle)
        {
            int previous = _focused;
            _focused = rowHandle;
            DataGridView grid = Grid;
            if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count && grid.Columns.Count > 0
                && (grid.CurrentCell == null || grid.CurrentCell.RowIndex != rowHandle))
            {
                _busy = true;
                try { grid.CurrentCell = grid.Rows[rowHandle].Cells[Math.Max(grid.CurrentCell?.ColumnIndex ?? 0, 0)]; }
                catch (InvalidOperationException) { }
                finally { _busy = false; }
            }
            if (previous != rowHandle)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(rowHandle));
        }

        internal void OnCurrentCellChanged()
        {
            DataGridView grid = Grid;
            if (!_busy && grid?.CurrentCell != null && grid.CurrentCell.RowIndex != _focused)
                MoveFocus(grid.CurrentCell.RowIndex);
        }

        internal void OnClick(EventArgs e) => Click?.Invoke(this, e);

        internal void OnCellClick(int row, int col)
        {
            if (row < 0 || row >= _order.Count || col < 0 || col >= _shown.Count)
                return;
            GridColumn column = _shown[col];
            if (column.OptionsColumn.AllowEdit)
            {
                if (column.ColumnEdit is RepositoryItemCheckEdit check)
                    Grid.Rows[row].Cells[col].Value = check.Toggle(Grid.Rows[row].Cells[col].Value);
                else if (column.ColumnEdit is RepositoryItemLookUpEdit lookup)
                    ShowLookup(row, col, lookup);
            }
            var hit = new GridHitInfo(row, column);
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(hit));
            RowClick?.Invoke(this, new RowClickEventArgs(hit));
        }

        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= _shown.Count)
                return;
            RepositoryItem item = _shown[e.ColumnIndex].ColumnEdit;
            if (item is RepositoryItemCheckEdit)
                e.Value = string.Empty;
            else if (item is RepositoryItemLookUpEdit || (item as RepositoryItemTextEdit)?.PasswordChar > '\0')
                e.Value = item.GetDisplayText(e.Value);
            else
                return;
            e.FormattingApplied = true;
        }

        internal void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= _shown.Count || !(_shown[e.ColumnIndex].ColumnEdit is RepositoryItemCheckEdit check))
                return;
            e.PaintBackground(e.ClipBounds, true);
            Rectangle b = e.CellBounds;
            var box = new Rectangle(b.X + (b.Width - 14) / 2, b.Y + (b.Height - 14) / 2, 14, 14);
            ControlPaint.DrawCheckBox(e.Graphics, box, check.IsChecked(e.Value) ? ButtonState.Checked : ButtonState.Normal);
            e.Handled = true;
        }

        /// <summary>Text cells edit the stored value, masked for password columns.</summary>
        internal void OnEditingControlShowing(Control control)
        {
            DataGridViewCell cell = Grid?.CurrentCell;
            if (!(control is TextBox box) || cell == null || cell.ColumnIndex >= _shown.Count)
                return;
            var item = _shown[cell.ColumnIndex].ColumnEdit as RepositoryItemTextEdit;
            box.PasswordChar = item?.PasswordChar ?? '\0';
            if (box.PasswordChar != '\0')
                box.Text = Convert.ToString(cell.Value);
        }

        /// <summary>Writes an edited cell to its row, converted to the member's type; a value that does not convert is undone.</summary>
        internal void OnCellValueChanged(int row, int col)
        {
            if (_busy || row < 0 || row >= _order.Count || col < 0 || col >= _shown.Count)
                return;
            object item = _source[_order[row]];
            PropertyDescriptor member = TypeDescriptor.GetProperties(item)[_shown[col].FieldName];
            if (member == null || member.IsReadOnly)
                return;
            DataGridViewCell cell = Grid.Rows[row].Cells[col];
            object value = cell.Value is DBNull ? null : cell.Value;
            try
            {
                if (value != null && !member.PropertyType.IsInstanceOfType(value))
                    value = member.Converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
                member.SetValue(item, value);
            }
            catch (Exception)
            {
                _busy = true;
                cell.Value = member.GetValue(item);
                _busy = false;
            }
        }

        private void ShowLookup(int row, int col, RepositoryItemLookUpEdit lookup)
        {
            CloseLookup();
            DataGridView grid = Grid;
            var list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = grid.GetCellDisplayRectangle(col, row, false) };
            for (int i = 0; i < lookup.Count; i++)
                list.Items.Add(lookup.TextOf(i));
            list.SelectedIndex = lookup.IndexOf(grid.Rows[row].Cells[col].Value);
            list.SelectedIndexChanged += (s, e) =>
            {
                if (list.SelectedIndex >= 0 && row < grid.Rows.Count)
                    grid.Rows[row].Cells[col].Value = lookup.ValueOf(list.SelectedIndex);
            };
            EventHandler close = (s, e) => grid.BeginInvoke((Action)(() => { if (_lookup == list) CloseLookup(); }));
            list.DropDownClosed += close;
            list.Leave += close;
            _lookup = list;
            grid.Controls.Add(list);
            list.Focus();
            list.DroppedDown = true;
        }

        private void CloseLookup()
        {
            ComboBox list = _lookup;
            _lookup = null;
            if (list == null)
                return;
            list.Parent?.Controls.Remove(list);
            list.Dispose();
        }
    }
}
