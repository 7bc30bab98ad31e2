using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Common;
using Utility;
using Xunit;

// The dialogs are Windows Forms on one X display: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    static class TestUtil
    {
        public static string TempDir()
        {
            string path = Path.Combine(Path.GetTempPath(), "common-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string WriteFile(string dir, string relative, string text)
        {
            string path = Path.Combine(dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static void WriteQuest(Quest quest, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            GameWriter writer = new GameWriter(path);
            quest.Write(writer);
            writer.Close();
        }

        public static Quest ReadQuest(string path)
        {
            Quest quest = new Quest(0);
            GameReader reader = new GameReader(path);
            Assert.True(quest.Read(reader));
            reader.Close();
            return quest;
        }

        /// <summary>
        /// A quest with two tasks; the first has objectives "Find the key" and "Open the door".
        /// </summary>
        public static Quest TwoTaskQuest()
        {
            Quest quest = new Quest(42);
            QuestNode_Task first = quest.AddTask(100);
            first.SetText(Language.enUS, "Find the way");
            QuestNode_Objective key = (QuestNode_Objective)first.GetObjectives().Add(11);
            key.SetText(Language.enUS, "Find the key");
            QuestNode_Objective door = (QuestNode_Objective)first.GetObjectives().Add(12);
            door.SetText(Language.enUS, "Open the door");
            quest.AddTask(200).SetText(Language.enUS, "Go home");
            return quest;
        }

        /// <summary>
        /// Runs open (which shows a modal dialog) while a timer runs one step per tick on the
        /// topmost open form. A failing step closes the dialogs, topmost first, and is thrown
        /// from here.
        /// </summary>
        public static void Drive(Action open, params Action<Form>[] steps)
        {
            Exception failure = null;
            int step = 0, ticks = 0;
            Timer timer = new Timer { Interval = 60 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null) return;
                if (step >= steps.Length || failure != null || ++ticks > 200)
                {
                    form.Close();
                    return;
                }
                try { steps[step++](form); }
                catch (Exception e) { failure = e; }
            };
            timer.Start();
            open();
            timer.Stop();
            timer.Dispose();
            if (failure != null) throw new Exception("Dialog step " + step + " failed", failure);
            Assert.Equal(steps.Length, step);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string buttonName)
        {
            Find<Button>(form, buttonName).PerformClick();
        }

        /// <summary>
        /// A mouse click on a cell, as the list receives it.
        /// </summary>
        public static void ClickCell(ObjectListView list, int row, int column)
        {
            int x = 3;
            for (int c = 0; c < column; c++) x += list.Columns[c].Width;
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, x, list.Items[row].Bounds.Y + 3, 0);
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { args });
        }

        /// <summary>
        /// The cell editor that the list shows.
        /// </summary>
        public static Control Editing(ObjectListView list)
        {
            Assert.True(list.IsCellEditing);
            return list.Controls.Cast<Control>().Last(c => c is TextBox || c is ComboBox || c is Panel || c is UserControl);
        }
    }
}
