namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class DisplayOptions
    {
        private System.ComponentModel.IContainer components;
        private Talrotro.OfficeTools.Controls.SectionPanel _displayOptionsSelectionPanel;
        private System.Windows.Forms.CheckBox _displayPositionInThousandsCheckBox;
        private System.Windows.Forms.RadioButton _cashRadioBtn;
        private System.Windows.Forms.RadioButton _numOfContractsRadioBtn;
        private System.Windows.Forms.Label _showPositionByLbl;
        private Talrotro.OfficeTools.Controls.SectionPanel _securityFilterAndSortOptionsPanel;
        private System.Windows.Forms.Label _securityNameFormatLbl;
        private System.Windows.Forms.ComboBox _secNameComboBox;
        private System.Windows.Forms.Label _securityFilterLbl;
        private System.Windows.Forms.ComboBox _secFilterComboBox;
        private System.Windows.Forms.RadioButton _displayBySecurityRadioBtn;
        private System.Windows.Forms.RadioButton _displayByTraderRadioBtn;
        private System.Windows.Forms.Label _displayResultsByLbl;
        private System.Windows.Forms.CheckBox _secondRiskCheckbox;
        private System.Windows.Forms.Panel _displayByPanel;
        private System.Windows.Forms.Panel _showPositionByPanel;
        private Talrotro.OfficeTools.Controls.SectionPanel _currencyPanel;
        private System.Windows.Forms.ComboBox _currencyComboEditor;
        private System.Windows.Forms.CheckBox _includeCashPositionCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._currencyPanel = new Talrotro.OfficeTools.Controls.SectionPanel();
            this._currencyComboEditor = new System.Windows.Forms.ComboBox();
            this._securityFilterAndSortOptionsPanel = new Talrotro.OfficeTools.Controls.SectionPanel();
            this._securityFilterLbl = new System.Windows.Forms.Label();
            this._securityNameFormatLbl = new System.Windows.Forms.Label();
            this._secNameComboBox = new System.Windows.Forms.ComboBox();
            this._secFilterComboBox = new System.Windows.Forms.ComboBox();
            this._displayOptionsSelectionPanel = new Talrotro.OfficeTools.Controls.SectionPanel();
            this._includeCashPositionCheckBox = new System.Windows.Forms.CheckBox();
            this._displayResultsByLbl = new System.Windows.Forms.Label();
            this._showPositionByPanel = new System.Windows.Forms.Panel();
            this._cashRadioBtn = new System.Windows.Forms.RadioButton();
            this._numOfContractsRadioBtn = new System.Windows.Forms.RadioButton();
            this._displayByPanel = new System.Windows.Forms.Panel();
            this._displayBySecurityRadioBtn = new System.Windows.Forms.RadioButton();
            this._displayByTraderRadioBtn = new System.Windows.Forms.RadioButton();
            this._secondRiskCheckbox = new System.Windows.Forms.CheckBox();
            this._displayPositionInThousandsCheckBox = new System.Windows.Forms.CheckBox();
            this._showPositionByLbl = new System.Windows.Forms.Label();
            this._currencyPanel.SuspendLayout();
            this._securityFilterAndSortOptionsPanel.SuspendLayout();
            this._displayOptionsSelectionPanel.SuspendLayout();
            this._showPositionByPanel.SuspendLayout();
            this._displayByPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _currencyPanel
            // 
            this._currencyPanel.Controls.Add(this._currencyComboEditor);
            this._currencyPanel.Location = new System.Drawing.Point(6, 286);
            this._currencyPanel.Name = "_currencyPanel";
            this._currencyPanel.Section = "Currency";
            this._currencyPanel.Size = new System.Drawing.Size(658, 72);
            this._currencyPanel.TabIndex = 2;
            this._currencyPanel.Text = "Currency";
            // 
            // _currencyComboEditor
            // 
            this._currencyComboEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._currencyComboEditor.Location = new System.Drawing.Point(15, 32);
            this._currencyComboEditor.Name = "_currencyComboEditor";
            this._currencyComboEditor.Size = new System.Drawing.Size(113, 21);
            this._currencyComboEditor.TabIndex = 0;
            this._currencyComboEditor.SelectedIndexChanged += new System.EventHandler(this._currencyComboEditor_SelectedIndexChanged);
            // 
            // _securityFilterAndSortOptionsPanel
            // 
            this._securityFilterAndSortOptionsPanel.Controls.Add(this._securityFilterLbl);
            this._securityFilterAndSortOptionsPanel.Controls.Add(this._securityNameFormatLbl);
            this._securityFilterAndSortOptionsPanel.Controls.Add(this._secNameComboBox);
            this._securityFilterAndSortOptionsPanel.Controls.Add(this._secFilterComboBox);
            this._securityFilterAndSortOptionsPanel.Location = new System.Drawing.Point(6, 170);
            this._securityFilterAndSortOptionsPanel.Name = "_securityFilterAndSortOptionsPanel";
            this._securityFilterAndSortOptionsPanel.Section = "Security Filter and Sort Options";
            this._securityFilterAndSortOptionsPanel.Size = new System.Drawing.Size(658, 101);
            this._securityFilterAndSortOptionsPanel.TabIndex = 1;
            // 
            // _securityFilterLbl
            // 
            this._securityFilterLbl.AutoSize = true;
            this._securityFilterLbl.Location = new System.Drawing.Point(24, 26);
            this._securityFilterLbl.Name = "_securityFilterLbl";
            this._securityFilterLbl.Size = new System.Drawing.Size(73, 13);
            this._securityFilterLbl.TabIndex = 1;
            this._securityFilterLbl.Text = "Security &Filter:";
            // 
            // _securityNameFormatLbl
            // 
            this._securityNameFormatLbl.AutoSize = true;
            this._securityNameFormatLbl.Location = new System.Drawing.Point(24, 57);
            this._securityNameFormatLbl.Name = "_securityNameFormatLbl";
            this._securityNameFormatLbl.Size = new System.Drawing.Size(114, 13);
            this._securityNameFormatLbl.TabIndex = 3;
            this._securityNameFormatLbl.Text = "Security Na&me Format:";
            // 
            // _secNameComboBox
            // 
            this._secNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._secNameComboBox.FormattingEnabled = true;
            this._secNameComboBox.Items.AddRange(new object[] {
            "Short/Ticker Coupon",
            "Long Name",
            "Identifier",
            "Long/Cpn/Maturity order",
            "Long Name, Coupon, Maturity order"});
            this._secNameComboBox.Location = new System.Drawing.Point(153, 54);
            this._secNameComboBox.Name = "_secNameComboBox";
            this._secNameComboBox.Size = new System.Drawing.Size(236, 21);
            this._secNameComboBox.TabIndex = 4;
            this._secNameComboBox.SelectedIndexChanged += new System.EventHandler(this._secNameComboBox_SelectedIndexChanged);
            // 
            // _secFilterComboBox
            // 
            this._secFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._secFilterComboBox.FormattingEnabled = true;
            this._secFilterComboBox.Items.AddRange(new object[] {
            "All",
            "Position",
            "Market",
            "MTD SECS (Combined M/D/E)",
            "MTD SECS (Inidvidual M/D/E)",
            "YTD SECS (Combined M/D/E)",
            "YTD SECS (Inidvidual M/D/E)"});
            this._secFilterComboBox.Location = new System.Drawing.Point(153, 23);
            this._secFilterComboBox.Name = "_secFilterComboBox";
            this._secFilterComboBox.Size = new System.Drawing.Size(236, 21);
            this._secFilterComboBox.TabIndex = 2;
            this._secFilterComboBox.SelectedIndexChanged += new System.EventHandler(this._secFilterComboBox_SelectedIndexChanged);
            // 
            // _displayOptionsSelectionPanel
            // 
            this._displayOptionsSelectionPanel.Controls.Add(this._includeCashPositionCheckBox);
            this._displayOptionsSelectionPanel.Controls.Add(this._displayResultsByLbl);
            this._displayOptionsSelectionPanel.Controls.Add(this._showPositionByPanel);
            this._displayOptionsSelectionPanel.Controls.Add(this._displayByPanel);
            this._displayOptionsSelectionPanel.Controls.Add(this._secondRiskCheckbox);
            this._displayOptionsSelectionPanel.Controls.Add(this._displayPositionInThousandsCheckBox);
            this._displayOptionsSelectionPanel.Controls.Add(this._showPositionByLbl);
            this._displayOptionsSelectionPanel.Location = new System.Drawing.Point(6, 6);
            this._displayOptionsSelectionPanel.Name = "_displayOptionsSelectionPanel";
            this._displayOptionsSelectionPanel.Section = "Display Options";
            this._displayOptionsSelectionPanel.Size = new System.Drawing.Size(658, 158);
            this._displayOptionsSelectionPanel.TabIndex = 0;
            // 
            // _includeCashPositionCheckBox
            // 
            this._includeCashPositionCheckBox.AutoSize = true;
            this._includeCashPositionCheckBox.Location = new System.Drawing.Point(209, 59);
            this._includeCashPositionCheckBox.Name = "_includeCashPositionCheckBox";
            this._includeCashPositionCheckBox.Size = new System.Drawing.Size(128, 17);
            this._includeCashPositionCheckBox.TabIndex = 7;
            this._includeCashPositionCheckBox.Text = "Include Cash &Position";
            this._includeCashPositionCheckBox.UseVisualStyleBackColor = true;
            this._includeCashPositionCheckBox.CheckedChanged += new System.EventHandler(this._includeCashPositionCheckbox_CheckedChanged);
            // 
            // _displayResultsByLbl
            // 
            this._displayResultsByLbl.AutoSize = true;
            this._displayResultsByLbl.Location = new System.Drawing.Point(24, 124);
            this._displayResultsByLbl.Name = "_displayResultsByLbl";
            this._displayResultsByLbl.Size = new System.Drawing.Size(97, 13);
            this._displayResultsByLbl.TabIndex = 5;
            this._displayResultsByLbl.Text = "Display &Results By:";
            // 
            // _showPositionByPanel
            // 
            this._showPositionByPanel.Controls.Add(this._cashRadioBtn);
            this._showPositionByPanel.Controls.Add(this._numOfContractsRadioBtn);
            this._showPositionByPanel.Location = new System.Drawing.Point(137, 25);
            this._showPositionByPanel.Name = "_showPositionByPanel";
            this._showPositionByPanel.Size = new System.Drawing.Size(200, 28);
            this._showPositionByPanel.TabIndex = 2;
            // 
            // _cashRadioBtn
            // 
            this._cashRadioBtn.AutoSize = true;
            this._cashRadioBtn.Checked = true;
            this._cashRadioBtn.Location = new System.Drawing.Point(3, 3);
            this._cashRadioBtn.Name = "_cashRadioBtn";
            this._cashRadioBtn.Size = new System.Drawing.Size(49, 17);
            this._cashRadioBtn.TabIndex = 1;
            this._cashRadioBtn.TabStop = true;
            this._cashRadioBtn.Text = "&Cash";
            this._cashRadioBtn.UseVisualStyleBackColor = true;
            this._cashRadioBtn.CheckedChanged += new System.EventHandler(this._cashRadioBtn_CheckedChanged);
            // 
            // _numOfContractsRadioBtn
            // 
            this._numOfContractsRadioBtn.AutoSize = true;
            this._numOfContractsRadioBtn.Location = new System.Drawing.Point(72, 3);
            this._numOfContractsRadioBtn.Name = "_numOfContractsRadioBtn";
            this._numOfContractsRadioBtn.Size = new System.Drawing.Size(122, 17);
            this._numOfContractsRadioBtn.TabIndex = 2;
            this._numOfContractsRadioBtn.Text = "&Number of Contracts";
            this._numOfContractsRadioBtn.UseVisualStyleBackColor = true;
            this._numOfContractsRadioBtn.CheckedChanged += new System.EventHandler(this._numOfContractsRadioBtn_CheckedChanged);
            // 
            // _displayByPanel
            // 
            this._displayByPanel.Controls.Add(this._displayBySecurityRadioBtn);
            this._displayByPanel.Controls.Add(this._displayByTraderRadioBtn);
            this._displayByPanel.Location = new System.Drawing.Point(137, 121);
            this._displayByPanel.Name = "_displayByPanel";
            this._displayByPanel.Size = new System.Drawing.Size(200, 28);
            this._displayByPanel.TabIndex = 6;
            // 
            // _displayBySecurityRadioBtn
            // 
            this._displayBySecurityRadioBtn.AutoSize = true;
            this._displayBySecurityRadioBtn.Checked = true;
            this._displayBySecurityRadioBtn.Location = new System.Drawing.Point(3, 3);
            this._displayBySecurityRadioBtn.Name = "_displayBySecurityRadioBtn";
            this._displayBySecurityRadioBtn.Size = new System.Drawing.Size(63, 17);
            this._displayBySecurityRadioBtn.TabIndex = 1;
            this._displayBySecurityRadioBtn.TabStop = true;
            this._displayBySecurityRadioBtn.Text = "&Security";
            this._displayBySecurityRadioBtn.UseVisualStyleBackColor = true;
            this._displayBySecurityRadioBtn.CheckedChanged += new System.EventHandler(this._displayBySecurityRadioBtn_CheckedChanged);
            // 
            // _displayByTraderRadioBtn
            // 
            this._displayByTraderRadioBtn.AutoSize = true;
            this._displayByTraderRadioBtn.Location = new System.Drawing.Point(76, 3);
            this._displayByTraderRadioBtn.Name = "_displayByTraderRadioBtn";
            this._displayByTraderRadioBtn.Size = new System.Drawing.Size(56, 17);
            this._displayByTraderRadioBtn.TabIndex = 2;
            this._displayByTraderRadioBtn.Text = "T&rader";
            this._displayByTraderRadioBtn.UseVisualStyleBackColor = true;
            this._displayByTraderRadioBtn.CheckedChanged += new System.EventHandler(this._displayByTraderRadioBtn_CheckedChanged);
            // 
            // _secondRiskCheckbox
            // 
            this._secondRiskCheckbox.AutoSize = true;
            this._secondRiskCheckbox.Location = new System.Drawing.Point(27, 92);
            this._secondRiskCheckbox.Name = "_secondRiskCheckbox";
            this._secondRiskCheckbox.Size = new System.Drawing.Size(87, 17);
            this._secondRiskCheckbox.TabIndex = 4;
            this._secondRiskCheckbox.Text = "Second &Risk";
            this._secondRiskCheckbox.UseVisualStyleBackColor = true;
            this._secondRiskCheckbox.CheckedChanged += new System.EventHandler(this._secondRiskCheckbox_CheckedChanged);
            // 
            // _displayPositionInThousandsCheckBox
            // 
            this._displayPositionInThousandsCheckBox.AutoSize = true;
            this._displayPositionInThousandsCheckBox.Location = new System.Drawing.Point(27, 59);
            this._displayPositionInThousandsCheckBox.Name = "_displayPositionInThousandsCheckBox";
            this._displayPositionInThousandsCheckBox.Size = new System.Drawing.Size(167, 17);
            this._displayPositionInThousandsCheckBox.TabIndex = 3;
            this._displayPositionInThousandsCheckBox.Text = "Display Position in &Thousands";
            this._displayPositionInThousandsCheckBox.UseVisualStyleBackColor = true;
            this._displayPositionInThousandsCheckBox.CheckedChanged += new System.EventHandler(this._displayPositionInThousandsCheckBox_CheckedChanged);
            // 
            // _showPositionByLbl
            // 
            this._showPositionByLbl.AutoSize = true;
            this._showPositionByLbl.Location = new System.Drawing.Point(24, 28);
            this._showPositionByLbl.Name = "_showPositionByLbl";
            this._showPositionByLbl.Size = new System.Drawing.Size(92, 13);
            this._showPositionByLbl.TabIndex = 1;
            this._showPositionByLbl.Text = "Show &Position By:";
            // 
            // DisplayOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._currencyPanel);
            this.Controls.Add(this._securityFilterAndSortOptionsPanel);
            this.Controls.Add(this._displayOptionsSelectionPanel);
            this.Name = "DisplayOptions";
            this.Size = new System.Drawing.Size(672, 432);
            this._currencyPanel.ResumeLayout(false);
            this._securityFilterAndSortOptionsPanel.ResumeLayout(false);
            this._securityFilterAndSortOptionsPanel.PerformLayout();
            this._displayOptionsSelectionPanel.ResumeLayout(false);
            this._displayOptionsSelectionPanel.PerformLayout();
            this._showPositionByPanel.ResumeLayout(false);
            this._showPositionByPanel.PerformLayout();
            this._displayByPanel.ResumeLayout(false);
            this._displayByPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
