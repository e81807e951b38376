namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class FirmSelector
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
            this._selectFirmLbl = new System.Windows.Forms.Label();
            this._firmListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // _selectFirmLbl
            // 
            this._selectFirmLbl.AutoSize = true;
            this._selectFirmLbl.Location = new System.Drawing.Point(3, 0);
            this._selectFirmLbl.Name = "_selectFirmLbl";
            this._selectFirmLbl.Size = new System.Drawing.Size(62, 13);
            this._selectFirmLbl.TabIndex = 6;
            this._selectFirmLbl.Text = "Select &Firm:";
            // 
            // _firmListBox
            // 
            this._firmListBox.FormattingEnabled = true;
            this._firmListBox.Location = new System.Drawing.Point(6, 16);
            this._firmListBox.Name = "_firmListBox";
            this._firmListBox.Size = new System.Drawing.Size(176, 160);
            this._firmListBox.TabIndex = 8;
            this._firmListBox.DoubleClick += new System.EventHandler(this._firmListBox_DoubleClick);
            // 
            // FirmSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._firmListBox);
            this.Controls.Add(this._selectFirmLbl);
            this.Name = "FirmSelector";
            this.Size = new System.Drawing.Size(189, 184);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label _selectFirmLbl;
        private System.Windows.Forms.ListBox _firmListBox;
    }
}
