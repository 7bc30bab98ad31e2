namespace Common
{
    partial class FormPropertyEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPropertyEditor));
            this.buttonOkay = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.listProperties = new BrightIdeasSoftware.TreeListView();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn6 = new BrightIdeasSoftware.OLVColumn();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.listProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOkay
            // 
            this.buttonOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOkay.Location = new System.Drawing.Point(333, 213);
            this.buttonOkay.Name = "buttonOkay";
            this.buttonOkay.Size = new System.Drawing.Size(75, 23);
            this.buttonOkay.TabIndex = 0;
            this.buttonOkay.Text = "Okay";
            this.buttonOkay.UseVisualStyleBackColor = true;
            this.buttonOkay.Click += new System.EventHandler(this.buttonOkay_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(252, 213);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Type";
            this.olvColumn2.DisplayIndex = 1;
            this.olvColumn2.IsEditable = false;
            this.olvColumn2.IsVisible = false;
            this.olvColumn2.Text = "";
            this.olvColumn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // listProperties
            // 
            this.listProperties.AllColumns.Add(this.olvColumn4);
            this.listProperties.AllColumns.Add(this.olvColumn5);
            this.listProperties.AllColumns.Add(this.olvColumn6);
            this.listProperties.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.listProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listProperties.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.listProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn4,
            this.olvColumn6});
            this.listProperties.FullRowSelect = true;
            this.listProperties.GridLines = true;
            this.listProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listProperties.HideSelection = false;
            this.listProperties.Location = new System.Drawing.Point(12, 12);
            this.listProperties.MultiSelect = false;
            this.listProperties.Name = "listProperties";
            this.listProperties.OwnerDraw = true;
            this.listProperties.RowHeight = 20;
            this.listProperties.ShowGroups = false;
            this.listProperties.Size = new System.Drawing.Size(395, 195);
            this.listProperties.TabIndex = 5;
            this.listProperties.UseAlternatingBackColors = true;
            this.listProperties.UseCompatibleStateImageBehavior = false;
            this.listProperties.UseOverlays = false;
            this.listProperties.UseTranslucentSelection = true;
            this.listProperties.View = System.Windows.Forms.View.Details;
            this.listProperties.VirtualMode = true;
            this.listProperties.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.listProperties_CellEditFinishing);
            this.listProperties.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.listProperties_CellEditStarting);
            this.listProperties.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.listProperties_CellToolTipShowing);
            this.listProperties.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.listProperties_FormatCell);
            this.listProperties.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.listProperties_FormatRow);
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "Name";
            this.olvColumn4.IsEditable = false;
            this.olvColumn4.Text = "";
            this.olvColumn4.Width = 120;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "TypeStr";
            this.olvColumn5.IsEditable = false;
            this.olvColumn5.IsVisible = false;
            this.olvColumn5.Text = "";
            // 
            // olvColumn6
            // 
            this.olvColumn6.AspectName = "ValueStr";
            this.olvColumn6.FillsFreeSpace = true;
            this.olvColumn6.Text = "";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "add.png");
            this.imageList.Images.SetKeyName(1, "clear.png");
            this.imageList.Images.SetKeyName(2, "remove.png");
            // 
            // FormPropertyEditor
            // 
            this.AcceptButton = this.buttonOkay;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(419, 244);
            this.Controls.Add(this.listProperties);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOkay);
            this.MinimizeBox = false;
            this.Name = "FormPropertyEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormPropertyEditor";
            this.ResizeBegin += new System.EventHandler(this.FormPropertyEditor_ResizeBegin);
            ((System.ComponentModel.ISupportInitialize)(this.listProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonOkay;
        private System.Windows.Forms.Button buttonCancel;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.TreeListView listProperties;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private BrightIdeasSoftware.OLVColumn olvColumn6;
        private System.Windows.Forms.ImageList imageList;
    }
}
