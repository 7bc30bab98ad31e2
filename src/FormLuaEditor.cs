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
    /// One editable row of the argument list: a name from the function signature plus a LuaArg
    /// holding its type and value.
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

      public void SetData(LuaArg arg) {
        // Keeps a new LuaArg built from arg rather than arg itself. The scriptable's list is only
        // rewritten in buttonOkay_Click.
        data = new LuaArg(arg);
      }

      public LuaArg GetData() {
        return data;
      }


      /// <summary>
      /// AspectName on the list columns finds IdxStr, TypeStr and ValueStr by name, so renaming
      /// these methods leaves those columns blank.
      /// </summary>
      [Obfuscation(Feature="symbolrenaming")]
      public string IdxStr() {
        return string.Format("[{0}] =", name);
      }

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


    private ScriptableBase data;
    private bool argWarning = false;


    public FormLuaEditor(ScriptableBase scriptable, string name, string[] functionNames) {
      InitializeComponent();

      // Prepend blank item for "Nil" case.
      comboFunctionName.Items.Add("");
      comboFunctionName.Items.AddRange(functionNames);

      // Can be initially null (??)
      string fnName = null;
      List<LuaArg> fnArgs = null;

      data = scriptable;

      if (scriptable is ScriptableCondition_LuaScript) {
        Text = "Edit Condition";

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
          // Setting the index raises comboEvaluateType_SelectedIndexChanged while initializing is
          // still true, which loads the stored comparator and return value.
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

      // Names always follow the current signature, and stored values are matched to them by
      // position. With "f(a,b,c)" and two stored args, c keeps a fresh LuaArg; stored args beyond
      // the signature are dropped.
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

      initializing = false;

      // The warning is shown from the Shown handler so it appears once the dialog is on screen.
      if (fnArgs.Count != fnStdArgs.Length) {
        argWarning = true;
      }
    }


    /// <summary>
    /// Field initializers run before the constructor body, so this is true for the whole of
    /// construction. Handlers fired by setting combo indexes there therefore load the stored values
    /// instead of resetting them.
    /// </summary>
    private bool initializing = true;
    private List<Arg> args = new List<Arg>();


    private void UpdateArgButtons() {
      // Up is disabled on the first row and Down on the last, and both are disabled with no
      // selection. Nil All and Defaults need at least one arg.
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
      // Panel2 holds the return-value controls, which only conditions use.
      container.Panel2Collapsed = !show;
    }


    private void SelectFunction(string name) {
      // An unknown or empty name leaves nothing selected rather than the blank item.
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
    /// Rebuilds the operators for the chosen return type: six for Number and String, only = and !=
    /// for Bool and Nil.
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

        // The indexes here follow the item order above, and buttonOkay_Click reads the chosen
        // operator back by its text.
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
      
      // Once the dialog is live, changing the return type always resets the operator to "=".
      if (!initializing) {
        comboEvaluateOperator.SelectedIndex = 0;
      }
    }


    private void UpdateEvaluateBox() {
      comboEvaluateBool.Visible = false;
      boxEvaluateValue.Visible = false;

      if (!(data is ScriptableCondition_LuaScript)) {
        return;
      }

      ScriptableCondition_LuaScript cond = (ScriptableCondition_LuaScript)data;

      switch (comboEvaluateType.SelectedIndex) {
      case 0: // Bool
        // While loading, the stored values are shown; after that, a type change resets them to
        // TRUE, "0" or empty text.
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
        // Detaching the number filter lets String returns accept any key again.
        boxEvaluateValue.KeyDown -= Editor.TextBoxAcceptFloat;
        break;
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
  }
}


namespace Common {
  partial class FormLuaEditor {
    private IContainer components;
    private Button buttonCancel;
    private Button buttonOkay;
    private SplitContainer container;
    private ComboBox comboFunctionName;
    private Label label2;
    private Label label1;
    private TextBox boxEvaluateValue;
    private ComboBox comboEvaluateType;
    private Label labelEvaluate;
    private ComboBox comboEvaluateOperator;
    private ComboBox comboEvaluateBool;
    private OLVColumn columnType;
    private OLVColumn columnValue;
    private OLVColumn columnIdx;
    private Button buttonMoveDown;
    private Button buttonMoveUp;
    private OLVColumn olvColumn1;
    private Button buttonDefaults;
    private Button buttonNilAll;
    private ObjectListView listArgs;

    private void InitializeComponent() {
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOkay = new System.Windows.Forms.Button();
      this.container = new System.Windows.Forms.SplitContainer();
      this.buttonDefaults = new System.Windows.Forms.Button();
      this.buttonNilAll = new System.Windows.Forms.Button();
      this.buttonMoveDown = new System.Windows.Forms.Button();
      this.buttonMoveUp = new System.Windows.Forms.Button();
      this.listArgs = new BrightIdeasSoftware.ObjectListView();
      this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
      this.columnIdx = new BrightIdeasSoftware.OLVColumn();
      this.columnType = new BrightIdeasSoftware.OLVColumn();
      this.columnValue = new BrightIdeasSoftware.OLVColumn();
      this.comboFunctionName = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.comboEvaluateType = new System.Windows.Forms.ComboBox();
      this.labelEvaluate = new System.Windows.Forms.Label();
      this.comboEvaluateOperator = new System.Windows.Forms.ComboBox();
      this.boxEvaluateValue = new System.Windows.Forms.TextBox();
      this.comboEvaluateBool = new System.Windows.Forms.ComboBox();
      this.container.Panel1.SuspendLayout();
      this.container.Panel2.SuspendLayout();
      this.container.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.listArgs)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(282, 261);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 3;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOkay
      // 
      this.buttonOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOkay.Location = new System.Drawing.Point(363, 261);
      this.buttonOkay.Name = "buttonOkay";
      this.buttonOkay.Size = new System.Drawing.Size(75, 23);
      this.buttonOkay.TabIndex = 2;
      this.buttonOkay.Text = "Okay";
      this.buttonOkay.UseVisualStyleBackColor = true;
      this.buttonOkay.Click += new System.EventHandler(this.buttonOkay_Click);
      // 
      // container
      // 
      this.container.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.container.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.container.IsSplitterFixed = true;
      this.container.Location = new System.Drawing.Point(10, 9);
      this.container.Name = "container";
      this.container.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // container.Panel1
      // 
      this.container.Panel1.Controls.Add(this.buttonDefaults);
      this.container.Panel1.Controls.Add(this.buttonNilAll);
      this.container.Panel1.Controls.Add(this.buttonMoveDown);
      this.container.Panel1.Controls.Add(this.buttonMoveUp);
      this.container.Panel1.Controls.Add(this.listArgs);
      this.container.Panel1.Controls.Add(this.comboFunctionName);
      this.container.Panel1.Controls.Add(this.label2);
      this.container.Panel1.Controls.Add(this.label1);
      // 
      // container.Panel2
      // 
      this.container.Panel2.Controls.Add(this.comboEvaluateType);
      this.container.Panel2.Controls.Add(this.labelEvaluate);
      this.container.Panel2.Controls.Add(this.comboEvaluateOperator);
      this.container.Panel2.Controls.Add(this.boxEvaluateValue);
      this.container.Panel2.Controls.Add(this.comboEvaluateBool);
      this.container.Size = new System.Drawing.Size(431, 246);
      this.container.SplitterDistance = 200;
      this.container.TabIndex = 35;
      // 
      // buttonDefaults
      // 
      this.buttonDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonDefaults.Enabled = false;
      this.buttonDefaults.Location = new System.Drawing.Point(3, 174);
      this.buttonDefaults.Name = "buttonDefaults";
      this.buttonDefaults.Size = new System.Drawing.Size(75, 23);
      this.buttonDefaults.TabIndex = 48;
      this.buttonDefaults.Text = "Defaults";
      this.buttonDefaults.UseVisualStyleBackColor = true;
      this.buttonDefaults.Click += new System.EventHandler(this.buttonDefaults_Click);
      // 
      // buttonNilAll
      // 
      this.buttonNilAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonNilAll.Enabled = false;
      this.buttonNilAll.Location = new System.Drawing.Point(84, 174);
      this.buttonNilAll.Name = "buttonNilAll";
      this.buttonNilAll.Size = new System.Drawing.Size(75, 23);
      this.buttonNilAll.TabIndex = 47;
      this.buttonNilAll.Text = "Nil All";
      this.buttonNilAll.UseVisualStyleBackColor = true;
      this.buttonNilAll.Click += new System.EventHandler(this.buttonNilAll_Click);
      // 
      // buttonMoveDown
      // 
      this.buttonMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonMoveDown.Enabled = false;
      this.buttonMoveDown.Location = new System.Drawing.Point(353, 174);
      this.buttonMoveDown.Name = "buttonMoveDown";
      this.buttonMoveDown.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveDown.TabIndex = 44;
      this.buttonMoveDown.Text = "Move Down";
      this.buttonMoveDown.UseVisualStyleBackColor = true;
      this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
      // 
      // buttonMoveUp
      // 
      this.buttonMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonMoveUp.Enabled = false;
      this.buttonMoveUp.Location = new System.Drawing.Point(272, 174);
      this.buttonMoveUp.Name = "buttonMoveUp";
      this.buttonMoveUp.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveUp.TabIndex = 43;
      this.buttonMoveUp.Text = "Move Up";
      this.buttonMoveUp.UseVisualStyleBackColor = true;
      this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
      // 
      // listArgs
      // 
      this.listArgs.AllColumns.Add(this.olvColumn1);
      this.listArgs.AllColumns.Add(this.columnIdx);
      this.listArgs.AllColumns.Add(this.columnType);
      this.listArgs.AllColumns.Add(this.columnValue);
      this.listArgs.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.listArgs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listArgs.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
      this.listArgs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.columnIdx,
            this.columnType,
            this.columnValue});
      this.listArgs.FullRowSelect = true;
      this.listArgs.GridLines = true;
      this.listArgs.HasCollapsibleGroups = false;
      this.listArgs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listArgs.HideSelection = false;
      this.listArgs.Location = new System.Drawing.Point(3, 60);
      this.listArgs.MultiSelect = false;
      this.listArgs.Name = "listArgs";
      this.listArgs.RowHeight = 20;
      this.listArgs.ShowGroups = false;
      this.listArgs.Size = new System.Drawing.Size(425, 108);
      this.listArgs.TabIndex = 42;
      this.listArgs.UseAlternatingBackColors = true;
      this.listArgs.UseCompatibleStateImageBehavior = false;
      this.listArgs.UseCustomSelectionColors = true;
      this.listArgs.UseTranslucentSelection = true;
      this.listArgs.View = System.Windows.Forms.View.Details;
      this.listArgs.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.listArgs_CellEditFinishing);
      this.listArgs.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.listArgs_CellEditStarting);
      this.listArgs.SelectedIndexChanged += new System.EventHandler(this.listArgs_SelectedIndexChanged);
      // 
      // olvColumn1
      // 
      this.olvColumn1.AutoCompleteEditor = false;
      this.olvColumn1.IsEditable = false;
      this.olvColumn1.Width = 0;
      // 
      // columnIdx
      // 
      this.columnIdx.AspectName = "IdxStr";
      this.columnIdx.AspectToStringFormat = "";
      this.columnIdx.AutoCompleteEditor = false;
      this.columnIdx.IsEditable = false;
      this.columnIdx.Text = "Idx";
      this.columnIdx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnIdx.Width = 100;
      // 
      // columnType
      // 
      this.columnType.AspectName = "TypeStr";
      this.columnType.AutoCompleteEditor = false;
      this.columnType.Text = "Type";
      this.columnType.Width = 80;
      // 
      // columnValue
      // 
      this.columnValue.AspectName = "ValueStr";
      this.columnValue.FillsFreeSpace = true;
      this.columnValue.Text = "Value";
      this.columnValue.Width = 200;
      // 
      // comboFunctionName
      // 
      this.comboFunctionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboFunctionName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      this.comboFunctionName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboFunctionName.FormattingEnabled = true;
      this.comboFunctionName.Location = new System.Drawing.Point(3, 15);
      this.comboFunctionName.Name = "comboFunctionName";
      this.comboFunctionName.Size = new System.Drawing.Size(425, 21);
      this.comboFunctionName.TabIndex = 41;
      this.comboFunctionName.SelectedIndexChanged += new System.EventHandler(this.comboFunctionName_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(0, 44);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(28, 13);
      this.label2.TabIndex = 36;
      this.label2.Text = "Args";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(48, 13);
      this.label1.TabIndex = 35;
      this.label1.Text = "Function";
      // 
      // comboEvaluateType
      // 
      this.comboEvaluateType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.comboEvaluateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboEvaluateType.FormattingEnabled = true;
      this.comboEvaluateType.Items.AddRange(new object[] {
            "Bool",
            "Number",
            "String",
            "Nil"});
      this.comboEvaluateType.Location = new System.Drawing.Point(3, 17);
      this.comboEvaluateType.Name = "comboEvaluateType";
      this.comboEvaluateType.Size = new System.Drawing.Size(60, 21);
      this.comboEvaluateType.TabIndex = 35;
      this.comboEvaluateType.SelectedIndexChanged += new System.EventHandler(this.comboEvaluateType_SelectedIndexChanged);
      // 
      // labelEvaluate
      // 
      this.labelEvaluate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelEvaluate.AutoSize = true;
      this.labelEvaluate.Location = new System.Drawing.Point(0, 1);
      this.labelEvaluate.Name = "labelEvaluate";
      this.labelEvaluate.Size = new System.Drawing.Size(49, 13);
      this.labelEvaluate.TabIndex = 34;
      this.labelEvaluate.Text = "Evaluate";
      // 
      // comboEvaluateOperator
      // 
      this.comboEvaluateOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.comboEvaluateOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboEvaluateOperator.FormattingEnabled = true;
      this.comboEvaluateOperator.Location = new System.Drawing.Point(68, 17);
      this.comboEvaluateOperator.Name = "comboEvaluateOperator";
      this.comboEvaluateOperator.Size = new System.Drawing.Size(47, 21);
      this.comboEvaluateOperator.TabIndex = 33;
      // 
      // boxEvaluateValue
      // 
      this.boxEvaluateValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.boxEvaluateValue.Location = new System.Drawing.Point(121, 18);
      this.boxEvaluateValue.Name = "boxEvaluateValue";
      this.boxEvaluateValue.Size = new System.Drawing.Size(307, 20);
      this.boxEvaluateValue.TabIndex = 37;
      this.boxEvaluateValue.Visible = false;
      // 
      // comboEvaluateBool
      // 
      this.comboEvaluateBool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboEvaluateBool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboEvaluateBool.FormattingEnabled = true;
      this.comboEvaluateBool.Items.AddRange(new object[] {
            "TRUE",
            "FALSE"});
      this.comboEvaluateBool.Location = new System.Drawing.Point(121, 17);
      this.comboEvaluateBool.Name = "comboEvaluateBool";
      this.comboEvaluateBool.Size = new System.Drawing.Size(307, 21);
      this.comboEvaluateBool.TabIndex = 36;
      // 
      // FormLuaEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(453, 293);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOkay);
      this.Controls.Add(this.container);
      this.MinimizeBox = false;
      this.Name = "FormLuaEditor";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FormLuaEditor";
      this.Shown += new System.EventHandler(this.FormLuaEditor_Shown);
      this.ResizeBegin += new System.EventHandler(this.FormLuaEditor_ResizeBegin);
      this.container.Panel1.ResumeLayout(false);
      this.container.Panel1.PerformLayout();
      this.container.Panel2.ResumeLayout(false);
      this.container.Panel2.PerformLayout();
      this.container.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.listArgs)).EndInit();
      this.ResumeLayout(false);

    }
  }  
}


namespace Common {
  partial class FormLuaEditor {
    private void listArgs_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateArgButtons();
    }


    private void comboEvaluateType_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateComparatorOptions();
      UpdateEvaluateBox();
    }


    private void buttonMoveUp_Click(object sender, EventArgs e) {
      int idx = listArgs.SelectedIndex;

      if (idx > 0) {
        Arg lhs = args[idx];
        Arg rhs = args[idx - 1];

        // Only the data moves; names stay in place because they belong to the position in the
        // signature. The copy is needed because rhs is overwritten before lhs is set.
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


    private void AutoDropCombo(Object sender, EventArgs args) {
      ((ComboBox)sender).DroppedDown = true;
    }


    private void AutoUpdateCombo(Object sender, EventArgs args) {
      ((ComboBox)sender).Hide();
    }


    private void listArgs_CellEditStarting(object sender, CellEditEventArgs e) {
      Arg arg = (Arg)e.RowObject;

      // Column 0 is a zero-width, non-editable column; 1 is Idx, 2 Type, 3 Value. Only Bool,
      // Number and String values get an editor.
      if (e.Column.Index == 2) { // Type
        ComboBox comboType = new ComboBox();
        comboType.FlatStyle = FlatStyle.Flat;
        comboType.SetBounds(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
        comboType.DropDownStyle = ComboBoxStyle.DropDownList;
        // This order must match the SelectedIndex mapping below. The texts must also match those
        // parsed in listArgs_CellEditFinishing and returned by TypeStr.
        comboType.Items.Add("{PlayerId}");
        comboType.Items.Add("{QuestGiverId}");
        comboType.Items.Add("Bool");
        comboType.Items.Add("Number");
        comboType.Items.Add("String");
        comboType.Items.Add("Nil");
        // The list drops open as soon as the combo gets focus, and the combo hides when the list
        // closes.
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


    private void listArgs_CellEditFinishing(object sender, CellEditEventArgs e) {
      Arg arg = (Arg)e.RowObject;

      if (e.Column.Index == 2) { // Type
        ComboBox comboType = (ComboBox)e.Control;

        LuaArg.Type newType;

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

        // Changing the type wipes all three values, with TRUE as the default for Bool. Picking the
        // same type keeps the current values.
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
        // Cancelling stops ObjectListView from writing the control's value back through the
        // aspect. The row was already updated by hand above.
        e.Cancel = true;
      }
      else if (e.Column.Index == 3) { // Value
        if (arg.Type == LuaArg.Type.Bool) {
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
          try {
            // float.Parse follows the current culture, and anything it rejects becomes 0.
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
  

    private string[] GetArgs(string fnSignature) {
      int lPAREN = fnSignature.IndexOf('(');
      int rPAREN = fnSignature.IndexOf(')');

      List<string> strs = new List<string>();

      // A colon after the last dot means method-call syntax with an implicit self. Example:
      // "Quest.Obj:Give(p, n)" gives self, p, n; "Util.Log(msg)" gives msg; "F()" gives nothing.
      if (fnSignature.LastIndexOf(':') > fnSignature.LastIndexOf('.')) {
        strs.Add("self");
      }

      if (lPAREN != -1 && rPAREN != -1) {
        // Spaces are removed first, so "( a , b )" gives a and b. A signature without both
        // parentheses yields at most self.
        string tmp = fnSignature.Substring(lPAREN + 1, rPAREN - lPAREN - 1).Replace(" ", "");
        if (tmp != "") {
          strs.AddRange(tmp.Split(','));
        }
      }

      return strs.ToArray();
    }


    private void comboFunctionName_SelectedIndexChanged(object sender, EventArgs e) {
      if (initializing) {
        return;
      }

      args.Clear();

      if (comboFunctionName.SelectedIndex > 0) {
        string fnSignature = (string)comboFunctionName.SelectedItem;
        string[] tokens = GetArgs(fnSignature);

        // The count includes an implicit self, so "Obj:F(a,b,c,d,e)" has six entries and is
        // rejected. Resetting to index 0 re-enters this handler, which leaves the list empty.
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
          comboFunctionName.SelectedIndex = 0;
        }
      }

      listArgs.BuildList();
      UpdateArgButtons();
    }

    
    private void buttonNilAll_Click(object sender, EventArgs e) {
      for (int i = 0; i < args.Count; ++i) {
        args[i].Type = LuaArg.Type.Nil;
        args[i].BoolValue = false;
        args[i].NumberValue = 0;
        args[i].StringValue = "";
      }

      listArgs.BuildList();
    }


    private void buttonDefaults_Click(object sender, EventArgs e) {
      for (int i = 0; i < args.Count; ++i) {
        args[i].BoolValue = false;
        args[i].NumberValue = 0;
        args[i].StringValue = "";

        // Defaults go by position: the first two rows get PlayerId and QuestGiverId whatever their
        // names, including a leading self.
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


    /// <summary>
    /// Writes everything back into the scriptable. Nothing is written to it before this point, so
    /// Cancel leaves it as it was.
    /// </summary>
    private void buttonOkay_Click(object sender, EventArgs e) {
      // Make sure any edits to the arg list get finished
      if (listArgs.IsCellEditing) {
        listArgs.FinishCellEdit();
      }

      if (data is ScriptableCondition_LuaScript) {
        ScriptableCondition_LuaScript cond = (ScriptableCondition_LuaScript)data;

        // The item text is parsed by name into Return, so every entry of comboEvaluateType must
        // spell a Return member exactly. The index order must stay Bool, Number, String, Nil,
        // because the switches here and in the constructor depend on it.
        cond.ReturnType = (ScriptableCondition_LuaScript.Return)Enum.Parse(typeof(ScriptableCondition_LuaScript.Return), comboEvaluateType.Text);
        cond.ReturnComparison = ScriptableCondition.GetComparisonFromString(comboEvaluateOperator.Text);

        // All three are reset so that only the value for the chosen return type is kept.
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
     
        cond.FunctionName = comboFunctionName.Text;

        // The stored list receives the LuaArg instances held by the Arg rows.
        cond.Args.Clear();
        for (int i = 0; i < args.Count; ++i) {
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
      if (argWarning) {
        MessageBox.Show("Argument count mismatch detected! Arguments will be adjusted.");
      }
    }


    private void FormLuaEditor_ResizeBegin(object sender, EventArgs e) {
      // The inline editor was placed at the cell bounds when editing began, so the edit is
      // committed before the layout moves.
      if (listArgs.IsCellEditing) {
        listArgs.FinishCellEdit();
      }
    }
  }
}
