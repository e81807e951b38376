namespace Talrotro.OfficeTools.TSAPIWizard
{
    partial class SelectedStrategy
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
            this._selectedStrategyLbl = new System.Windows.Forms.Label();
            this._selectedStrategyView = new System.Windows.Forms.ListView();
            this._removeStrategyBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _selectedStrategyLbl
            // 
            this._selectedStrategyLbl.AutoSize = true;
            this._selectedStrategyLbl.Location = new System.Drawing.Point(0, 0);
            this._selectedStrategyLbl.Name = "_selectedStrategyLbl";
            this._selectedStrategyLbl.Size = new System.Drawing.Size(220, 13);
            this._selectedStrategyLbl.TabIndex = 4;
            this._selectedStrategyLbl.Text = "Selected Strategy ( Only 1 Strategy allowed ):";
            // 
            // _selectedStrategyView
            // 
            this._selectedStrategyView.Location = new System.Drawing.Point(3, 20);
            this._selectedStrategyView.Name = "_selectedStrategyView";
            this._selectedStrategyView.Size = new System.Drawing.Size(270, 361);
            this._selectedStrategyView.TabIndex = 1;
            this._selectedStrategyView.UseCompatibleStateImageBehavior = false;
            this._selectedStrategyView.View = System.Windows.Forms.View.List;
            // 
            // _removeStrategyBtn
            // 
            this._removeStrategyBtn.Location = new System.Drawing.Point(190, 387);
            this._removeStrategyBtn.Name = "_removeStrategyBtn";
            this._removeStrategyBtn.Size = new System.Drawing.Size(83, 23);
            this._removeStrategyBtn.TabIndex = 2;
            this._removeStrategyBtn.Text = "&Remove";
            this._removeStrategyBtn.UseVisualStyleBackColor = true;
            this._removeStrategyBtn.Click += new System.EventHandler(this._removeStrategyBtn_Click);
            // 
            // SelectedStrategy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._removeStrategyBtn);
            this.Controls.Add(this._selectedStrategyView);
            this.Controls.Add(this._selectedStrategyLbl);
            this.Name = "SelectedStrategy";
            this.Size = new System.Drawing.Size(278, 421);
            this.Load += new System.EventHandler(this.SelectedStrategies_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _selectedStrategyLbl;
        private System.Windows.Forms.ListView _selectedStrategyView;
        private System.Windows.Forms.Button _removeStrategyBtn;
    }
}
