namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class SelectedPrimeBroker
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._selectedPrimeBrokerLbl = new System.Windows.Forms.Label();
            this._selectedPrimeBrokerView = new System.Windows.Forms.ListView();
            this._removePrimeBrokerBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _selectedPrimeBrokerLbl
            // 
            this._selectedPrimeBrokerLbl.AutoSize = true;
            this._selectedPrimeBrokerLbl.Location = new System.Drawing.Point(0, 0);
            this._selectedPrimeBrokerLbl.Name = "_selectedPrimeBrokerLbl";
            this._selectedPrimeBrokerLbl.Size = new System.Drawing.Size(256, 13);
            this._selectedPrimeBrokerLbl.TabIndex = 4;
            this._selectedPrimeBrokerLbl.Text = "Selected PrimeBroker ( Only 1 PrimeBroker allowed ):";
            // 
            // _selectedPrimeBrokerView
            // 
            this._selectedPrimeBrokerView.Location = new System.Drawing.Point(3, 20);
            this._selectedPrimeBrokerView.Name = "_selectedPrimeBrokerView";
            this._selectedPrimeBrokerView.Size = new System.Drawing.Size(270, 361);
            this._selectedPrimeBrokerView.TabIndex = 1;
            this._selectedPrimeBrokerView.UseCompatibleStateImageBehavior = false;
            this._selectedPrimeBrokerView.View = System.Windows.Forms.View.List;
            // 
            // _removePrimeBrokerBtn
            // 
            this._removePrimeBrokerBtn.Location = new System.Drawing.Point(190, 387);
            this._removePrimeBrokerBtn.Name = "_removePrimeBrokerBtn";
            this._removePrimeBrokerBtn.Size = new System.Drawing.Size(83, 23);
            this._removePrimeBrokerBtn.TabIndex = 2;
            this._removePrimeBrokerBtn.Text = "&Remove";
            this._removePrimeBrokerBtn.UseVisualStyleBackColor = true;
            this._removePrimeBrokerBtn.Click += new System.EventHandler(this._removePrimeBrokerBtn_Click);
            // 
            // SelectedPrimeBroker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._removePrimeBrokerBtn);
            this.Controls.Add(this._selectedPrimeBrokerView);
            this.Controls.Add(this._selectedPrimeBrokerLbl);
            this.Name = "SelectedPrimeBroker";
            this.Size = new System.Drawing.Size(278, 421);
            this.Load += new System.EventHandler(this.SelectedPrimeBroker_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _selectedPrimeBrokerLbl;
        private System.Windows.Forms.ListView _selectedPrimeBrokerView;
        private System.Windows.Forms.Button _removePrimeBrokerBtn;
    }
}
