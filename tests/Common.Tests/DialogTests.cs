/*
 * Drives the editor's WinForms dialogs through TestUtil.Drive, which runs a modal call and passes
 * the forms it shows to the step callbacks in order. The tests cover the resource picker, the
 * property editor (plain, file and list values), the Lua argument editor, the numeric key filters
 * and the inline cell editors. GameWithRecords builds a game folder with a base database and a mod
 * named "m", so that merging and pruning can be observed. A step that opens a nested modal dialog
 * posts the button click with BeginInvoke, so the nested loop starts only after that step returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Common;
using CustomControls;
using Xunit;

namespace Common.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// a.dbr is in the base database; b.dbr and c.dbr are in mod "m". The notes folder holds
        /// only a .txt file, so under a *.dbr filter it has nothing to show.
        /// </summary>
        private static string GameWithRecords()
        {
            string game = TestUtil.TempDir();
            TestUtil.WriteFile(game, "database/records/items/a.dbr", "itemName,A,");
            TestUtil.WriteFile(game, "database/records/notes/readme.txt", "no records here");
            TestUtil.WriteFile(game, "mods/m/database/records/items/b.dbr", "itemName,B,");
            TestUtil.WriteFile(game, "mods/m/database/records/monsters/c.dbr", "itemName,C,");
            return game;
        }

        private static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Single throws when no child or several children carry the text, so a missing or
            // duplicated tree entry fails the test here.
            return nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        [Fact]
        public void ResourcePicker_MergesTheModPrunesEmptyFoldersAndReturnsTheRelativePath()
        {
            FormResourcePicker picker = new FormResourcePicker(GameWithRecords(), "m", "*.dbr", true);
            DialogResult result = DialogResult.None;
            TestUtil.Drive(() => result = picker.ShowDialog(), form =>
            {
                TreeView tree = TestUtil.Find<TreeView>(form, "treeResources");
                Button okay = TestUtil.Find<Button>(form, "buttonOkay");
                TreeNode records = Node(tree.Nodes, "records");
                // records lists items and monsters but not notes: monsters exists only in the mod,
                // and notes is dropped because it holds no .dbr file.
                Assert.Equal(new[] { "items", "monsters" }, records.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                // a.dbr from the base and b.dbr from the mod are merged under one items node.
                Assert.Equal(new[] { "a.dbr", "b.dbr" }, Node(records.Nodes, "items").Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
                tree.SelectedNode = Node(records.Nodes, "items");
                // With a folder selected, Okay stays disabled; it becomes enabled only once a file
                // node is selected.
                Assert.False(okay.Enabled);
                tree.SelectedNode = Node(Node(records.Nodes, "items").Nodes, "a.dbr");
                Assert.True(okay.Enabled);
                okay.PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            // The result is relative to the database folder, starting at records and using forward
            // slashes.
            Assert.Equal("records/items/a.dbr", picker.GetResourcePath());
        }

        [Fact]
        public void PropertyEditor_EditsCellsAndWritesBackOnOkayOnly()
        {
            string game = GameWithRecords();
            ScriptableCondition_HasItem condition = new ScriptableCondition_HasItem();
            // The default description is kept so the Cancel run can be shown to leave the
            // condition unchanged.
            string before = condition.GetDescription(Language.enUS, game, "");
            bool okay = true;
            // Sets row 1 to "7" and picks "<" in row 3's combo. The same step is used in both
            // runs, so Cancel and Okay see identical edits.
            System.Action<Form> editCount = form =>
            {
                ObjectListView list = TestUtil.Find<ObjectListView>(form, "listProperties");
                TestUtil.ClickCell(list, 1, 1);
                TestUtil.Editing(list).Text = "7";
                TestUtil.ClickCell(list, 3, 1);
                ((ComboBox)TestUtil.Editing(list)).SelectedItem = "<";
            };

            // The edits are made and then Cancel is pressed, so SpawnConditionEditor returns
            // false.
            TestUtil.Drive(() => okay = Editor.SpawnConditionEditor(condition, game, "", Language.enUS, new string[0]),
                editCount, form => TestUtil.Click(form, "buttonCancel"));
            Assert.False(okay);
            // An unchanged description shows that cell edits reach the condition only through
            // Okay.
            Assert.Equal(before, condition.GetDescription(Language.enUS, game, ""));

            // The editor form appears twice in the step list: first to open the file picker from
            // row 0, and again after the picker closes, to apply editCount and press Okay.
            TestUtil.Drive(() => okay = Editor.SpawnConditionEditor(condition, game, "", Language.enUS, new string[0]),
                form =>
                {
                    ObjectListView list = TestUtil.Find<ObjectListView>(form, "listProperties");
                    TestUtil.ClickCell(list, 0, 1);
                    // Clicking the file cell opens a TextBoxPlus whose single child Button opens
                    // the resource picker.
                    TextBoxPlus file = (TextBoxPlus)TestUtil.Editing(list);
                    // Clicked once this step is over: the picker's modal loop must not run inside it.
                    Button pick = file.Controls.OfType<Button>().Single();
                    form.BeginInvoke((MethodInvoker)pick.PerformClick);
                },
                picker =>
                {
                    TreeView tree = TestUtil.Find<TreeView>(picker, "treeResources");
                    tree.SelectedNode = Node(Node(Node(tree.Nodes, "records").Nodes, "items").Nodes, "a.dbr");
                    TestUtil.Click(picker, "buttonOkay");
                },
                editCount, form => TestUtil.Click(form, "buttonOkay"));
            Assert.True(okay);
            // The file is shown by its name only, the comparison and count come from editCount,
            // and the last property keeps its default 'True'.
            Assert.Equal("HasItem 'a.dbr', < '7' 'True'", condition.GetDescription(Language.enUS, game, ""));
        }

        [Fact]
        public void PropertyEditor_FilePickerOpensOnTheCellsCurrentFile()
        {
            string game = GameWithRecords();
            ScriptableCondition_HasItem condition = new ScriptableCondition_HasItem();
            Property[] properties = condition.GetEditableProperties(Language.enUS, game, "");
            // The path is set through the editable properties, as a saved condition would hold it,
            // before the editor opens.
            properties[0].Value = "records/items/a.dbr";
            condition.SetEditableProperties(Language.enUS, game, "", properties);
            TextBoxPlus file = null;

            TestUtil.Drive(() => Editor.SpawnConditionEditor(condition, game, "", Language.enUS, new string[0]),
                form =>
                {
                    ObjectListView list = TestUtil.Find<ObjectListView>(form, "listProperties");
                    TestUtil.ClickCell(list, 0, 1);
                    // The text box is captured so the last step can check what the picker wrote
                    // into it.
                    file = (TextBoxPlus)TestUtil.Editing(list);
                    form.BeginInvoke((MethodInvoker)file.Controls.OfType<Button>().Single().PerformClick);
                },
                picker =>
                {
                    TreeView tree = TestUtil.Find<TreeView>(picker, "treeResources");
                    // The picker opens with the cell's current path already selected, and the
                    // node's Tag holds that relative path.
                    Assert.Equal("records/items/a.dbr", tree.SelectedNode.Tag);
                    // Because a file node is preselected, Okay is enabled without any further
                    // click.
                    Assert.True(TestUtil.Find<Button>(picker, "buttonOkay").Enabled);
                    TestUtil.Click(picker, "buttonOkay");
                },
                form =>
                {
                    // After Okay in the picker, the chosen path is written into the cell's text
                    // box.
                    Assert.Equal("records/items/a.dbr", file.Text);
                    TestUtil.Click(form, "buttonOkay");
                });
        }

        [Fact]
        public void PropertyEditor_ListValueEntriesAreAddedEditedAndRemoved()
        {
            string game = GameWithRecords();
            ScriptableCondition_HasKilled condition = new ScriptableCondition_HasKilled();
            Property[] properties = condition.GetEditableProperties(Language.enUS, game, "");
            // HasKilled's first property holds a list of paths; one entry is seeded.
            properties[0].Value = new List<string> { "records/items/a.dbr" };
            condition.SetEditableProperties(Language.enUS, game, "", properties);

            TestUtil.Drive(() => Editor.SpawnConditionEditor(condition, game, "", Language.enUS, new string[0]),
                form =>
                {
                    ObjectListView list = TestUtil.Find<ObjectListView>(form, "listProperties");
                    // The list property shows a header row "[1]" for its single entry, then one
                    // row per entry, followed by the remaining properties "0" and ">=".
                    Assert.Equal(new[] { "[1]", "records/items/a.dbr", "0", ">=" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    TestUtil.ClickCell(list, 0, 1);
                    // The header's button with ImageIndex 0 adds an empty entry, giving "[2]" and
                    // pushing later rows down, so row 2 is now the new entry.
                    TestUtil.Editing(list).Controls.OfType<Button>().Single(b => b.ImageIndex == 0).PerformClick();
                    // An entry's cell editor keeps its TextBoxPlus in Tag, and the text is set
                    // there.
                    TestUtil.ClickCell(list, 2, 1);
                    ((TextBoxPlus)TestUtil.Editing(list).Tag).Text = "records/monsters/c.dbr";
                    TestUtil.ClickCell(list, 1, 1);
                    // The a.dbr row's only button removes that entry, so the header falls back to
                    // "[1]" with c.dbr as the one entry left.
                    TestUtil.Editing(list).Controls.OfType<Button>().Single().PerformClick();
                    Assert.Equal(new[] { "[1]", "records/monsters/c.dbr", "0", ">=" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                },
                form => TestUtil.Click(form, "buttonOkay"));

            // The description shows the remaining entry by file name only.
            Assert.Equal("HasKilled 'c.dbr', >= '0'", condition.GetDescription(Language.enUS, game, ""));
        }

        [Fact]
        public void LuaEditor_BuildsArgumentRowsAndWritesCallAndReturnBack()
        {
            ScriptableCondition_LuaScript condition = new ScriptableCondition_LuaScript();
            condition.ReturnType = ScriptableCondition_LuaScript.Return.Number;
            condition.ReturnComparison = ScriptableCondition.Comparison.Greater;
            condition.NumberReturn = 2;
            // The parameter lists are parsed from these signatures; the first one has a space
            // before its comma.
            string[] functions = { "Give(player , count)", "Quest.Obj:Give(count)" };

            TestUtil.Drive(() => Editor.SpawnConditionEditor(condition, "", "", Language.enUS, functions),
                form =>
                {
                    // The loaded Comparison.Greater is shown as ">".
                    Assert.Equal(">", TestUtil.Find<ComboBox>(form, "comboEvaluateOperator").Text);
                    ComboBox returnType = TestUtil.Find<ComboBox>(form, "comboEvaluateType");
                    TextBox returnValue = TestUtil.Find<TextBox>(form, "boxEvaluateValue");
                    // The type is cycled through every value and left on String, so the value box
                    // should then accept letters.
                    returnType.SelectedItem = "Bool";
                    returnType.SelectedItem = "Number";
                    returnType.SelectedItem = "String";
                    KeyEventArgs letter = new KeyEventArgs(Keys.A);
                    // OnKeyDown is protected, so it is invoked by reflection; it raises the box's
                    // KeyDown handlers just as a real key press would.
                    typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(returnValue, new object[] { letter });
                    Assert.False(letter.SuppressKeyPress);
                    returnType.SelectedItem = "Number";
                    TestUtil.Find<ComboBox>(form, "comboEvaluateOperator").SelectedItem = ">";
                    // Index 1 resolves to the first entry of functions, so the combo holds one
                    // item ahead of the list.
                    TestUtil.Find<ComboBox>(form, "comboFunctionName").SelectedIndex = 1;
                    ObjectListView list = TestUtil.Find<ObjectListView>(form, "listArgs");
                    // One row is built per parsed parameter name, and the stray space in "player
                    // ," does not appear in the rows.
                    Assert.Equal(new[] { "[player] =", "[count] =" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    // Column 2 holds the argument type and column 3 its value.
                    TestUtil.ClickCell(list, 1, 2);
                    ((ComboBox)TestUtil.Editing(list)).SelectedItem = "Number";
                    TestUtil.ClickCell(list, 1, 3);
                    TestUtil.Editing(list).Text = "3";
                    // The value is committed before the rows are reordered, so it moves along with
                    // its row.
                    list.FinishCellEdit();
                    list.SelectedIndex = 1;
                    // Moving row 1 up puts the count value 3 in the first row. The second
                    // argument, which was never set, is described as Nil.
                    TestUtil.Click(form, "buttonMoveUp");
                    Assert.Equal(new[] { "3", "" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text));
                    returnValue.Text = "4";
                    TestUtil.Click(form, "buttonOkay");
                });

            Assert.Equal("Give(player , count)", condition.FunctionName);
            Assert.Equal("LuaScript 'Give(3, Nil)' > '4'", condition.GetDescription(Language.enUS, "", ""));

            ScriptableAction_LuaScript action = new ScriptableAction_LuaScript();
            // A null FunctionName checks that the editor opens with no function chosen.
            action.FunctionName = null;
            TestUtil.Drive(() => Editor.SpawnActionEditor(action, "", "", Language.enUS, functions),
                form =>
                {
                    TestUtil.Find<ComboBox>(form, "comboFunctionName").SelectedIndex = 2;
                    // After Defaults the description shows two arguments, {PlayerId} and
                    // {QuestGiverId}, although the signature names only count.
                    TestUtil.Click(form, "buttonDefaults");
                    TestUtil.Click(form, "buttonOkay");
                });
            Assert.Equal("LuaScript 'Quest.Obj:Give({PlayerId}, {QuestGiverId})'", action.GetDescription(Language.enUS, "", ""));
        }

        [Fact]
        public void PropertyEditor_ChoiceWithoutInterfaceIsEditedAsText_AndUnreadableNumbersKeepTheirValue()
        {
            // The properties are built by hand, with no condition behind them, and include one of
            // each numeric type.
            Property[] properties =
            {
                new Property("Task", "", "old", Property.PropertyType.Choice),
                new Property("Int", "", 5),
                new Property("UInt", "", 6u),
                new Property("Float", "", 1.5f),
            };
            // The last argument is null, so the Choice property has no list of choices and is
            // edited as plain text.
            FormPropertyEditor editor = new FormPropertyEditor("Edit", properties, "", "", Language.enUS, null);
            TestUtil.Drive(() => editor.ShowDialog(), form =>
            {
                ObjectListView list = TestUtil.Find<ObjectListView>(form, "listProperties");
                TestUtil.ClickCell(list, 0, 1);
                TestUtil.Editing(list).Text = "new";
                TestUtil.ClickCell(list, 1, 1);
                TestUtil.Editing(list).Text = "";
                TestUtil.ClickCell(list, 2, 1);
                TestUtil.Editing(list).Text = "";
                TestUtil.ClickCell(list, 3, 1);
                TestUtil.Editing(list).Text = "-";
                TestUtil.Click(form, "buttonOkay");
            });
            // The choice takes the new text as typed. Empty text for Int and UInt and a lone "-"
            // for Float cannot be parsed, so 5, 6u and 1.5f are kept.
            Assert.Equal(new object[] { "new", 5, 6u, 1.5f }, editor.GetProperties().Select(p => p.Value));
        }

        /// <summary>
        /// Puts the text and caret into a fresh TextBox, calls the filter directly, and reports
        /// whether the key was suppressed; the filters judge a key by the existing text and the
        /// caret position.
        /// </summary>
        private static bool Blocked(KeyEventHandler filter, string text, int caret, Keys key)
        {
            TextBox box = new TextBox { Text = text };
            box.SelectionStart = caret;
            KeyEventArgs args = new KeyEventArgs(key);
            filter(box, args);
            return args.SuppressKeyPress;
        }

        [Fact]
        public void NumberKeyFilters_BlockWhatTheFieldCannotHold()
        {
            // For Int, letters are blocked and digits pass.
            Assert.True(Blocked(Editor.TextBoxAcceptInt, "12", 2, Keys.A));
            Assert.False(Blocked(Editor.TextBoxAcceptInt, "12", 2, Keys.D5));
            // Minus passes only at caret 0, and a digit typed in front of an existing minus is
            // blocked.
            Assert.False(Blocked(Editor.TextBoxAcceptInt, "12", 0, Keys.OemMinus));
            Assert.True(Blocked(Editor.TextBoxAcceptInt, "12", 1, Keys.OemMinus));
            Assert.True(Blocked(Editor.TextBoxAcceptInt, "-12", 0, Keys.D1));
            // Ctrl+V is blocked.
            Assert.True(Blocked(Editor.TextBoxAcceptInt, "12", 2, Keys.Control | Keys.V));
            // UInt blocks minus even at caret 0, and Backspace always passes.
            Assert.True(Blocked(Editor.TextBoxAcceptUInt, "12", 0, Keys.OemMinus));
            Assert.False(Blocked(Editor.TextBoxAcceptUInt, "12", 2, Keys.Back));
            // Float allows one period; a second one is blocked.
            Assert.False(Blocked(Editor.TextBoxAcceptFloat, "12", 2, Keys.OemPeriod));
            Assert.True(Blocked(Editor.TextBoxAcceptFloat, "1.2", 3, Keys.OemPeriod));
        }

        /// <summary>
        /// OnDropDownClosed is protected, so it is invoked by reflection. DoEvents then runs any
        /// work the handler queued on the message loop before the asserts look at the combo.
        /// </summary>
        private static void CloseDropDown(ComboBox combo)
        {
            typeof(ComboBox).GetMethod("OnDropDownClosed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(combo, new object[] { System.EventArgs.Empty });
            Application.DoEvents();
        }

        [Fact]
        public void EditorModeCollectionCombos_SwapToTheTypeListOnceTheFirstListHasClosed()
        {
            System.Drawing.Rectangle cell = new System.Drawing.Rectangle(0, 0, 200, 20);
            ScriptableConditionCollection conditions = new ScriptableConditionCollection();
            conditions.Add(new ScriptableCondition_HasMoney());
            conditions.Add(new ScriptableCondition_IsHardcore());
            ComboBox combo = (ComboBox)Editor.GetInlineConditionCollectionEditor(Language.enUS, "", "", conditions, cell, System.Drawing.Color.White, true);
            ComboBox actionCombo = (ComboBox)Editor.GetInlineActionCollectionEditor(Language.enUS, "", "", new ScriptableActionCollection(), cell, System.Drawing.Color.White, true);
            // The combos are placed on a shown form, because Visible reads true only for controls
            // on a visible form.
            Form form = new Form();
            form.Controls.Add(combo);
            form.Controls.Add(actionCombo);
            form.Show();
            try
            {
                // The first list holds one description per condition, followed by an add entry.
                Assert.Equal(new object[] { "HasMoney >= '0'", "IsHardcore 'True'", "- Add Condition -" }, combo.Items.Cast<object>());
                combo.SelectedIndex = 1;
                // Closing the list with an existing condition selected keeps the combo visible and
                // refills it with the type list, headed by "- No Condition -", while the chosen
                // description stays selected.
                CloseDropDown(combo);
                Assert.True(combo.Visible);
                Assert.Equal("- No Condition -", combo.Items[0]);
                Assert.Contains("LuaScript", combo.Items.Cast<string>());
                Assert.Equal("IsHardcore 'True'", combo.SelectedItem);
                // Picking a type and closing a second time hides the combo.
                combo.SelectedItem = "HasMoney";
                CloseDropDown(combo);
                Assert.False(combo.Visible);

                // The action collection is empty, so index 0 is its add entry; closing switches to
                // the type list with "- No Action -" selected.
                actionCombo.SelectedIndex = 0;
                CloseDropDown(actionCombo);
                Assert.True(actionCombo.Visible);
                Assert.Equal("- No Action -", actionCombo.SelectedItem);
                // Types whose names start with DEPRECATED_ are left out of the type list.
                Assert.DoesNotContain("DEPRECATED_BeginQuest", actionCombo.Items.Cast<string>());
            }
            finally
            {
                // The form is closed in finally so that a failed assert does not leave it open.
                form.Close();
            }
        }

        [Fact]
        public void InlineEditors_ShowValuesWithTheirPickersAndButton()
        {
            System.Drawing.Rectangle cell = new System.Drawing.Rectangle(0, 0, 200, 20);
            // The inline action editor selects the action's description, here with the default
            // amount 0.
            ComboBox picker = (ComboBox)Editor.GetInlineActionEditor(Language.enUS, "", "", new ScriptableAction_GiveMoney(), cell, System.Drawing.Color.White);
            Assert.Equal("GiveMoney '0'", picker.SelectedItem);
            // false selects index 1, and the choice editor selects the given current value.
            Assert.Equal(1, ((ComboBox)Editor.GetInlineBoolEditor(cell, System.Drawing.Color.White, false)).SelectedIndex);
            Assert.Equal("b", ((ComboBox)Editor.GetInlineChoiceEditor(cell, System.Drawing.Color.White, new List<string> { "a", "b" }, "b")).SelectedItem);

            object sender = null;
            // The click handler only records its sender, so the test can check what the button
            // reports.
            TextBoxPlus file = (TextBoxPlus)Editor.GetInlineResourcePicker(cell, System.Drawing.Color.White, "", "*.dbr", "records/a.dbr", (s, e) => sender = s);
            Assert.Equal("records/a.dbr", file.Text);
            file.Controls.OfType<Button>().Single().PerformClick();
            // The button reports the TextBoxPlus, not itself, as sender, so a handler can read and
            // set the path through it.
            Assert.Same(file, sender);
        }
    }
}
