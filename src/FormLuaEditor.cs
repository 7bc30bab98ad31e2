/*
 * Edits the function name, arguments and optional expected return of a Lua script condition or
 * action inside a modal dialog. The constructor copies the scriptable's stored function and
 * arguments into a list of Arg rows that the argument list view displays. The inline cell editors,
 * move buttons and reset buttons change only those rows. Choosing a different function rebuilds
 * the rows from the parameter names parsed out of the function's signature text. Only the OK
 * handler writes the rows and return settings back to the scriptable, so Cancel leaves it
 * unchanged. The initializing flag separates loading stored values in the constructor from
 * resetting to defaults after user changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using BrightIdeasSoftware;

using Utility;


namespace Common {
  public partial class FormLuaEditor : Form {
    /// <summary>
    /// One editable argument row: a display name plus a LuaArg holding the type and the value for
    /// each kind. The Type and value properties read and write that LuaArg directly.
    /// </summary>
    public class Arg {
      private string name;
      public string Name {
        get { return name; }
        set { name = value; }
      }

      public LuaArg.Type Type {
        get { return data.type; }
        set { data.type = value; }
      }

      public bool BoolValue {
        get { return data.boolValue; }
        set { data.boolValue = value; }
      }

      public float NumberValue {
        get { return data.numberValue; }
        set { data.numberValue = value; }
      }

      public string StringValue {
        get { return data.stringValue; }
        set { data.stringValue = value; }
      }

      private LuaArg data = new LuaArg();

      /// <summary>
      /// Stores a new LuaArg built from the given one, so later edits to this row do not touch the
      /// caller's instance.
      /// </summary>
      public void SetData(LuaArg arg) {
        data = new LuaArg(arg);
      }

      /// <summary>
      /// Returns the held instance itself, not a copy, so whoever stores it shares it with this
      /// row.
      /// </summary>
      public LuaArg GetData() {
        return data;
      }


      /// <summary>
      /// Column text for the argument name, such as "[self] =" for the name self.
      /// </summary>
      [Obfuscation(Feature="symbolrenaming")]
      public string IdxStr() {
        return string.Format("[{0}] =", name);
      }

      /// <summary>
      /// PlayerId and QuestGiverId show in braces, matching the item text offered by the type
      /// editor; other types show their enum name.
      /// </summary>
      [Obfuscation(Feature = "symbolrenaming")]
      public string TypeStr() {
        if (data.type == LuaArg.Type.PlayerId) {
          return "{PlayerId}";
        }
        else if (data.type == LuaArg.Type.QuestGiverId) {
          return "{QuestGiverId}";
        }
        else {
          return data.type.ToString();
        }
      }

      /// <summary>
      /// Column text for the value; types that carry no literal show an empty cell.
      /// </summary>
      [Obfuscation(Feature = "symbolrenaming")]
      public string ValueStr() {
        if (data.type == LuaArg.Type.Bool) {
          return data.boolValue ? "TRUE" : "FALSE";
        }
        else if (data.type == LuaArg.Type.Number) {
          return data.numberValue.ToString();
        }
        else if (data.type == LuaArg.Type.String) {
          return data.stringValue;
        }
        else {
          return ""; // Nil & {PlayerId} & {QuestGiverId}
        }
      }
    }


    /// <summary>
    /// The condition or action being edited; its concrete type decides which controls are used and
    /// what OK writes back.
    /// </summary>
    private ScriptableBase data;
    /// <summary>
    /// Set when the stored argument count differs from the signature's count; the Shown handler
    /// reports it once the dialog is visible.
    /// </summary>
    private bool argWarning = false;


    public FormLuaEditor(ScriptableBase scriptable, string name, string[] functionNames) {
      InitializeComponent();

      // Prepend blank item for "Nil" case.
      comboFunctionName.Items.Add("");
      // Real functions therefore start at index 1, which is why the selection handler treats index
      // 0 as no function.
      comboFunctionName.Items.AddRange(functionNames);

      // Can be initially null (??)
      string fnName = null;
      List<LuaArg> fnArgs = null;

      data = scriptable;

      if (scriptable is ScriptableCondition_LuaScript) {
        Text = "Edit Condition";

        // Setting comboEvaluateType.SelectedIndex below raises its change handler while
        // initializing is still true, so the comparator and value controls load from the stored
        // condition instead of defaults.
        ScriptableCondition_LuaScript cond = (ScriptableCondition_LuaScript)data;
  			fnName = cond.FunctionName;
        fnArgs = cond.Args;

        comboFunctionName.Text = cond.FunctionName;
  		  SelectFunction(cond.FunctionName);

      	boxEvaluateValue.Text = "";

        if (cond.BoolReturn == true) {
          comboEvaluateBool.SelectedIndex = 0;
        }
        else {
          comboEvaluateBool.SelectedIndex = 1;
        }

        switch (cond.ReturnType) {
        case ScriptableCondition_LuaScript.Return.Bool:
          comboEvaluateType.SelectedIndex = 0;
          comboEvaluateBool.Visible = true;
          boxEvaluateValue.Visible = false;
          break;
        case ScriptableCondition_LuaScript.Return.Number:
          comboEvaluateType.SelectedIndex = 1;
          comboEvaluateBool.Visible = false;
          boxEvaluateValue.Visible = true;
          break;
        case ScriptableCondition_LuaScript.Return.String:
          comboEvaluateType.SelectedIndex = 2;
          comboEvaluateBool.Visible = false;
          boxEvaluateValue.Visible = true;
          boxEvaluateValue.Enabled = true;
          break;
        case ScriptableCondition_LuaScript.Return.Nil:
          comboEvaluateType.SelectedIndex = 3;
          comboEvaluateBool.Visible = false;
          boxEvaluateValue.Visible = true;
          boxEvaluateValue.Enabled = false;
          break;
        default:
          comboEvaluateType.SelectedIndex = 0;
          comboEvaluateBool.SelectedIndex = 0;
          comboEvaluateBool.Visible = true;
          boxEvaluateValue.Visible = false;
          break;
        }

        // Conditions show the return-value panel; the action branch collapses it.
        SetShowReturnValue(true);
      }
      else if (scriptable is ScriptableAction_LuaScript) {
        Text = "Edit Action";

        ScriptableAction_LuaScript act = (ScriptableAction_LuaScript)data;
        fnName = act.FunctionName;
        fnArgs = act.Args;

        SelectFunction(act.FunctionName);
        SetShowReturnValue(false);
      }

      // Load Args; a null name has no arguments.
      string[] fnStdArgs = GetArgs(fnName ?? "");

      // Rows follow the signature, not the stored list. Stored args beyond the signature are
      // dropped, and missing ones keep whatever a fresh LuaArg holds. For example, stored [a, b,
      // c] against signature (x, y) gives rows x=a and y=b.
      for (int i = 0; i < fnStdArgs.Length; ++i) {
        Arg arg = new Arg();

        arg.Name = fnStdArgs[i];

        if (i < fnArgs.Count) {
          arg.SetData(fnArgs[i]);
        }
        args.Add(arg);
      }

      // Populate the editor list from the args
      listArgs.SetObjects(args);
      UpdateArgButtons();

      // Cleared only after the rows are built, so user-driven handlers that reset state run
      // normally from here on.
      initializing = false;

      if (fnArgs.Count != fnStdArgs.Length) {
        argWarning = true;
      }
    }


    /// <summary>
    /// True while the constructor runs; handlers use it to keep stored values instead of resetting
    /// them.
    /// </summary>
    private bool initializing = true;
    /// <summary>
    /// The working copy of the arguments; the list view shows these objects, and OK copies their
    /// data out.
    /// </summary>
    private List<Arg> args = new List<Arg>();


    /// <summary>
    /// Up is enabled only when a row above the selection exists, and Down only when one exists
    /// below it. The reset buttons need at least one row.
    /// </summary>
    private void UpdateArgButtons() {
      if (listArgs.SelectedIndex != -1) {
        if (listArgs.SelectedIndex > 0) {
          buttonMoveUp.Enabled = true;
        }
        else {
          buttonMoveUp.Enabled = false;
        }

        if (listArgs.SelectedIndex < listArgs.Items.Count - 1) {
          buttonMoveDown.Enabled = true;
        }
        else {
          buttonMoveDown.Enabled = false;
        }
      }
      else {
        buttonMoveUp.Enabled = false;
        buttonMoveDown.Enabled = false;
      }

      if (args.Count > 0) {
        buttonNilAll.Enabled = true;
        buttonDefaults.Enabled = true;
      }
      else {
        buttonNilAll.Enabled = false;
        buttonDefaults.Enabled = false;
      }
    }


    private void SetShowReturnValue(bool show) {
      // Hiding the return-value panel is done by collapsing the container's second panel.
      container.Panel2Collapsed = !show;
    }


    /// <summary>
    /// Clears the selection first, so a name not found among the items leaves nothing selected.
    /// Matching is exact string equality against the full item text.
    /// </summary>
    private void SelectFunction(string name) {
      comboFunctionName.SelectedIndex = -1;

      if (name != null && name != "") {
      	for (int i = 0; i < comboFunctionName.Items.Count; ++i) {
      	  if ((string)comboFunctionName.Items[i] == name) {
        		comboFunctionName.SelectedIndex = i;
        		break;
      	  }
      	}
	    }
    }


    /// <summary>
    /// Rebuilds the operator list for the chosen return type. Number and String get six operators;
    /// Bool and Nil get only = and !=. A stored Greater comparison on a Bool return therefore falls
    /// back to "=".
    /// </summary>
    private void UpdateComparatorOptions() {
      comboEvaluateOperator.Items.Clear();

      if (!(data is ScriptableCondition_LuaScript)) {
        return;
      }

      ScriptableCondition.Comparison comp = ((ScriptableCondition_LuaScript)data).ReturnComparison;

      switch (comboEvaluateType.SelectedIndex) {
      case 1: // Number
      case 2: // String
        comboEvaluateOperator.Items.Add("=");
        comboEvaluateOperator.Items.Add(">");
        comboEvaluateOperator.Items.Add(">=");
        comboEvaluateOperator.Items.Add("<");
        comboEvaluateOperator.Items.Add("<=");
        comboEvaluateOperator.Items.Add("!=");

        if (comp == ScriptableCondition.Comparison.Greater) {
          comboEvaluateOperator.SelectedIndex = 1;
        }
        else if (comp == ScriptableCondition.Comparison.GreaterEqual) {
          comboEvaluateOperator.SelectedIndex = 2;
        }
        else if (comp == ScriptableCondition.Comparison.Less) {
          comboEvaluateOperator.SelectedIndex = 3;
        }
        else if (comp == ScriptableCondition.Comparison.LessEqual) {
          comboEvaluateOperator.SelectedIndex = 4;
        }
        else if (comp == ScriptableCondition.Comparison.NotEqual) {
          comboEvaluateOperator.SelectedIndex = 5;
        }
        else {
          comboEvaluateOperator.SelectedIndex = 0;
        }
        break;
      default: // Bool & Nil
        comboEvaluateOperator.Items.Add("=");
        comboEvaluateOperator.Items.Add("!=");

        if (comp == ScriptableCondition.Comparison.NotEqual) {
          comboEvaluateOperator.SelectedIndex = 1;
        }
        else {
          comboEvaluateOperator.SelectedIndex = 0;
        }
        break;
      }
      
      // After loading, any change of return type resets the operator to "=" instead of keeping the
      // stored comparison.
      if (!initializing) {
        comboEvaluateOperator.SelectedIndex = 0;
      }
    }


    /// <summary>
    /// Shows either the true/false combo or the text box, depending on the return type. While
    /// initializing it loads the stored return value; afterwards it resets to true, "0" or an empty
    /// string.
    /// </summary>
    private void UpdateEvaluateBox() {
      comboEvaluateBool.Visible = false;
      boxEvaluateValue.Visible = false;

      if (!(data is ScriptableCondition_LuaScript)) {
        return;
      }

      ScriptableCondition_LuaScript cond = (ScriptableCondition_LuaScript)data;

      switch (comboEvaluateType.SelectedIndex) {
      case 0: // Bool
        if (initializing && !cond.BoolReturn) {
          comboEvaluateBool.SelectedIndex = 1;
        }
        else {
          comboEvaluateBool.SelectedIndex = 0;
        }
        comboEvaluateBool.Visible = true;
        break;
      case 1: // Number
        if (initializing) {
          boxEvaluateValue.Text = cond.NumberReturn.ToString();
        }
        else {
          boxEvaluateValue.Text = "0";
        }
        boxEvaluateValue.Visible = true;
        boxEvaluateValue.Enabled = true;
        // Detached first, so the filter is attached once however often Number is chosen.
        boxEvaluateValue.KeyDown -= Editor.TextBoxAcceptFloat;
        boxEvaluateValue.KeyDown += Editor.TextBoxAcceptFloat;
        break;
      case 2: // String
        if (initializing) {
          boxEvaluateValue.Text = cond.StringReturn;
        }
        else {
          boxEvaluateValue.Text = "";
        }
        boxEvaluateValue.Visible = true;
        boxEvaluateValue.Enabled = true;
        // String returns accept any text, so the float key filter added for Number is removed.
        boxEvaluateValue.KeyDown -= Editor.TextBoxAcceptFloat;
        break;
      // Nil has no comparison value, so the box stays visible but disabled and empty.
      default: // Nil
        boxEvaluateValue.Text = "";
        boxEvaluateValue.Visible = true;
        boxEvaluateValue.Enabled = false;
        break;
      }
    }


    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    private void listArgs_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateArgButtons();
    }


    /// <summary>
    /// Order matters little here, since both methods read only the selected type, but each runs on
    /// every type change, including those made by the constructor.
    /// </summary>
    private void comboEvaluateType_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateComparatorOptions();
      UpdateEvaluateBox();
    }


    /// <summary>
    /// Swaps the selected row's type and values with the row above. The names stay in place because
    /// they belong to signature positions. The selection follows the moved data.
    /// </summary>
    private void buttonMoveUp_Click(object sender, EventArgs e) {
      int idx = listArgs.SelectedIndex;

      if (idx > 0) {
        Arg lhs = args[idx];
        Arg rhs = args[idx - 1];

        // The neighbour's data is copied first, because its fields are overwritten before they are
        // given to the selected row.
        LuaArg tempData = new LuaArg(rhs.GetData());
        rhs.Type = lhs.Type;
        rhs.BoolValue = lhs.BoolValue;
        rhs.NumberValue = lhs.NumberValue;
        rhs.StringValue = lhs.StringValue;

        lhs.Type = tempData.type;
        lhs.BoolValue = tempData.boolValue;
        lhs.NumberValue = tempData.numberValue;
        lhs.StringValue = tempData.stringValue;

        listArgs.SelectedIndex = idx - 1;
        listArgs.BuildList();
        UpdateArgButtons();
      }
    }


    /// <summary>
    /// Mirror of move-up: swaps data with the row below and moves the selection down with it.
    /// </summary>
    private void buttonMoveDown_Click(object sender, EventArgs e) {
      int idx = listArgs.SelectedIndex;

      if (idx < args.Count - 1) {
        Arg lhs = args[idx];
        Arg rhs = args[idx + 1];

        LuaArg tempData = new LuaArg(rhs.GetData());
        rhs.Type = lhs.Type;
        rhs.BoolValue = lhs.BoolValue;
        rhs.NumberValue = lhs.NumberValue;
        rhs.StringValue = lhs.StringValue;

        lhs.Type = tempData.type;
        lhs.BoolValue = tempData.boolValue;
        lhs.NumberValue = tempData.numberValue;
        lhs.StringValue = tempData.stringValue;

        listArgs.SelectedIndex = idx + 1;
        listArgs.BuildList();
        UpdateArgButtons();
      }
    }


    /// <summary>
    /// Opens the type combo's list as soon as it gains focus, so one click on the cell shows the
    /// choices.
    /// </summary>
    private void AutoDropCombo(Object sender, EventArgs args) {
      ((ComboBox)sender).DroppedDown = true;
    }


    /// <summary>
    /// Hides the combo once its list closes.
    /// </summary>
    private void AutoUpdateCombo(Object sender, EventArgs args) {
      ((ComboBox)sender).Hide();
    }


    /// <summary>
    /// Supplies the inline editor for the cell being edited. Column 2 edits the type through a
    /// combo whose item order matches the SelectedIndex mapping below. Column 3 edits the value
    /// with an editor that fits the current type. Every other column, and values of types that
    /// carry no literal, refuse editing.
    /// </summary>
    private void listArgs_CellEditStarting(object sender, CellEditEventArgs e) {
      Arg arg = (Arg)e.RowObject;

      if (e.Column.Index == 2) { // Type
        ComboBox comboType = new ComboBox();
        comboType.FlatStyle = FlatStyle.Flat;
        comboType.SetBounds(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
        comboType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboType.Items.Add("{PlayerId}");
        comboType.Items.Add("{QuestGiverId}");
        comboType.Items.Add("Bool");
        comboType.Items.Add("Number");
        comboType.Items.Add("String");
        comboType.Items.Add("Nil");
        comboType.DropDownClosed += AutoUpdateCombo;
        comboType.GotFocus += AutoDropCombo;
        comboType.BackColor = e.ListViewItem.BackColor;

        if (arg.Type == LuaArg.Type.PlayerId) {
          comboType.SelectedIndex = 0;
        }
        else if (arg.Type == LuaArg.Type.QuestGiverId) {
          comboType.SelectedIndex = 1;
        }
        else if (arg.Type == LuaArg.Type.Bool) {
          comboType.SelectedIndex = 2;
        }
        else if (arg.Type == LuaArg.Type.Number) {
          comboType.SelectedIndex = 3;
        }
        else if (arg.Type == LuaArg.Type.String) {
          comboType.SelectedIndex = 4;
        }
        else {
          comboType.SelectedIndex = 5;
        }

        e.Control = comboType;
      }
      else if (e.Column.Index == 3) { // Value
        if (arg.Type == LuaArg.Type.Bool) {
          e.Control = Editor.GetInlineBoolEditor(e.CellBounds, e.ListViewItem.BackColor, arg.BoolValue);
        }
        else if (arg.Type == LuaArg.Type.Number) {
          e.Control = Editor.GetInlineFloatEditor(e.CellBounds, e.ListViewItem.BackColor, arg.NumberValue);
        }
        else if (arg.Type == LuaArg.Type.String) {
          e.Control = Editor.GetInlineStringEditor(e.CellBounds, e.ListViewItem.BackColor, arg.StringValue);
        }
        else {
          e.Cancel = true;
        }
      }
      else {
        e.Cancel = true;
      }
    }


    /// <summary>
    /// Writes the edited cell back into the Arg by hand and then sets Cancel, so the list view does
    /// not try to apply the control's value itself.
    /// </summary>
    private void listArgs_CellEditFinishing(object sender, CellEditEventArgs e) {
      Arg arg = (Arg)e.RowObject;

      if (e.Column.Index == 2) { // Type
        ComboBox comboType = (ComboBox)e.Control;

        LuaArg.Type newType;

        // The type is found from the combo's text, so these strings must match the items added in
        // CellEditStarting; any unmatched text becomes Nil.
        if (comboType.Text == "{PlayerId}") {
          newType = LuaArg.Type.PlayerId;
        }
        else if (comboType.Text == "{QuestGiverId}") {
          newType = LuaArg.Type.QuestGiverId;
        }
        else if (comboType.Text == "Bool") {
          newType = LuaArg.Type.Bool;
        }
        else if (comboType.Text == "Number") {
          newType = LuaArg.Type.Number;
        }
        else if (comboType.Text == "String") {
          newType = LuaArg.Type.String;
        }
        else {
          newType = LuaArg.Type.Nil;
        }

        // Changing the type resets every value, with Bool starting at true; choosing the same type
        // keeps the current values.
        if (newType != arg.Type) {
          arg.Type = newType;

          if (newType == LuaArg.Type.Bool) {
            arg.BoolValue = true;
            arg.NumberValue = 0;
            arg.StringValue = "";
          }
          else if (newType == LuaArg.Type.Number) {
            arg.BoolValue = false;
            arg.NumberValue = 0;
            arg.StringValue = "";
          }
          else {
            arg.BoolValue = false;
            arg.NumberValue = 0;
            arg.StringValue = "";
          }
        }

        listArgs.RefreshObject(arg);
        e.Cancel = true;
      }
      else if (e.Column.Index == 3) { // Value
        if (arg.Type == LuaArg.Type.Bool) {
          // Index 0 of the inline bool editor is read as true and any other index as false.
          if (((ComboBox)e.Control).SelectedIndex == 0) {
            arg.BoolValue = true;
          }
          else {
            arg.BoolValue = false;
          }
          listArgs.RefreshObject(arg);
        }
        else if (arg.Type == LuaArg.Type.Number) {
          TextBox textBox = (TextBox)e.Control;
          // Text that fails to parse as a float stores 0 rather than leaving the old value.
          try {
            arg.NumberValue = float.Parse(textBox.Text);
          }
          catch {
            arg.NumberValue = 0;
          }
          listArgs.RefreshObject(arg);
        }
        else if (arg.Type == LuaArg.Type.String) {
          TextBox textBox = (TextBox)e.Control;
          arg.StringValue = textBox.Text;
          listArgs.RefreshObject(arg);
        }
        e.Cancel = true;
      }
    }
  

    /// <summary>
    /// Parses parameter names from signature text. A ':' appearing after the last '.' adds an
    /// implicit leading "self". The text between the first '(' and the first ')' has its spaces
    /// removed and is split on commas. For example, "Obj:Fn(a, b)" gives [self, a, b], "Obj.Fn()"
    /// gives an empty array, and "" gives an empty array.
    /// </summary>
    private string[] GetArgs(string fnSignature) {
      int lPAREN = fnSignature.IndexOf('(');
      int rPAREN = fnSignature.IndexOf(')');

      List<string> strs = new List<string>();

      if (fnSignature.LastIndexOf(':') > fnSignature.LastIndexOf('.')) {
        strs.Add("self");
      }

      if (lPAREN != -1 && rPAREN != -1) {
        string tmp = fnSignature.Substring(lPAREN + 1, rPAREN - lPAREN - 1).Replace(" ", "");
        if (tmp != "") {
          strs.AddRange(tmp.Split(','));
        }
      }

      return strs.ToArray();
    }


    /// <summary>
    /// Ignored during construction, so loading the stored function does not wipe the stored
    /// arguments.
    /// </summary>
    private void comboFunctionName_SelectedIndexChanged(object sender, EventArgs e) {
      if (initializing) {
        return;
      }

      args.Clear();

      // Index 0 is the blank entry and -1 means no match; both leave the argument list empty.
      if (comboFunctionName.SelectedIndex > 0) {
        string fnSignature = (string)comboFunctionName.SelectedItem;
        string[] tokens = GetArgs(fnSignature);

        // The limit counts the implicit self, so "Obj:Fn(a,b,c,d,e)" with six names is rejected.
        if (tokens != null && tokens.Length <= 5) {
          for (int i = 0; i < tokens.Length; ++i) {
            Arg arg = new Arg();
            arg.Name = tokens[i];
            arg.Type = LuaArg.Type.Nil;
            arg.StringValue = "";
            arg.BoolValue = false;
            arg.NumberValue = 0;
            args.Add(arg);
          }
        }
        else {
          MessageBox.Show("Functions with greater than 5 arguments are unsupported!");
          // Setting index 0 raises this handler again, which clears the rows for the blank entry.
          comboFunctionName.SelectedIndex = 0;
        }
      }

      listArgs.BuildList();
      UpdateArgButtons();
    }

    
    /// <summary>
    /// Sets every row to Nil with cleared values but keeps the row names.
    /// </summary>
    private void buttonNilAll_Click(object sender, EventArgs e) {
      for (int i = 0; i < args.Count; ++i) {
        args[i].Type = LuaArg.Type.Nil;
        args[i].BoolValue = false;
        args[i].NumberValue = 0;
        args[i].StringValue = "";
      }

      listArgs.BuildList();
    }


    /// <summary>
    /// The first row becomes PlayerId, the second QuestGiverId, and every later row Nil, whatever
    /// the parameter names are.
    /// </summary>
    private void buttonDefaults_Click(object sender, EventArgs e) {
      for (int i = 0; i < args.Count; ++i) {
        args[i].BoolValue = false;
        args[i].NumberValue = 0;
        args[i].StringValue = "";

        if (i == 0) {
          args[i].Type = LuaArg.Type.PlayerId;
        }
        else if (i == 1) {
          args[i].Type = LuaArg.Type.QuestGiverId;
        }
        else {
          args[i].Type = LuaArg.Type.Nil;
        }
      }

      listArgs.BuildList();
    }


    private void buttonOkay_Click(object sender, EventArgs e) {
      // Make sure any edits to the arg list get finished
      if (listArgs.IsCellEditing) {
        listArgs.FinishCellEdit();
      }

      if (data is ScriptableCondition_LuaScript) {
        ScriptableCondition_LuaScript cond = (ScriptableCondition_LuaScript)data;

        // The return type is parsed from the combo's display text, so the combo items must spell
        // the Return enum names exactly.
        cond.ReturnType = (ScriptableCondition_LuaScript.Return)Enum.Parse(typeof(ScriptableCondition_LuaScript.Return), comboEvaluateType.Text);
        cond.ReturnComparison = ScriptableCondition.GetComparisonFromString(comboEvaluateOperator.Text);

        // All three return fields are cleared first, so only the field for the chosen type keeps a
        // value.
        cond.BoolReturn = false;
        cond.NumberReturn = 0;
        cond.StringReturn = "";

        if (cond.ReturnType == ScriptableCondition_LuaScript.Return.Bool) {
          if (comboEvaluateBool.SelectedIndex == 0) {
            cond.BoolReturn = true;
          }
        }
        else if (cond.ReturnType == ScriptableCondition_LuaScript.Return.Number) {
          try {
            cond.NumberReturn = float.Parse(boxEvaluateValue.Text);
          }
          catch {
            cond.NumberReturn = 0;
          }
        }
        else if (cond.ReturnType == ScriptableCondition_LuaScript.Return.String) {
          cond.StringReturn = boxEvaluateValue.Text;
        }
     
        // The combo text is saved, so the blank entry stores an empty function name.
        cond.FunctionName = comboFunctionName.Text;

        cond.Args.Clear();
        for (int i = 0; i < args.Count; ++i) {
          // The row's own LuaArg instances go into the scriptable; the list was cleared first, so
          // its count equals the row count.
          cond.Args.Add(args[i].GetData());
        }
      }
      else if (data is ScriptableAction_LuaScript) {
        ScriptableAction_LuaScript act = (ScriptableAction_LuaScript)data;

        act.FunctionName = comboFunctionName.Text;

        act.Args.Clear();
        for (int i = 0; i < args.Count; ++i) {
          act.Args.Add(args[i].GetData());
        }
      }

      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }


    private void buttonCancel_Click(object sender, EventArgs e) {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }


    public void SetResourcePickerMode(string path, string pattern) {
      // Unneeded for Lua scripts, for now.
    }


    private void FormLuaEditor_Shown(object sender, EventArgs e) {
      // The mismatch is only detected in the constructor; the rows were already adjusted to the
      // signature there.
      if (argWarning) {
        MessageBox.Show("Argument count mismatch detected! Arguments will be adjusted.");
      }
    }


    /// <summary>
    /// An inline editor keeps the cell bounds it received when editing began, so the edit is
    /// committed before the form changes size.
    /// </summary>
    private void FormLuaEditor_ResizeBegin(object sender, EventArgs e) {
      if (listArgs.IsCellEditing) {
        listArgs.FinishCellEdit();
      }
    }
  }
}
