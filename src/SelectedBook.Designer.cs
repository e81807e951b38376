namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class SelectedBook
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
            this._selectedBookLbl = new System.Windows.Forms.Label();
            this._selectedBookNameLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _selectedBookLbl
            // 
            this._selectedBookLbl.AutoSize = true;
            this._selectedBookLbl.Location = new System.Drawing.Point(0, 0);
            this._selectedBookLbl.Name = "_selectedBookLbl";
            this._selectedBookLbl.Size = new System.Drawing.Size(80, 13);
            this._selectedBookLbl.TabIndex = 3;
            this._selectedBookLbl.Text = "Selected entity:";
            // 
            // _selectedBookNameLbl
            // 
            this._selectedBookNameLbl.Location = new System.Drawing.Point(0, 18);
            this._selectedBookNameLbl.Name = "_selectedBookNameLbl";
            this._selectedBookNameLbl.Size = new System.Drawing.Size(270, 20);
            this._selectedBookNameLbl.TabIndex = 4;
            this._selectedBookNameLbl.Text = "<Select Entity>";
            // 
            // SelectedBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._selectedBookNameLbl);
            this.Controls.Add(this._selectedBookLbl);
            this.Name = "SelectedBook";
            this.Size = new System.Drawing.Size(278, 73);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label _selectedBookLbl;
        private System.Windows.Forms.Label _selectedBookNameLbl;
    }
}
