using System;
using System.Windows.Forms;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class SelectedBooks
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
            this._selectedBooksView = new System.Windows.Forms.ListView();
            this._removeBookBtn = new System.Windows.Forms.Button();
            this._removeAllBooksBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _selectedBookLbl
            // 
            this._selectedBookLbl.AutoSize = true;
            this._selectedBookLbl.Location = new System.Drawing.Point(0, 0);
            this._selectedBookLbl.Name = "_selectedBookLbl";
            this._selectedBookLbl.Size = new System.Drawing.Size(207, 13);
            this._selectedBookLbl.TabIndex = 4;
            this._selectedBookLbl.Text = "Selected Entities (up to 10 entities allowed):";
            // 
            // _selectedBooksView
            // 
            this._selectedBooksView.Location = new System.Drawing.Point(3, 20);
            this._selectedBooksView.Name = "_selectedBooksView";
            this._selectedBooksView.Size = new System.Drawing.Size(270, 361);
            this._selectedBooksView.TabIndex = 1;
            this._selectedBooksView.UseCompatibleStateImageBehavior = false;
            this._selectedBooksView.View = System.Windows.Forms.View.List;
            // 
            // _removeBookBtn
            // 
            this._removeBookBtn.Location = new System.Drawing.Point(101, 387);
            this._removeBookBtn.Name = "_removeBookBtn";
            this._removeBookBtn.Size = new System.Drawing.Size(83, 23);
            this._removeBookBtn.TabIndex = 2;
            this._removeBookBtn.Text = "&Remove";
            this._removeBookBtn.UseVisualStyleBackColor = true;
            this._removeBookBtn.Click += new System.EventHandler(this._removeBookBtn_Click);
            // 
            // _removeAllBooksBtn
            // 
            this._removeAllBooksBtn.Location = new System.Drawing.Point(190, 387);
            this._removeAllBooksBtn.Name = "_removeAllBooksBtn";
            this._removeAllBooksBtn.Size = new System.Drawing.Size(83, 23);
            this._removeAllBooksBtn.TabIndex = 3;
            this._removeAllBooksBtn.Text = "Remo&ve All";
            this._removeAllBooksBtn.UseVisualStyleBackColor = true;
            this._removeAllBooksBtn.Click += new System.EventHandler(this._removeAllBooksBtn_Click);
            // 
            // SelectedBooks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._removeAllBooksBtn);
            this.Controls.Add(this._removeBookBtn);
            this.Controls.Add(this._selectedBooksView);
            this.Controls.Add(this._selectedBookLbl);
            this.Name = "SelectedBooks";
            this.Size = new System.Drawing.Size(278, 421);
            this.Load += new System.EventHandler(this.SelectedBooks_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label _selectedBookLbl;
        private System.Windows.Forms.ListView _selectedBooksView;
        private Button _removeBookBtn;
        private Button _removeAllBooksBtn;
    }
}
