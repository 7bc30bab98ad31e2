// Stand-in for the ObjectListView package (not served by the registry here): the event
// arguments and column type that the Common library's dialogs use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    /// <summary>
    /// A column whose cells show the AspectName member (a property, or a method with no
    /// arguments) of each row's model.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public string AspectToStringFormat { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool FillsFreeSpace { get; set; }
        public bool AutoCompleteEditor { get; set; }

        /// <summary>
        /// Only a property or a parameterless method is looked up, and only by one plain name; the
        /// library also reads fields and dotted paths such as "A.B".
        /// </summary>
        public string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName)) return "";
            Type type = model.GetType();
            object value;
            System.Reflection.PropertyInfo property = type.GetProperty(AspectName);
            if (property != null) value = property.GetValue(model, null);
            else
            {
                System.Reflection.MethodInfo method = type.GetMethod(AspectName, Type.EmptyTypes);
                if (method == null) return "";
                value = method.Invoke(model, null);
            }
            if (value == null) return "";
            return string.IsNullOrEmpty(AspectToStringFormat) ? value.ToString() : string.Format(AspectToStringFormat, value);
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object model) { RowObject = model; }
        public object RowObject { get; private set; }
    }

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(OLVColumn column, OLVListItem item, Rectangle cellBounds)
        {
            Column = column;
            ListViewItem = item;
            RowObject = item.RowObject;
            CellBounds = cellBounds;
        }
        public OLVColumn Column { get; private set; }
        public object RowObject { get; private set; }
        public OLVListItem ListViewItem { get; private set; }
        public Rectangle CellBounds { get; private set; }
        /// <summary>
        /// Control starts null here; the library fills it with a default editor for the cell's
        /// value before CellEditStarting is raised.
        /// </summary>
        public Control Control { get; set; }
        public bool Cancel { get; set; }
    }

    public class ToolTipControl
    {
        public enum StandardIcons { None, Info, Warning, Error }
        public StandardIcons StandardIcon { get; set; }
    }

    public class ToolTipShowingEventArgs : EventArgs
    {
        public object Model { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public ToolTipControl ToolTipControl { get; } = new ToolTipControl();
    }

    public class FormatRowEventArgs : EventArgs
    {
        public object Model { get; set; }
        public OLVListItem Item { get; set; }
        public bool UseCellFormatEvents { get; set; }
    }

    public class FormatCellEventArgs : FormatRowEventArgs
    {
        public int ColumnIndex { get; set; }
        public ListViewItem.ListViewSubItem SubItem { get; set; }
    }
}
