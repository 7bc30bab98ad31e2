/*
 * Shows a dialog that lets the user edit an array of Property objects in a two-level tree list,
 * with each Property as a row and its SubProperty items, such as string-list entries, as child
 * rows. Editing runs through the list's cell-edit events: CellEditStarting builds an inline editor
 * control that fits the row's type, and CellEditFinishing reads that control back into the model.
 * The add, clear and remove buttons change Subproperties directly and refresh the tree. Asset
 * cells share one FormResourcePicker field between CellEditStarting, which creates it, and
 * OnPickResource, which shows it. After Okay, callers read the result through GetProperties, which
 * folds subproperty rows back into their properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CustomControls;
using Utility;

namespace Common
{
    public partial class FormPropertyEditor : Form
    {
        /// <summary>
        /// Working set shown in the tree; Clone gives a new array, but the Property objects in it
        /// are still the caller's own instances.
        /// </summary>
        private Property[] properties;
        private string resourcePath;
        private string modName;
        /// <summary>
        /// Replaced every time an Asset cell or Asset subproperty starts editing, and shown later
        /// by OnPickResource for that same cell.
        /// </summary>
        private FormResourcePicker resourcePicker;
        /// <summary>
        /// May be null; a Choice property is then edited by its value type like any other property.
        /// </summary>
        private PropertyChoiceInterface propertyInterface;
        private Language language;

        public FormPropertyEditor(string title, Property[] props, string resourcesPath, string mod, Language textLanguage, PropertyChoiceInterface pci)
        {
            this.InitializeComponent();
            this.Text = title;
            this.resourcePath = resourcesPath;
            this.modName = mod;
            this.propertyInterface = pci;
            this.language = textLanguage;
            this.properties = (Property[])props.Clone();
            // Child rows must exist before the getters below and ExpandAll use them.
            foreach (Property property in this.properties) property.MakeSubproperties();
            // Only a Property with at least one subproperty shows an expander; SubProperty rows
            // never expand, so the tree is at most two levels deep.
            this.listProperties.CanExpandGetter = delegate(object x)
            {
                if (x is Property)
                {
                    Property p = (Property)x;
                    if (p.Subproperties != null && p.Subproperties.Count > 0) return true;
                    return false;
                }
                return false;
            };
            this.listProperties.ChildrenGetter = delegate(object x)
            {
                if(x is Property) return ((Property)x).Subproperties;
                // Non-Property rows get an empty list instead of null.
                return new List<SubProperty>();
            };
            this.listProperties.SetObjects(this.properties);
            // Expands every property at the start, so string-list entries are visible without
            // extra clicks.
            this.listProperties.ExpandAll();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOkay_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still open, so the last typed value reaches the model before
            // the dialog closes.
            if (this.listProperties.IsCellEditing) this.listProperties.FinishCellEdit();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Call after the dialog returns OK; ApplySubproperties pairs with MakeSubproperties in the
        /// constructor and writes the child rows back into each property.
        /// </summary>
        public Property[] GetProperties()
        {
            foreach (Property property in this.properties) property.ApplySubproperties();
            return this.properties;
        }
        
        /// <summary>
        /// Raised by the browse button of an Asset editor, and relies on resourcePicker having been
        /// set in CellEditStarting for the same cell; if the picker is dismissed, nothing changes.
        /// </summary>
        private void OnPickResource(object sender, EventArgs e)
        {
            if (this.resourcePicker.ShowDialog() == DialogResult.OK)
            {
                TextBoxPlus textBoxPlus = (TextBoxPlus)sender;
                textBoxPlus.Text = this.resourcePicker.GetResourcePath();
                // Only quest files are checked: the file must start with the QST2 magic, and a
                // version below 4 (for example 3) gives a warning, though the path is kept either
                // way. A file that cannot be opened gives no message.
                if (textBoxPlus.Text.ToLower().EndsWith(".qst"))
                {
                    GameReader reader = new GameReader(Path.Combine(this.resourcePath, "resources") + "/" + textBoxPlus.Text);
                    if (reader.IsOpen())
                    {
                        if (reader.ReadMagic('Q', 'S', 'T', '2'))
                        {
                            int version = reader.ReadInt32();
                            if (version < 4)
                            {
                                MessageBox.Show(String.Format("The selected quest file is an old version ({0}). Please re-save!", version), "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("The selected file is not a valid quest file!", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        reader.Close();
                    }
                }

                // Ends the edit at once, so CellEditFinishing stores the picked path in the model.
                this.listProperties.FinishCellEdit();
            }
        }

        /// <summary>
        /// The new entry gets the next free index; with two entries already present (0 and 1), it
        /// becomes entry 2 with empty text.
        /// </summary>
        private void AddToStringListProperty(object sender, EventArgs e)
        {
            Property property = (Property)((Button)sender).Tag;
            property.Subproperties.Add(new SubProperty(property, property.Subproperties.Count, ""));
            this.listProperties.RefreshObject(property);
            // Expanding is needed when the list was empty before, because the row could not expand
            // until now.
            this.listProperties.Expand(property);
        }

        /// <summary>
        /// The button's Tag holds the SubProperty row whose editor panel contains the button.
        /// </summary>
        private void RemoveFromStringListProperty(object sender, EventArgs e)
        {
            SubProperty subProperty = (SubProperty)((Button)sender).Tag;
            Property property = subProperty.Parent;
            property.Subproperties.Remove(subProperty);
            // Renumbers the remaining entries so indexes stay 0..n-1; removing entry 1 of 0,1,2
            // leaves 0,1.
            for(int i = 0; i < property.Subproperties.Count; i++) property.Subproperties[i].Index = i;
            // The open editor belongs to the removed row, so it is closed before the parent is
            // refreshed.
            this.listProperties.FinishCellEdit();
            this.listProperties.RefreshObject(property);
        }

        private void ClearStringListProperty(object sender, EventArgs e)
        {
            Property property = (Property)((Button)sender).Tag;
            property.Subproperties.Clear();
            this.listProperties.RefreshObject(property);
        }

        /// <summary>
        /// The panel gets focus when editing starts, and this handler passes focus to the text
        /// editor stored in its Tag; for a TextBoxPlus, the inner Box gets it.
        /// </summary>
        private void FocusTextBoxPlus(object sender, EventArgs e)
        {
            object editor = ((Panel)sender).Tag;
            if (editor is TextBoxPlus) ((TextBoxPlus)editor).Box.Focus();
            else if (editor is Control) ((Control)editor).Focus();
        }

        /// <summary>
        /// The designer puts Name at column 0 and ValueStr at column 1, so only the value column is
        /// editable. Every other cell is cancelled.
        /// </summary>
        private void listProperties_CellEditStarting(object sender, CellEditEventArgs e)
        {
            if (e.Column.Index == 1) {
                if (e.RowObject is Property)
                {
                    Property prop = (Property)e.RowObject;

                    // Tested first, so a Choice property uses the interface's list even when its
                    // value is a string with its own Choices.
                    if (prop.Type == Property.PropertyType.Choice && this.propertyInterface != null)
                    {
                        List<string> items = this.propertyInterface.GetChoices(this.language, this.resourcePath, this.modName, prop, this.properties);
                        // A null list from the interface cancels the edit, and no editor opens.
                        if (items != null)
                            e.Control = Editor.GetInlineChoiceEditor(e.CellBounds, e.ListViewItem.BackColor, items, prop.Value as string);
                        else e.Cancel = true;
                    }
                    else if (prop.Value is List<string>)
                    {
                        // String lists are not edited in this cell: the panel offers only add and
                        // clear, and the entries are edited in their child rows.
                        Panel panel = new Panel();
                        panel.SetBounds(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        panel.BackColor = e.ListViewItem.BackColor;
                        Button buttonAdd = new Button();
                        buttonAdd.Text = "";
                        buttonAdd.Dock = DockStyle.Left;
                        buttonAdd.Width = 21;
                        buttonAdd.UseVisualStyleBackColor = true;
                        buttonAdd.Click += new EventHandler(AddToStringListProperty);
                        buttonAdd.Tag = prop;
                        buttonAdd.ImageList = this.imageList;
                        // Indexes 0, 1 and 2 of imageList carry the keys add.png, clear.png and
                        // remove.png.
                        buttonAdd.ImageIndex = 0;
                        Button buttonClear = new Button();
                        buttonClear.Text = "";
                        buttonClear.Dock = DockStyle.Left;
                        buttonClear.Width = 21;
                        buttonClear.UseVisualStyleBackColor = true;
                        buttonClear.Click += new EventHandler(ClearStringListProperty);
                        buttonClear.Tag = prop;
                        buttonClear.ImageList = this.imageList;
                        buttonClear.ImageIndex = 1;
                        panel.Controls.Add(buttonClear);
                        panel.Controls.Add(buttonAdd);
                        e.Control = panel;
                    }
                    else if (prop.Value is Boolean)
                        e.Control = Editor.GetInlineBoolEditor(e.CellBounds, e.ListViewItem.BackColor, (bool)prop.Value);
                    else if (prop.Value is String)
                    {
                        if (prop.Type == Property.PropertyType.Asset)
                        {
                            // A new picker is made for each edit, with the current value
                            // preselected, so OnPickResource opens it at that value.
                            this.resourcePicker = new FormResourcePicker(this.resourcePath, this.modName, prop.Asset, true);
                            this.resourcePicker.SetSelected((String)prop.Value);
                            e.Control = Editor.GetInlineResourcePicker(e.CellBounds, e.ListViewItem.BackColor, this.resourcePath, prop.Asset, (String)prop.Value, new EventHandler(OnPickResource));
                        }
                        else if (prop.Choices != null)
                            e.Control = Editor.GetInlineChoiceEditor(e.CellBounds, e.ListViewItem.BackColor, prop.Choices, (String)prop.Value);
                        else
                            e.Control = Editor.GetInlineStringEditor(e.CellBounds, e.ListViewItem.BackColor, (String)prop.Value);
                    }
                    else if (prop.Value is Int32)
                        e.Control = Editor.GetInlineIntEditor(e.CellBounds, e.ListViewItem.BackColor, (Int32)prop.Value);
                    else if (prop.Value is UInt32)
                        e.Control = Editor.GetInlineUIntEditor(e.CellBounds, e.ListViewItem.BackColor, (UInt32)prop.Value);
                    else if (prop.Value is float)
                        e.Control = Editor.GetInlineFloatEditor(e.CellBounds, e.ListViewItem.BackColor, (float)prop.Value);
                    else e.Cancel = true;
                }
                else if (e.RowObject is SubProperty)
                {
                    // Each child row gets a panel holding a text editor and a remove button, and
                    // the panel's Tag points to the editor, which CellEditFinishing and
                    // FocusTextBoxPlus both read.
                    Property parent = ((SubProperty)e.RowObject).Parent;
                    Panel panel = new Panel();
                    panel.GotFocus += new EventHandler(FocusTextBoxPlus);
                    panel .Margin = new System.Windows.Forms.Padding(0);
                    panel.SetBounds(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    panel.BackColor = e.ListViewItem.BackColor;
                    Button buttonRemove = new Button();
                    buttonRemove.Text = "";
                    buttonRemove.Dock = DockStyle.Right;
                    buttonRemove.Width = 21;
                    buttonRemove.UseVisualStyleBackColor = true;
                    buttonRemove.Click += new EventHandler(RemoveFromStringListProperty);
                    buttonRemove.Tag = e.RowObject;
                    buttonRemove.ImageList = this.imageList;
                    buttonRemove.ImageIndex = 2;
                    // Entries of an Asset list get a TextBoxPlus whose button opens the resource
                    // picker; all other entries get a plain TextBox.
                    if (parent.Type == Property.PropertyType.Asset)
                    {
                        this.resourcePicker = new FormResourcePicker(this.resourcePath, this.modName, parent.Asset, true);
                        this.resourcePicker.SetSelected(((SubProperty)e.RowObject).Data);
                        TextBoxPlus text = new TextBoxPlus();
                        text.BackColor = e.ListViewItem.BackColor;
                        text.Text = ((SubProperty)e.RowObject).Data;
                        text.Dock = DockStyle.Fill;
                        text.ButtonClicked += new EventHandler(OnPickResource);
                        panel.Tag = text;
                        panel.Controls.Add(text);
                    }
                    else
                    {
                        TextBox text = new TextBox();
                        text.BackColor = e.ListViewItem.BackColor;
                        text.Text = ((SubProperty)e.RowObject).Data;
                        text.Dock = DockStyle.Fill;
                        panel.Tag = text;
                        panel.Controls.Add(text);
                    }
                    panel.Controls.Add(buttonRemove);
                    e.Control = panel;
                }
            }
            else e.Cancel = true;
        }
        
        private void listProperties_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // An edit that is already cancelled, for example with Escape, writes nothing back.
            if (e.Cancel) return;

            if (e.Column.Index == 1) {
                if (e.RowObject is Property)
                {
                    Property prop = (Property)e.RowObject;

                    // A Choice property whose choices came from the interface is read from its combo
                    // box, and no selection stores "". Without the interface it is read like any
                    // other value, from the editor that was started for it.
                    if (prop.Type == Property.PropertyType.Choice && this.propertyInterface != null)
                    {
                        string value = (string)((ComboBox)e.Control).SelectedItem;
                        if (value != null)
                            prop.Value = value;
                        else prop.Value = "";
                    }
                    else if (prop.Value is List<string>)
                    {

                    }
                    else if (prop.Value is Boolean)
                    {
                        // The bool combo maps index 0 to true, and any other index, including -1
                        // for no selection, to false.
                        if (((ComboBox)e.Control).SelectedIndex == 0) prop.Value = true;
                        else prop.Value = false;
                    }
                    else if (prop.Value is String)
                    {
                        if (prop.Type == Property.PropertyType.Asset)
                            prop.Value = ((TextBoxPlus)e.Control).Text;
                        else if (prop.Choices != null)
                            prop.Value = (String)((ComboBox)e.Control).SelectedItem;
                        else prop.Value = ((TextBox)e.Control).Text;
                    }
                    // Text that does not parse as the value's type, such as "" or "-", keeps the old
                    // value.
                    else if (prop.Value is Int32)
                    {
                        Int32 number;
                        if (Int32.TryParse(((TextBox)e.Control).Text, out number)) prop.Value = number;
                    }
                    else if (prop.Value is UInt32)
                    {
                        UInt32 number;
                        if (UInt32.TryParse(((TextBox)e.Control).Text, out number)) prop.Value = number;
                    }
                    else if (prop.Value is float)
                    {
                        float number;
                        if (float.TryParse(((TextBox)e.Control).Text, out number)) prop.Value = number;
                    }

                    // The model has already been written by hand, so the row is redrawn, and
                    // Cancel stops ObjectListView from also writing the control's value through
                    // the column aspect.
                    this.listProperties.RefreshItem(e.ListViewItem);
                    e.Cancel = true;
                }
                else if (e.RowObject is SubProperty)
                {
                    // The edit control here is the panel, so the text is read from the editor held
                    // in its Tag.
                    SubProperty subProp = (SubProperty)e.RowObject;
                    if (e.Control.Tag is TextBoxPlus) subProp.Data = ((TextBoxPlus)e.Control.Tag).Text;
                    else if (e.Control.Tag is TextBox) subProp.Data = ((TextBox)e.Control.Tag).Text;
                }
            }
            else e.Cancel = true;
        }

        /// <summary>
        /// Only Property rows get a tooltip, with the property name as title and its Desc as body;
        /// SubProperty rows get none.
        /// </summary>
        private void listProperties_CellToolTipShowing(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs e)
        {
            if (e.Model is Property) {
                Property prop = (Property)e.Model;
                e.Title = prop.Name;
                e.Text = prop.Desc;
                e.ToolTipControl.StandardIcon = BrightIdeasSoftware.ToolTipControl.StandardIcons.Info;
            }
        }

        private void listProperties_FormatCell(object sender, BrightIdeasSoftware.FormatCellEventArgs e)
        {

            if (e.Model is Property)
            {
                if (e.ColumnIndex == 0)
                {
                    // Name cells are bold, except a property named exactly "Comparator", which is
                    // shown in italic.
                    if (((Property)e.Model).Name != "Comparator") e.SubItem.Font = new Font(e.Item.Font, FontStyle.Bold);
                    else e.SubItem.Font = new Font(e.Item.Font, FontStyle.Italic);
                }
                else if (e.ColumnIndex == 1)
                    e.SubItem.ForeColor = Color.DarkBlue;
            }
            else
                e.SubItem.ForeColor = Color.DarkBlue;
        }

        private void listProperties_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            // Without this, ObjectListView does not raise FormatCell, and the per-cell styling
            // above is skipped.
            e.UseCellFormatEvents = true;
        }

        private void FormPropertyEditor_ResizeBegin(object sender, EventArgs e)
        {
            // The inline editor was placed at the cell's bounds when editing started, so the open
            // edit is committed before the layout changes.
            if (this.listProperties.IsCellEditing) this.listProperties.FinishCellEdit();
        }
    }
}
