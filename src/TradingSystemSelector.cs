namespace Talrotro.OfficeTools.TSAPIWizard{public class TradingSystemSelector : System.Windows.Forms.UserControl{private System.ComponentModel.IContainer components;public TradingSystemSelector(){InitializeComponent();}private void _productionRadioButton_CheckedChanged(object sender,System.EventArgs e){}protected override void Dispose(bool disposing){ if( disposing && (components != null)) {components.Dispose();}base.Dispose( disposing );}
#region Component Designer generated code

/// <summary> 
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent(){this._productionRadioButton=new System.Windows.Forms.RadioButton();this._betaRadioButton=new System.Windows.Forms.RadioButton();this._selectTradingSystemLbl=new System.Windows.Forms.Label();this.SuspendLayout();
// 
// _productionRadioButton
// 
this._productionRadioButton.AutoSize=true;this._productionRadioButton.Checked=true;this._productionRadioButton.Location=new System.Drawing.Point(38,35);this._productionRadioButton.Name="_productionRadioButton";this._productionRadioButton.Size=new System.Drawing.Size(76,17);this._productionRadioButton.TabIndex=1;this._productionRadioButton.TabStop=true;this._productionRadioButton.Text="&Production";this._productionRadioButton.UseVisualStyleBackColor=true;this._productionRadioButton.CheckedChanged+=new System.EventHandler(this._productionRadioButton_CheckedChanged);
// 
// _betaRadioButton
// 
this._betaRadioButton.AutoSize=true;this._betaRadioButton.Location=new System.Drawing.Point(38,73);this._betaRadioButton.Name="_betaRadioButton";this._betaRadioButton.Size=new System.Drawing.Size(47,17);this._betaRadioButton.TabIndex=2;this._betaRadioButton.Text="&Beta";this._betaRadioButton.UseVisualStyleBackColor=true;
// 
// _selectTradingSystemLbl
// 
this._selectTradingSystemLbl.AutoSize=true;this._selectTradingSystemLbl.Location=new System.Drawing.Point(3,10);this._selectTradingSystemLbl.Name="_selectTradingSystemLbl";this._selectTradingSystemLbl.Size=new System.Drawing.Size(116,13);this._selectTradingSystemLbl.TabIndex=3;this._selectTradingSystemLbl.Text="Select Trading System:";
// 
// TradingSystemSelector
// 
this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;this.Controls.Add(this._selectTradingSystemLbl);this.Controls.Add(this._productionRadioButton);this.Controls.Add(this._betaRadioButton);this.Name="TradingSystemSelector";this.Size=new System.Drawing.Size(329,140);this.ResumeLayout(false);this.PerformLayout();}private System.Windows.Forms.RadioButton _productionRadioButton;private System.Windows.Forms.RadioButton _betaRadioButton;private System.Windows.Forms.Label _selectTradingSystemLbl;
#endregion
}}
