namespace Talrotro.OfficeTools.TSAPIWizard{public class TradingSystemSelectorPage : System.Windows.Forms.UserControl{private System.ComponentModel.IContainer components;public TradingSystemSelectorPage(){InitializeComponent();}private void _tradingSystemSelector_Load(object sender,System.EventArgs e){}protected override void Dispose(bool disposing){if(disposing && (components != null)){components.Dispose();}base.Dispose(disposing);}
#region Component Designer generated code

/// <summary> 
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent(){this._selectTradingSystempleaseNoteLbl=new System.Windows.Forms.Label();this._tradingSystemSelector=new TradingSystemSelector();this.SuspendLayout();
// 
// _selectTradingSystempleaseNoteLbl
// 
this._selectTradingSystempleaseNoteLbl.AutoSize=true;this._selectTradingSystempleaseNoteLbl.Location=new System.Drawing.Point(3,121);this._selectTradingSystempleaseNoteLbl.Name="_selectTradingSystempleaseNoteLbl";this._selectTradingSystempleaseNoteLbl.Size=new System.Drawing.Size(612,13);this._selectTradingSystempleaseNoteLbl.TabIndex=2;this._selectTradingSystempleaseNoteLbl.Text="Please Note:  The above setting gets set the first time you run the wizard and can be modified in the \"Talrotro Options\" dialog.";
// 
// _tradingSystemSelector
// 
this._tradingSystemSelector.Location=new System.Drawing.Point(3,3);this._tradingSystemSelector.Name="_tradingSystemSelector";this._tradingSystemSelector.Size=new System.Drawing.Size(666,131);this._tradingSystemSelector.TabIndex=1;this._tradingSystemSelector.Load+=new System.EventHandler(this._tradingSystemSelector_Load);
// 
// TradingSystemSelectorPage
// 
this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;this.Controls.Add(this._selectTradingSystempleaseNoteLbl);this.Controls.Add(this._tradingSystemSelector);this.Name="TradingSystemSelectorPage";this.Size=new System.Drawing.Size(672,432);this.ResumeLayout(false);this.PerformLayout();}private System.Windows.Forms.Label _selectTradingSystempleaseNoteLbl;private TradingSystemSelector _tradingSystemSelector;
#endregion
}}
