namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class LayoutOptions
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._originGroupPanel = new Talrotro.OfficeTools.Controls.SectionPanel();
            this._existingWorksheetRadioBtn = new System.Windows.Forms.RadioButton();
            this._originRangePicker = new WizardControls.RangePicker();
            this._newWorksheetRadioBtn = new System.Windows.Forms.RadioButton();
            this._layoutGroupBox = new Talrotro.OfficeTools.Controls.SectionPanel();
            this._dataGridView = new Talrotro.OfficeTools.DataWizard.PreviewDataGridView();
            this.errorProvider = new WizardControls.WizardErrorProvider();
            this._originGroupPanel.SuspendLayout();
            this._layoutGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _originGroupPanel
            // 
            this._originGroupPanel.Controls.Add(this._existingWorksheetRadioBtn);
            this._originGroupPanel.Controls.Add(this._originRangePicker);
            this._originGroupPanel.Controls.Add(this._newWorksheetRadioBtn);
            this._originGroupPanel.Location = new System.Drawing.Point(6, 35);
            this._originGroupPanel.Name = "_originGroupPanel";
            this._originGroupPanel.Section = "Data placement";
            this._originGroupPanel.Size = new System.Drawing.Size(208, 100);
            this._originGroupPanel.TabIndex = 23;
            // 
            // _existingWorksheetRadioBtn
            // 
            this._existingWorksheetRadioBtn.AutoSize = true;
            this._existingWorksheetRadioBtn.Checked = true;
            this._existingWorksheetRadioBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._existingWorksheetRadioBtn.Location = new System.Drawing.Point(12, 22);
            this._existingWorksheetRadioBtn.Name = "_existingWorksheetRadioBtn";
            this._existingWorksheetRadioBtn.Size = new System.Drawing.Size(116, 17);
            this._existingWorksheetRadioBtn.TabIndex = 0;
            this._existingWorksheetRadioBtn.TabStop = true;
            this._existingWorksheetRadioBtn.Text = "&Existing worksheet:";
            this._existingWorksheetRadioBtn.UseVisualStyleBackColor = true;
            this._existingWorksheetRadioBtn.CheckedChanged += new System.EventHandler(this._existingWorksheetRadioBtn_CheckedChanged);
            // 
            // _originRangePicker
            // 
            this._originRangePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._originRangePicker.EditingControlDataGridView = null;
            this._originRangePicker.EditingControlFormattedValue = "";
            this._originRangePicker.EditingControlRowIndex = 0;
            this._originRangePicker.EditingControlValueChanged = false;
            this._originRangePicker.Listen = false;
            this._originRangePicker.Location = new System.Drawing.Point(36, 45);
            this._originRangePicker.Name = "_originRangePicker";
            this._originRangePicker.Range = "";
            this._originRangePicker.Size = new System.Drawing.Size(169, 21);
            this._originRangePicker.TabIndex = 1;
            // 
            // _newWorksheetRadioBtn
            // 
            this._newWorksheetRadioBtn.AutoSize = true;
            this._newWorksheetRadioBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._newWorksheetRadioBtn.Location = new System.Drawing.Point(12, 72);
            this._newWorksheetRadioBtn.Name = "_newWorksheetRadioBtn";
            this._newWorksheetRadioBtn.Size = new System.Drawing.Size(99, 17);
            this._newWorksheetRadioBtn.TabIndex = 2;
            this._newWorksheetRadioBtn.TabStop = true;
            this._newWorksheetRadioBtn.Text = "&New worksheet";
            this._newWorksheetRadioBtn.UseVisualStyleBackColor = true;
            this._newWorksheetRadioBtn.CheckedChanged += new System.EventHandler(this._newWorksheetRadioBtn_CheckedChanged);
            // 
            // _layoutGroupBox
            // 
            this._layoutGroupBox.Controls.Add(this._dataGridView);
            this._layoutGroupBox.Location = new System.Drawing.Point(220, 35);
            this._layoutGroupBox.Name = "_layoutGroupBox";
            this._layoutGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._layoutGroupBox.Section = "Table Layout";
            this._layoutGroupBox.Size = new System.Drawing.Size(444, 380);
            this._layoutGroupBox.TabIndex = 26;
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Location = new System.Drawing.Point(10, 23);
            this._dataGridView.MultiSelect = false;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Origin = null;
            this._dataGridView.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._dataGridView.RowHeadersWidth = 25;
            this._dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridView.Size = new System.Drawing.Size(431, 376);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.TruncateColumnLabel = 2147483647;
            this._dataGridView.TruncateRowLabel = 2147483647;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // LayoutOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutGroupBox);
            this.Controls.Add(this._originGroupPanel);
            this.Name = "LayoutOptions";
            this.Size = new System.Drawing.Size(672, 432);
            this._originGroupPanel.ResumeLayout(false);
            this._originGroupPanel.PerformLayout();
            this._layoutGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.SectionPanel _originGroupPanel;
        private System.Windows.Forms.RadioButton _existingWorksheetRadioBtn;
        private System.Windows.Forms.RadioButton _newWorksheetRadioBtn;
        private WizardControls.RangePicker _originRangePicker;
        private Controls.SectionPanel _layoutGroupBox;
        private Talrotro.OfficeTools.DataWizard.PreviewDataGridView _dataGridView;
        private WizardControls.WizardErrorProvider errorProvider;
    }
}
