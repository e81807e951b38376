namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class FirmPickerForm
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
            this._OkBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._firmSelector = new Talrotro.OfficeTools.TSAPIWizard.FirmSelector();
            this.SuspendLayout();
            // 
            // _OkBtn
            // 
            this._OkBtn.Location = new System.Drawing.Point(20, 186);
            this._OkBtn.Name = "_OkBtn";
            this._OkBtn.Size = new System.Drawing.Size(75, 23);
            this._OkBtn.TabIndex = 1;
            this._OkBtn.Text = "&OK";
            this._OkBtn.UseVisualStyleBackColor = true;
            this._OkBtn.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.Location = new System.Drawing.Point(101, 186);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 2;
            this._cancelBtn.Text = "&Cancel";
            this._cancelBtn.UseVisualStyleBackColor = true;
            // 
            // _firmSelector
            // 
            this._firmSelector.Location = new System.Drawing.Point(5, 5);
            this._firmSelector.Name = "_firmSelector";
            this._firmSelector.Size = new System.Drawing.Size(191, 176);
            this._firmSelector.TabIndex = 0;
            this._firmSelector.Load += new System.EventHandler(this._firmSelector_Load);
            // 
            // FirmPickerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 221);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._OkBtn);
            this.Controls.Add(this._firmSelector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmPickerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firm Picker";
            this.ResumeLayout(false);

        }

        #endregion
        private FirmSelector _firmSelector;
        private System.Windows.Forms.Button _OkBtn;
        private System.Windows.Forms.Button _cancelBtn;
    }
}
