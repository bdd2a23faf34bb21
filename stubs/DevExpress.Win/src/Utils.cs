// Stand-in for the utility types of the third-party WinForms suite that the desktop panels use
// (appearances, formats, shortcuts, behaviours, sort order). Appearance values are kept and not
// applied; the shared helpers read row members and compare stored values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum ToolTipAnchor { Default, Object, Cursor }

    /// <summary>A list that the designer code fills with AddRange.</summary>
    public class RangeCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;
        public FormatType FormatType { get; set; }
    }

    /// <summary>Image of a button or label; the owner shows it as soon as it is set.</summary>
    public class ImageOptions
    {
        private Image _image;
        internal Action<Image> Changed;
        public Image Image
        {
            get { return _image; }
            set { _image = value; Changed?.Invoke(value); }
        }
    }

    internal static class Values
    {
        /// <summary>Value of a row's member (property or column of a row view); null when absent.</summary>
        public static object Member(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name))
                return null;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row)[name];
            return pd?.GetValue(row);
        }

        /// <summary>Stored values match when equal, or when they read the same (1 and "1", an enum and its number).</summary>
        public static bool Same(object a, object b)
        {
            if (a == null || b == null || a is DBNull || b is DBNull)
                return (a == null || a is DBNull) && (b == null || b is DBNull);
            if (Equals(a, b))
                return true;
            return Convert.ToString(Plain(a), CultureInfo.InvariantCulture) == Convert.ToString(Plain(b), CultureInfo.InvariantCulture);
        }

        private static object Plain(object v) => v is Enum ? Convert.ToInt64(v) : v;

        /// <summary>A data source as a list: lists as they are, list sources by their list, other sequences copied.</summary>
        public static IList AsList(object source)
        {
            if (source is IListSource listSource)
                return listSource.GetList();
            if (source is IList list)
                return list;
            if (source is IEnumerable items && !(source is string))
                return items.Cast<object>().ToList();
            return new List<object>();
        }
    }
}

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container) { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
