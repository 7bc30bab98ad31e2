using System.ComponentModel;
using System.Windows.Forms;

using BrightIdeasSoftware;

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
