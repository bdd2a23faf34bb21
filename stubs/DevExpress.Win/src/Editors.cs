// Stand-in for the editors of the third-party WinForms suite that the desktop panels use: buttons,
// labels, panels, text, check and lookup editors, their repository items (the editors of grid
// cells) and editor buttons, built on System.Windows.Forms. Appearance values are kept and not
// applied.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Combo, Ellipsis, Close, Delete, OK, Plus, Minus, Search, Clear }
    public enum StyleIndeterminate { Unchecked, Checked, Grayed, Inactive }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// This stub keeps only the caption, enabled, visible, image options, tool tip and tag.
        /// Width, left placement, shortcut, the appearances, super tip and tool tip anchor are
        /// dropped, whereas the suite's EditorButton stores them.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance,
            AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor) : this(kind)
        {
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
            ImageOptions = imageOptions ?? ImageOptions;
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = string.Empty;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
        /// <summary>Position in the editor's button list.</summary>
        public int Index { get; internal set; } = -1;
    }

    public class EditorButtonCollection : RangeCollection<EditorButton>
    {
        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            for (int i = 0; i < Count; i++)
                this[i].Index = i;
        }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        /// <summary>
        /// The format type, format string, alignment, sort order and sort permission arguments are
        /// ignored here, unlike in the suite's LookUpColumnInfo, which stores them.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort) : this(fieldName, caption)
        {
            Width = width;
            Visible = visible;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor; a grid column uses one to show and edit its cells.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        internal event EventHandler Changed;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>Text a cell shows for a stored value.</summary>
        internal virtual string GetDisplayText(object value) => Convert.ToString(value);

        public void BeginInit() { }
        public void EndInit() => OnChanged();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public char PasswordChar { get; set; }
        public string NullText { get; set; } = string.Empty;

        internal override string GetDisplayText(object value)
        {
            string text = value == null || value is DBNull ? null : Convert.ToString(value);
            if (string.IsNullOrEmpty(text))
                return NullText;
            return PasswordChar == '\0' ? text : new string(PasswordChar, text.Length);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemTokenEdit : RepositoryItemTextEdit { }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = string.Empty;
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; OnChanged(); }
        }

        internal bool IsChecked(object value) => Values.Same(value, ValueChecked);
        internal object Toggle(object value) => IsChecked(value) ? ValueUnchecked : ValueChecked;
    }

    /// <summary>Picks a row of DataSource: stores its ValueMember and shows its DisplayMember.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemTextEdit
    {
        private object _dataSource;
        private string _displayMember = string.Empty, _valueMember = string.Empty;

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; OnChanged(); }
        }
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value ?? string.Empty; OnChanged(); }
        }
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value ?? string.Empty; OnChanged(); }
        }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public RangeCollection<LookUpColumnInfo> Columns { get; } = new RangeCollection<LookUpColumnInfo>();
        public DefaultBoolean AllowNullInput { get; set; }
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();

        private IList Rows => Values.AsList(_dataSource);
        internal int Count => _dataSource == null ? 0 : Rows.Count;

        internal object ValueOf(int index)
        {
            object row = Rows[index];
            return string.IsNullOrEmpty(_valueMember) ? row : Values.Member(row, _valueMember);
        }

        internal string TextOf(int index)
        {
            object row = Rows[index];
            string member = string.IsNullOrEmpty(_displayMember) ? _valueMember : _displayMember;
            return Convert.ToString(string.IsNullOrEmpty(member) ? row : Values.Member(row, member));
        }

        internal int IndexOf(object value)
        {
            if (value == null || value is DBNull)
                return -1;
            for (int i = 0; i < Count; i++)
                if (Values.Same(ValueOf(i), value))
                    return i;
            return -1;
        }

        internal override string GetDisplayText(object value)
        {
            int index = IndexOf(value);
            return index < 0 ? (value == null || value is DBNull ? NullText : string.Empty) : TextOf(index);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions.Changed = image =>
            {
                Image = image;
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            // The image sits left of the text: the text starts after it.
            ImageOptions.Changed = image =>
            {
                Image = image;
                ImageAlign = ContentAlignment.MiddleLeft;
                Padding = new Padding(image == null ? 0 : image.Width + 4, 0, 0, 0);
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public ImageAlignToText ImageAlignToText { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TextEdit : TextBox
    {
        /// <summary>
        /// PasswordChar and NullText are never applied to this TextBox, so typed text shows
        /// plainly, whereas the suite's TextEdit masks it with PasswordChar.
        /// </summary>
        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        public object EditValue
        {
            // EditValue is only the text, so a number assigned comes back as a string. The suite's
            // TextEdit keeps the object that was assigned.
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties.Changed += (s, e) => Text = Properties.Caption;
        }

        /// <summary>
        /// The box is a plain CheckBox. ValueChecked, ValueUnchecked, ValueGrayed and NullStyle are
        /// never applied to it, and it has no EditValue, unlike the suite's CheckEdit, which maps
        /// its checked state to these values.
        /// </summary>
        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();
    }

    /// <summary>
    /// Drop-down list over Properties.DataSource. EditValue is the chosen row's ValueMember (null
    /// until one is chosen); ItemIndex is that row's position (-1 without one). The drop-down
    /// raises ButtonClick for button 0, every other button of Properties.Buttons is shown beside
    /// it and raises ButtonClick with its own index.
    /// </summary>
    public class LookUpEdit : UserControl
    {
        /// <summary>
        /// The suite's LookUpEdit opens a grid built from Properties.Columns with header, footer
        /// and lines. This stub shows only each row's display text in a combo box and ignores those
        /// settings.
        /// </summary>
        private readonly ComboBox _list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly Panel _buttons = new Panel { Dock = DockStyle.Right, Width = 0 };
        private object _editValue;
        private bool _filling;

        public LookUpEdit()
        {
            Controls.Add(_list);
            Controls.Add(_buttons);
            Height = _list.Height;
            _list.SelectedIndexChanged += (s, e) =>
            {
                if (!_filling && _list.SelectedIndex >= 0)
                    EditValue = Properties.ValueOf(_list.SelectedIndex);
            };
            _list.DropDown += (s, e) => Press(0);
            Properties.Changed += (s, e) => Fill();
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        public event EventHandler EditValueChanged;
        public event ButtonPressedEventHandler ButtonClick;

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value))
                    return;
                _editValue = value;
                Select(ItemIndex);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int ItemIndex
        {
            get { return Properties.IndexOf(_editValue); }
            set { EditValue = value < 0 || value >= Properties.Count ? null : Properties.ValueOf(value); }
        }

        /// <summary>Reads the list again; the chosen value stays.</summary>
        public override void Refresh()
        {
            Fill();
            base.Refresh();
        }

        private void Press(int index)
        {
            if (index < Properties.Buttons.Count)
                ButtonClick?.Invoke(this, new ButtonPressedEventArgs(Properties.Buttons[index]));
        }

        private void Select(int index)
        {
            _filling = true;
            try { _list.SelectedIndex = index < _list.Items.Count ? index : -1; }
            finally { _filling = false; }
        }

        private void Fill()
        {
            _filling = true;
            try
            {
                _list.Items.Clear();
                for (int i = 0; i < Properties.Count; i++)
                    _list.Items.Add(Properties.TextOf(i));
            }
            finally { _filling = false; }
            Select(ItemIndex);

            _buttons.Controls.Clear();
            _buttons.Width = 0;
            foreach (EditorButton button in Properties.Buttons)
            {
                if (button.Kind == ButtonPredefines.Combo || !button.Visible)
                    continue;
                string text = string.IsNullOrEmpty(button.Caption) ? "..." : button.Caption;
                var control = new Button { Text = text, Dock = DockStyle.Right, Enabled = button.Enabled };
                control.Width = TextRenderer.MeasureText(text, Font).Width + 16;
                int index = button.Index;
                control.Click += (s, e) => Press(index);
                _buttons.Controls.Add(control);
                _buttons.Width += control.Width;
            }
        }
    }
}
