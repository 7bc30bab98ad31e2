using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using CustomControls;

namespace Common
{
    /// <summary>
    /// Builds the in-place editing controls for scripted conditions and actions and opens their
    /// full editing dialogs. Every picker it returns is a ComboBox or TextBox placed over the given
    /// cell bounds, and it is hidden once a choice is closed.
    /// </summary>
    public static class Editor
    {
        /// <summary>
        /// Returns a list of choices to use for this scriptable.
        /// </summary>
        private static List<string> GetChoices(ScriptableBase scriptable)
        {
            // A null list means the scriptable has no choices of its own, so it falls back to the
            // boolean pair. An empty list is not null and is returned as it is.
            List<string> choices = scriptable.GetCustomChoices();
            if (choices == null)
            {
                // Default choices
                choices = new List<string>();
                choices.Add("TRUE");
                choices.Add("FALSE");
            }
            return choices;
        }

        #region Condition/Action Editor
        /// <summary>
        /// Spawns the (full) editor for a scriptable.
        /// </summary>
        private static bool SpawnEditor(ScriptableBase scriptable, string name, string resourcePath, string modName, Language language, string[] functionNames)
        {
            // Special case for lua scripts
            if (scriptable is ScriptableCondition_LuaScript || scriptable is ScriptableAction_LuaScript)
            {
                // Lua scripts get their own editor, which works on the scriptable itself. This
                // path never calls SetEditableProperties, so any change is applied by the form.
                FormLuaEditor form = new FormLuaEditor(scriptable, name, functionNames);
                if (form.ShowDialog() == DialogResult.OK)
                    return true;
            }
            else
            {
                // A scriptable with no editable properties counts as edited straight away. The
                // caller then gets true without any dialog being shown.
                Property[] properties = scriptable.GetEditableProperties(language, resourcePath, modName);

                // No editing needed
                if (properties == null || properties.Length == 0)
                    return true;

                // This is null when the scriptable does not implement the interface, and the
                // property editor then gets no custom choices.
                PropertyChoiceInterface choices = scriptable as PropertyChoiceInterface;

                FormPropertyEditor form = new FormPropertyEditor(name, properties, resourcePath, modName, language, choices);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Properties are written back only on OK. If the dialog is cancelled the
                    // scriptable keeps its old values and the method returns false.
                    scriptable.SetEditableProperties(language, resourcePath, modName, form.GetProperties());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Spawns a form that does editing for a condition.
        /// </summary>
        /// <param name="condition">Condition to edit.</param>
        /// <returns>True if edit was successfully performed (DialogResult.OK)</returns>
        public static bool SpawnConditionEditor(ScriptableCondition condition, string resourcePath, string modPath, Language language, string[] functionNames)
        {
            bool result = false;

            // The enum name of the condition type is used as the dialog title.
            if (SpawnEditor(condition, condition.GetConditionType().ToString(),
                resourcePath, modPath, language, functionNames))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Spawns a form that does editing for an action.
        /// </summary>
        /// <param name="action">Action to edit.</param>
        /// <returns>True if edit was successfully performed (DialogResult.OK)</returns>
        public static bool SpawnActionEditor(ScriptableAction action, string resourcePath, string modPath, Language language, string[] functionNames)
        {
            bool result = false;

            // The enum name of the action type is used as the dialog title.
            if (SpawnEditor(action, action.GetActionType().ToString(),
                resourcePath, modPath, language, functionNames))
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region Inline Combo Box Editors
        /// <summary>
        /// Automatically drops the combobox.
        /// </summary>
        private static void AutoDropCombo(object sender, EventArgs args)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        /// <summary>
        /// Closes the combobox once a selection has been made.
        /// </summary>
        private static void AutoUpdateCombo(object sender, EventArgs args)
        {
            ((ComboBox)sender).Hide();
        }

        /// <summary>
        /// If the combobox has an invalid state, close it.
        /// </summary>
        private static void CloseComboIfNoSelection(object sender, EventArgs args)
        {
            // In editor mode the list can close with nothing picked. The combo is hidden then so
            // no half-finished edit is left showing.
            ComboBox combo = (ComboBox)sender;
            if (combo.SelectedIndex == -1)
            {
                combo.Hide();
            }
        }

        /// <summary>
        /// Runs once the first list of an editor-mode collection combo has closed: the combo is
        /// hidden whenever the type list closes, and the type list drops down.
        /// </summary>
        private static void SwapToTypeList(ComboBox combo)
        {
            combo.DropDownClosed -= CloseComboIfNoSelection;
            combo.DropDownClosed += AutoUpdateCombo;

            // Drop down combo box
            combo.DroppedDown = true;
        }

        /// <summary>
        /// Updates the entries in the combobox.
        /// </summary>
        private static void AutoChangeConditionMode(object sender, EventArgs args)
        {
            ComboBox combo = (ComboBox)sender;
            // On the first call, Tag.obj holds the condition collection set by
            // GetInlineConditionCollectionEditor. The end of this method replaces it with the
            // chosen condition, so the collection cast below only works once.
            InlineEditorData data = (InlineEditorData)combo.Tag;

            // Remove event handler for selected index so we don't get spurious
            // handler calls
            combo.SelectedIndexChanged -= AutoChangeConditionMode;
            // From here on the combo acts like a single-condition picker, so it is hidden whenever
            // it closes. The swap and the type list's drop-down are posted, so that the first
            // list's own DropDownClosed, which may come before or after this call, still finds
            // the old handler.
            combo.BeginInvoke(new Action<ComboBox>(SwapToTypeList), combo);

            // Retrieve scriptable
            ScriptableCondition condition = ((ScriptableConditionCollection)data.obj).GetCondition(combo.SelectedIndex);

            // Re-populate the menu
            combo.Items.Clear();
            // Row 0 is always "No Condition". Each list index is therefore shifted by one when
            // mapped to a combo row.
            combo.Items.Add("- No Condition -");
            combo.SelectedIndex = 0;

            // Generate sorted list of available conditions
            int types = System.Enum.GetNames(typeof(ScriptableCondition.Type)).Length;
            int index = 0;
            List<string> sortedStrings = new List<string>();
            // This loop assumes the Type enum values run 0..N-1 with no gaps, because each index
            // is cast straight to a Type.
            for (int i = 0; i < types; i++)
            {
                ScriptableCondition.Type type = (ScriptableCondition.Type)i;
                if (ScriptableCondition.IsDeprecated(type))
                    continue;

                if (condition != null)
                {
                    // The first time the condition is selected from the list, show the
                    // generic description. Pressing the menu again shows the specific
                    // description.
                    if (type == condition.GetConditionType())
                    {
                        // If the current type is editable, both its bare type name and its
                        // specific description are listed. The description row keeps the current
                        // settings, and the type row starts over from the generic entry.
                        if (condition.GetEditableProperties(data.language,
                            data.workingDir, data.modName) != null)
                                sortedStrings.Add(type.ToString());
                        
                        sortedStrings.Add(condition.GetDescription(data.language,
                            data.workingDir, data.modName));
                    }
                    else
                    {
                        sortedStrings.Add(type.ToString());
                    }

                }
                else
                {
                    sortedStrings.Add(type.ToString());
                }

                
            }
            // Sorting mixes the description row in with the type names. Its place is found
            // afterwards by matching text, not by index.
            sortedStrings.Sort();

            // Find out name of (non-edited) scriptable
            string name = "";
            if (condition != null)
            {
                name = condition.GetDescription(data.language, data.workingDir, data.modName);
            }

            // Add to menu
            for (int i = 0; i < sortedStrings.Count; i++)
            {
                combo.Items.Add(sortedStrings[i]);

                // Check to see if this should be the default.
                if (name == sortedStrings[i])
                    index = i + 1;
            }
            // If no row matches the description, index stays 0 and "No Condition" is selected.
            combo.SelectedIndex = index;

            // Save changes
            data.obj = condition;
            // The saved index is the combo row, including the offset for row 0. For example, list
            // item 2 is stored as 3.
            data.selectedIndex = index;
        }

        /// <summary>
        /// Generates combo box editor for a condition collection.
        /// </summary>
        public static Control GetInlineConditionCollectionEditor(Language language, string workingDir, string modName,
            ScriptableConditionCollection collection, Rectangle cellBounds, Color color, bool editorMode)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(cellBounds.X, cellBounds.Y, cellBounds.Width, cellBounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            if (editorMode)
            {
                // In editor mode, the first selection swaps the list of existing conditions for
                // the list of condition types.
                combo.SelectedIndexChanged += AutoChangeConditionMode;
                combo.DropDownClosed += CloseComboIfNoSelection;
            }
            else
            {
                combo.DropDownClosed += AutoUpdateCombo;
            }
            // The list opens as soon as the control gets focus, so one click is enough to pick.
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = color;

            // Add conditions
            List<ScriptableCondition> conditions = collection.GetConditions();
            for (int i = 0; i < conditions.Count; i++)
            {
                combo.Items.Add(conditions[i].GetDescription(language, workingDir, modName));
            }

            // Add "Add Condition" item at end of list
            if (editorMode)
                combo.Items.Add("- Add Condition -");
            // Tag.obj holds the collection for AutoChangeConditionMode to read. A selectedIndex of
            // -1 means nothing has been chosen yet.
            combo.Tag = new InlineEditorData(language, workingDir, modName, collection, -1);


            return combo;
        }

        /// <summary>
        /// Generates the condition picker box.
        /// </summary>
        public static Control GetInlineConditionEditor(Language language, string workingDir, string modName,
            ScriptableCondition condition, Rectangle cellBounds, Color color)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(cellBounds.X, cellBounds.Y, cellBounds.Width, cellBounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DropDownClosed += AutoUpdateCombo;
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = color;

            combo.Items.Add("- No Condition -");
            // Selecting row 0 before filling the list makes sure some row is always selected, even
            // when nothing matches later.
            combo.SelectedIndex = 0;

            // Generate sorted list of available conditions
            int types = System.Enum.GetNames(typeof(ScriptableCondition.Type)).Length;
            int index = 0;
            List<string> sortedStrings = new List<string>();
            for (int i = 0; i < types; i++)
            {
                ScriptableCondition.Type type = (ScriptableCondition.Type)i;
                if (ScriptableCondition.IsDeprecated(type))
                    continue;

                if (condition != null)
                {
                    // The first time the condition is selected from the list, show the
                    // generic description. Pressing the menu again shows the specific
                    // description.
                    if (type == condition.GetConditionType())
                    {
                        // Same listing rule as AutoChangeConditionMode: an editable current type
                        // appears both as a type name and as its description.
                        if (condition.GetEditableProperties(language, workingDir, modName) != null)
                            sortedStrings.Add(type.ToString());

                        sortedStrings.Add(condition.GetDescription(language, workingDir, modName));
                    }
                    else
                    {
                        sortedStrings.Add(type.ToString());
                    }

                }
                else
                {
                    sortedStrings.Add(type.ToString());
                }


            }
            sortedStrings.Sort();

            // Find out name of (non-edited) scriptable
            string name = "";
            if (condition != null)
            {
                name = condition.GetDescription(language, workingDir, modName);
            }

            // Add to menu
            for (int i = 0; i < sortedStrings.Count; i++)
            {
                combo.Items.Add(sortedStrings[i]);

                // Check to see if this should be the default.
                if (name == sortedStrings[i])
                    index = i + 1;
            }
            // The default is the row whose text equals the current description, or "No Condition"
            // if none matches.
            combo.SelectedIndex = index;

            // The stored index is the combo row, counting "No Condition" as row 0.
            combo.Tag = new InlineEditorData(language, workingDir, modName, condition, index);
            return combo;
        }
        #endregion

        #region Action Editors
        /// <summary>
        /// Updates the entries in the combobox.
        /// </summary>
        private static void AutoChangeActionMode(object sender, EventArgs args)
        {
            ComboBox combo = (ComboBox)sender;
            InlineEditorData data = (InlineEditorData)combo.Tag;

            // Remove event handler for selected index so we don't get spurious
            // handler calls
            combo.SelectedIndexChanged -= AutoChangeActionMode;
            combo.BeginInvoke(new Action<ComboBox>(SwapToTypeList), combo);

            // Retrieve scriptable
            ScriptableAction action = ((ScriptableActionCollection)data.obj).GetAction(combo.SelectedIndex);

            // Re-populate the menu
            combo.Items.Clear();
            // Row 0 is "No Action", so list indices move down one row in the combo.
            combo.Items.Add("- No Action -");
            combo.SelectedIndex = 0;

            // Generate sorted list of available actions
            int types = System.Enum.GetNames(typeof(ScriptableAction.Type)).Length;
            int index = 0;
            List<string> sortedStrings = new List<string>();
            for (int i = 0; i < types; i++)
            {
                ScriptableAction.Type type = (ScriptableAction.Type)i;
                if (ScriptableAction.IsDeprecated(type))
                    continue;

                if (action != null)
                {
                    // The first time the action is selected from the list, show the
                    // generic description. Pressing the menu again shows the specific
                    // description.

                    // Another way to think about it: The first time, only XXX will
                    // be in the menu, showing that there are no edit options. But
                    // if you press it a second time, XXX and YYY will be in the menu,
                    // showing that XXX has a specific description and YYY allows more
                    // editing.
                    if (type == action.GetActionType())
                    {
                        // An editable current type is listed both as its type name and as its
                        // specific description.
                        if (action.GetEditableProperties(data.language, data.workingDir, data.modName) != null)
                            sortedStrings.Add(type.ToString());

                        sortedStrings.Add(action.GetDescription(data.language, data.workingDir, data.modName));
                    }
                    else
                    {
                        sortedStrings.Add(type.ToString());
                    }

                }
                else
                {
                    sortedStrings.Add(type.ToString());
                }
            }
            sortedStrings.Sort();

            // Find out name of (non-edited) scriptable
            string name = "";
            if (action != null)
            {
                name = action.GetDescription(data.language, data.workingDir, data.modName);
            }

            // Add to menu
            for (int i = 0; i < sortedStrings.Count; i++)
            {
                combo.Items.Add(sortedStrings[i]);
                if (name == sortedStrings[i])
                    index = i + 1;
            }
            // If the description is not found after sorting, this falls back to row 0, "No
            // Action".
            combo.SelectedIndex = index;

            // Save changes
            data.obj = action;
            // The saved index counts "No Action" as row 0.
            data.selectedIndex = index;
        }

        /// <summary>
        /// Generates combo box editor for an action editor.
        /// </summary>
        public static Control GetInlineActionCollectionEditor(Language language, string workingDir, string modName,
            ScriptableActionCollection collection, Rectangle cellBounds, Color color, bool editorMode)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(cellBounds.X, cellBounds.Y, cellBounds.Width, cellBounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            if (editorMode)
            {
                // In editor mode, the first selection swaps the list of existing actions for the
                // list of action types.
                combo.SelectedIndexChanged += AutoChangeActionMode;
                combo.DropDownClosed += CloseComboIfNoSelection;
            }
            else
            {
                combo.DropDownClosed += AutoUpdateCombo;
            }
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = color;

            // Add actions
            List<ScriptableAction> actions = collection.GetActions();
            for (int i = 0; i < actions.Count; i++)
            {
                combo.Items.Add(actions[i].GetDescription(language, workingDir, modName));
            }

            if (editorMode)
                combo.Items.Add("- Add Action -");
            // Tag.obj is the collection that AutoChangeActionMode reads. The -1 means nothing has
            // been selected yet.
            combo.Tag = new InlineEditorData(language, workingDir, modName, collection, -1);


            return combo;
        }

        /// <summary>
        /// Generates the action picker box.
        /// </summary>
        public static Control GetInlineActionEditor(Language language, string workingDir, string modName,
            ScriptableAction action, Rectangle cellBounds, Color color)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(cellBounds.X, cellBounds.Y, cellBounds.Width, cellBounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DropDownClosed += AutoUpdateCombo;
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = color;

            combo.Items.Add("- No Action -");
            combo.SelectedIndex = 0;

            int types = System.Enum.GetNames(typeof(ScriptableAction.Type)).Length;
            int index = 0;
            List<string> sortedActions = new List<string>();
            for (int i = 0; i < types; i++)
            {
                // This relies on the Type enum values running 0..N-1 with no gaps.
                ScriptableAction.Type type = (ScriptableAction.Type)i;
                if (ScriptableAction.IsDeprecated(type))
                    continue;

                if (action != null)
                {
                    // The first time the action is selected from the list, show the
                    // generic description. Pressing the menu again shows the specific
                    // description.

                    // Another way to think about it: The first time, only XXX will
                    // be in the menu, showing that there are no edit options. But
                    // if you press it a second time, XXX and YYY will be in the menu,
                    // showing that XXX has a specific description and YYY allows more
                    // editing.
                    if (type == action.GetActionType())
                    {
                        // An editable current type is listed both as its type name and as its
                        // description, so the user can either keep the settings or start over.
                        if (action.GetEditableProperties(language, workingDir, modName) != null)
                            sortedActions.Add(type.ToString());

                        sortedActions.Add(action.GetDescription(language, workingDir, modName));
                    }
                    else
                    {
                        sortedActions.Add(type.ToString());
                    }

                }
                else
                {
                    sortedActions.Add(type.ToString());
                }
            }

            sortedActions.Sort();


            // Find out name of (non-edited) action
            string name = "";
            if (action != null)
            {
                name = action.GetDescription(language, workingDir, modName);
            }

            // Add to menu
            for (int i = 0; i < sortedActions.Count; i++)
            {
                combo.Items.Add(sortedActions[i]);
                if (name == sortedActions[i])
                    index = i + 1;
            }
            // The default is the row whose text equals the action description, otherwise row 0.
            combo.SelectedIndex = index;

            // Tag.selectedIndex holds the combo row, counting "No Action" as row 0.
            combo.Tag = new InlineEditorData(language, workingDir, modName, action, index);
            return combo;
        }

        #endregion

        #region Primitive Editors
        /// <summary>
        /// Automatically switched a combo box to boolean editing.
        /// </summary>
        public static Control GetInlineBoolEditor(Rectangle bounds, Color backColor, bool value)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DropDownClosed += AutoUpdateCombo;
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = backColor;

            // Row order matters to callers: row 0 is true and row 1 is false.
            combo.Items.Add("TRUE");
            combo.Items.Add("FALSE");
            if (value)
                combo.SelectedIndex = 0;
            else
                combo.SelectedIndex = 1;

            return combo;
        }

        /// <summary>
        /// Automatically swaps a combo box to a multiple choice editor.
        /// </summary>
        public static Control GetInlineChoiceEditor(Rectangle bounds, Color backColor,
            List<string> choices, string value)
        {
            ComboBox combo = new ComboBox();
            combo.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DropDownClosed += AutoUpdateCombo;
            combo.GotFocus += AutoDropCombo;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = backColor;

            // When value is null or not in choices, nothing is selected and the index stays -1.
            combo.SelectedIndex = -1;
            foreach (string str in choices)
            {
                combo.Items.Add(str);

                // Updates the selected index if it has not been selected already
                if (combo.SelectedIndex == -1 && str == value)
                    combo.SelectedIndex = combo.Items.Count - 1;
            }

            return combo;
        }

        /// <summary>
        /// Edits a string property inline.
        /// </summary>
        public static Control GetInlineStringEditor(Rectangle bounds, Color backColor, string value)
        {
            TextBox text = new TextBox();
            // The text box is moved down one pixel, unlike the combo boxes.
            text.SetBounds(bounds.X, bounds.Y + 1, bounds.Width,
                bounds.Height);
            text.BackColor = backColor;
            text.Text = value;

            return text;
        }

        /// <summary>
        /// Prevents textbox from accepting anything except valid number characters.
        /// </summary>
        public static void TextBoxAcceptInt(object sender, KeyEventArgs e)
        {
            // This filters key presses only. Pasting is stopped by blocking Ctrl, but the text is
            // never checked, so callers still have to parse it and handle failure.
            TextBox text = (TextBox)sender;

            // CTRL/ALT is forbidden
            if (e.Control || e.Alt)
            {
                e.SuppressKeyPress = true;
            }
            else if (e.Shift)
            {
                // SHIFT is allowed for LEFT/RIGHT arrow cursor movement
                if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                    e.SuppressKeyPress = true;
            }

            if (e.SuppressKeyPress == false)
            {

                // A minus sign is accepted only at position 0 and only once. For example, "-12" is
                // allowed but "1-2" is not.
                if (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)
                {
                    // If textbox already has a '-', or minus character is not at beginning,
                    // then ignore
                    if (text.Text.IndexOf('-') != -1 || text.SelectionStart > 0)
                        e.SuppressKeyPress = true;
                }
                else if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                    || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
                {
                    // If selection start is 0 and there is a '-', then you
                    // cannot insert at index 0.
                    if (text.SelectionStart == 0 && text.Text.StartsWith("-"))
                        e.SuppressKeyPress = true;
                }
                else if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete
                    && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                {
                    // Every other key is blocked except Backspace, Delete and the left and right
                    // arrows.
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Edits a signed integer property inline.
        /// </summary>
        public static Control GetInlineIntEditor(Rectangle bounds, Color backColor, int value)
        {
            TextBox text = new TextBox();
            text.SetBounds(bounds.X, bounds.Y + 1, bounds.Width, bounds.Height);
            text.BackColor = backColor;
            text.KeyDown += TextBoxAcceptInt;

            text.Text = value.ToString();
            return text;
        }

        /// <summary>
        /// Prevents textbox from accepting anything except valid unsigned
        /// number characters.
        /// </summary>
        public static void TextBoxAcceptUInt(object sender, KeyEventArgs e)
        {
            // Same filtering as TextBoxAcceptInt, but without the minus sign. Only digits and
            // editing keys get through.

            // CTRL/ALT is forbidden
            if (e.Control || e.Alt)
            {
                e.SuppressKeyPress = true;
            }
            else if (e.Shift)
            {
                // SHIFT is allowed for LEFT/RIGHT arrow cursor movement
                if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                    e.SuppressKeyPress = true;
            }

            if (e.SuppressKeyPress == false)
            {
                // Digits are always allowed. The empty branch just keeps them out of the catch-all
                // below.
                if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                    || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
                {
                }
                else if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete
                    && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Edits an unsigned integer property inline.
        /// </summary>
        public static Control GetInlineUIntEditor(Rectangle bounds, Color backColor, uint value)
        {
            TextBox text = new TextBox();
            text.SetBounds(bounds.X, bounds.Y + 1, bounds.Width, bounds.Height);
            text.BackColor = backColor;
            text.KeyDown += TextBoxAcceptUInt;

            text.Text = value.ToString();
            return text;
        }

        /// <summary>
        /// Prevents textbox from accepting anything except valid float characters.
        /// </summary>
        public static void TextBoxAcceptFloat(object sender, KeyEventArgs e)
        {
            // Same as TextBoxAcceptInt, plus a single decimal point. The point is always '.',
            // whatever the culture.
            TextBox text = (TextBox)sender;

            // CTRL/ALT is forbidden
            if (e.Control || e.Alt)
            {
                e.SuppressKeyPress = true;
            }
            else if (e.Shift)
            {
                // SHIFT is allowed for LEFT/RIGHT arrow cursor movement
                if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                    e.SuppressKeyPress = true;
            }

            if (e.SuppressKeyPress == false)
            {

                if (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)
                {
                    // If textbox already has a '-', or minus character is not at beginning,
                    // then ignore
                    if (text.Text.IndexOf('-') != -1 || text.SelectionStart > 0)
                        e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
                {
                    // Only allow one '.'
                    if (text.Text.IndexOf('.') != -1)
                        e.SuppressKeyPress = true;
                }
                else if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                    || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
                {
                    // If selection start is 0 and there is a '-', then you
                    // cannot insert at index 0.
                    if (text.SelectionStart == 0 && text.Text.StartsWith("-"))
                        e.SuppressKeyPress = true;
                }
                else if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete
                    && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Edits an floating-point property inline.
        /// </summary>
        public static Control GetInlineFloatEditor(Rectangle bounds, Color backColor, float value)
        {
            TextBox text = new TextBox();
            text.SetBounds(bounds.X, bounds.Y + 1, bounds.Width, bounds.Height);
            text.BackColor = backColor;
            text.KeyDown += TextBoxAcceptFloat;

            // ToString uses the current culture, so on systems that use a decimal comma the text
            // can hold ',', and the key filter will not let the user type that.
            text.Text = value.ToString();
            return text;
        }

        /// <summary>
        /// Picks an external resource.
        /// </summary>
        public static Control GetInlineResourcePicker(Rectangle bounds, Color backColor,
            string path, string pattern, string value, EventHandler pickEventHandler)
        {
            TextBoxPlus text = new TextBoxPlus();
            text.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            text.BackColor = backColor;
            text.Text = value;

            // The caller's handler runs when the button is clicked. The path and pattern arguments
            // are not used here.
            text.ButtonClicked += pickEventHandler;

            return text;
        }
        #endregion
    }

    /// <summary>
    /// Data required to spawn an inline editor from the CellChanged event.
    /// </summary>
    public class InlineEditorData
    {
        /// <summary>
        /// Language to use when rendering text to editor.
        /// </summary>
        public Language language;

        // Used for looking up external resources, when necessary.
        public string workingDir;
        /// <summary>
        /// These are passed on to GetDescription and GetEditableProperties.
        /// </summary>
        public string modName;

        /// <summary>
        /// Not really needed, but HELPS with the very first invocation of the
        /// inline editor for action/condition collections.
        /// </summary>
        public object obj;

        /// <summary>
        /// Only applies to action/condition collections. Stores the last selected index.
        /// </summary>
        public int selectedIndex;

        /// <summary>
        /// Carried in the combo Tag between the creation of an inline editor and its event
        /// handlers.
        /// </summary>
        public InlineEditorData(Language _language, string _workingDir, string _modName, object _obj,
            int _selectedIndex)
        {
            language = _language;
            workingDir = _workingDir;
            modName = _modName;
            obj = _obj;
            selectedIndex = _selectedIndex;
        }
    }
}
