/*
 * Provides a Windows Forms control for choosing a firm and then one or more of its entities from
 * the trading system service, and reports each choice to the host through events. The firm list is
 * requested asynchronously as soon as the control is built. Choosing an entity type in the combo
 * box starts a second asynchronous request for that firm's entities. Both callbacks move back to
 * the UI thread before they touch any control, and a status message replaces the list contents
 * while a request is pending or has failed. The Beta or Prd delegates are picked by SystemType,
 * and the TSAPI7 registry flag switches between a fixed list of entity types and per-firm types
 * parsed from the firm list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talrotro.OfficeTools.Controls;
using NLog;
using Talrotro.Util;
using Talrotro.OfficeTools.TSFieldsSearchTool;

namespace Talrotro.OfficeTools.TSAPIWizard
{
	/// <summary>
	/// When a firm is picked, AddSelectedFirm is raised first, then ClearBooks, then
	/// AddSelectedTsType. Adding entities raises AddSelectedBooks or ReplaceSelectedBook first,
	/// then AddSelectedFirm, then AddSelectedTsType.
	/// </summary>
	public class BookSelector: UserControl
	{
		//add books button...
		public delegate void AddSelectedBooksHandler(string[] books);
		/// <summary>
		/// Receives the text of every selected list item. It is raised only when combo index 1 is
		/// selected, where the list allows multiple selection.
		/// </summary>
		public event AddSelectedBooksHandler AddSelectedBooks;

		//account combo box...
		public delegate void AddSelectedFirmHandler(string firm);
		/// <summary>
		/// Receives the firm label text as shown. Under TSAPI7 that text still carries the "price:
		/// " prefix.
		/// </summary>
		public event AddSelectedFirmHandler AddSelectedFirm;

		//type combo box
		public delegate void AddSelectedTsTypeHandler(string tsType);
		/// <summary>
		/// Receives the firm's TS type under TSAPI7, or "Trader" when the firm is not in the parsed
		/// list. Otherwise it receives "NoTSType".
		/// </summary>
		public event AddSelectedTsTypeHandler AddSelectedTsType;

		//type combo box --2nd combo box
		public delegate void AddSelectedBookTypeHandler(string bookType);
		/// <summary>
		/// Raised on every entity type change, including when the placeholder item is selected.
		/// </summary>
		public event AddSelectedBookTypeHandler AddSelectedBookType;

		//replace selected book
		public delegate void ReplaceSelectedBooksHandler(string book);
		/// <summary>
		/// Receives only the first selected item, for entity types that allow a single selection.
		/// </summary>
		public event ReplaceSelectedBooksHandler ReplaceSelectedBook;

		//replace selected group
		public delegate void ReplaceSelectedBookLblHandler(string bookLbl);
		/// <summary>
		/// Receives the caption describing how many entities the current type allows.
		/// </summary>
		public event ReplaceSelectedBookLblHandler ReplaceSelectedBookLbl;

		//add to tsMapPannel combobox
		public delegate void TsTypeAddedHandler(string priceNum, string tsType);
		/// <summary>
		/// Raised once for each firm parsed under TSAPI7. The key is "priceNumber: firmName", the
		/// same string shown in the label and in the picker.
		/// </summary>
		public event TsTypeAddedHandler TsTypeAdded;

		public delegate void ClearBooksHandler();
		/// <summary>
		/// Raised after the firm changes, so the host can drop entities chosen for the previous
		/// firm.
		/// </summary>
		public event ClearBooksHandler ClearBooks;

		private delegate void HelperDelegate(bool working);

		private Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Read once when the control is created. "Beta" selects the Beta delegates and any other
		/// value selects the Prd delegates.
		/// </summary>
		private string SystemType = ApiRegistrySettings.IsDisabledForPersistenceLibrary.Value ? RegistrySettings.TsapiSystem.Value.ToString() : PersistenceSettings.TsapiSystem.Value.ToString();

		/// <summary>
		/// Passed to every firm and entity request as the service timeout.
		/// </summary>
		private int timeoutInMillseconds = 35000; // 35 second

		public void BookSelectionEnabled(bool enabled)
		{
			_bookListView.Enabled = enabled;
			_addBooksBtn.Enabled = enabled;
		}

		/// <summary>
		/// Created in InitializeTSapiHandler; Dispose resets its providers.
		/// </summary>
		private TSAPI_PInvokeAdapter.TSAPIWizard_TSAPIPInvokeAdapter TSAPIPInvokeAdapterInstance;

		/// <summary>
		/// EndInvoke must be called on the same delegate instance that BeginInvoke used. This holds
		/// because SystemType never changes, so each callback checks it again to pick the matching
		/// delegate.
		/// </summary>
		private TSAPI_PInvokeAdapter.DotNet_GetEntitiesListDelegateBeta tsapiDelegateForEntitiesListBeta;
		private TSAPI_PInvokeAdapter.DotNet_GetFirmsListDelegateBeta tsapiDelegateForGetFirmListBeta;
		private TSAPI_PInvokeAdapter.DotNet_GetEntitiesListDelegatePrd tsapiDelegateForEntitiesListPrd;
		private TSAPI_PInvokeAdapter.DotNet_GetFirmsListDelegatePrd tsapiDelegateForGetFirmListPrd;

		/// <summary>
		/// Created only when the service returns more than one firm, which is also the only case in
		/// which the Change Firm button is shown.
		/// </summary>
		private FirmPickerForm firmPicker;
		private System.ComponentModel.IContainer components;

		private readonly string MSG_FIRM_LOADING = "Loading Firm...";
		private readonly string MSG_ENTITIES_LOADING = "Loading Entities...";
		private readonly string MSG_NOT_FOUND = "Data not found.";
		private readonly string MSG_TS_DOWN = "Trading System service unavailable (please retry).";

		private readonly string MSG_NO_FIRM_FOUND = "Firm not found - Trading System unavailable (please retry).";
		
		private static readonly NLog.Logger LOGGER = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Filled only under TSAPI7 and cleared on every firm-list load. It is searched by firm
		/// name to find the TS type, price number and entity types.
		/// </summary>
		private System.Collections.Generic.List<Firm> firms = new System.Collections.Generic.List<Firm>();
		
		public BookSelector ()
		{
			InitializeComponent();
			_changeFirmBtn.Hide();
			// With items present, this fires SelectedIndexChanged while the label still reads
			// "<Select Firm>", so the handler exits early. Under TSAPI7 the designer items are
			// then removed until the firm list supplies them.
			_bookTypeComboBox.SelectedIndex = 0;
			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				_bookTypeComboBox.Items.Clear();
			}
			// Must run before DoGetFirmRequest. Otherwise the delegates are null and no request is
			// started.
			InitializeTSapiHandler();
			DoGetFirmRequest ();
		}

		private void CleanupApiAdapter()
		{
			if (TSAPIPInvokeAdapterInstance != null)
			{
				TSAPIPInvokeAdapterInstance.DotNet_ResetTSAPIProviders();
			}
		}

		private void InitializeTSapiHandler()
		{
			// If the adapter cannot be created, the exception is only logged and the delegates
			// stay null, so later requests start nothing.
			try
			{
				TSAPIPInvokeAdapterInstance = new TSAPI_PInvokeAdapter.TSAPIWizard_TSAPIPInvokeAdapter();
				tsapiDelegateForEntitiesListBeta = TSAPIPInvokeAdapterInstance.DotNet_GetEntitiesListBeta;
				tsapiDelegateForGetFirmListBeta = TSAPIPInvokeAdapterInstance.DotNet_GetFirmsListBeta;
				tsapiDelegateForEntitiesListPrd = TSAPIPInvokeAdapterInstance.DotNet_GetEntitiesListPrd;
				tsapiDelegateForGetFirmListPrd = TSAPIPInvokeAdapterInstance.DotNet_GetFirmsListPrd;
			}
			catch (Exception e)
			{
				LOGGER.ErrorException("InitializeTSapiHandler Exception", e);
			}
		}

		public string SelectedFirmLabel
		{
			set
			{
				_firmLabel.Text = value;
			}
		}

		/// <summary>
		/// Matches the designer items. Element 0 is also used as the placeholder at the head of
		/// each TSAPI7 firm's type list.
		/// </summary>
		private static readonly string[] _tsapi6DefaultEntityTypes = new String[] { "<Select Entity Type>", "Trader/Account", "Department", "FirmwideMacro", "UserDefinedMacro", "Group" };

		/// <summary>
		/// Index 0 is always the placeholder entry.
		/// </summary>
		public int SelectedBookTypeComboBoxIndex
		{
			get
			{
				return _bookTypeComboBox.SelectedIndex;
			}
		}

		public string SelectedBookTypeComboBox
		{
			set
			{
				int idx = 0;

				bool itemFound = false;

				// Looks for an exact match, treating "Trader" as matching "Trader/Account". For
				// example, "Trader" against the default list stops at idx 1. Setting SelectedIndex
				// fires SelectedIndexChanged and can start an entity fetch.
				foreach (String item in _bookTypeComboBox.Items)
				{
					if (item == value)
					{
						itemFound = true;
						break;
					}
					else if (item == "Trader/Account" && value == "Trader")
					{
						itemFound = true;
						break;
					}

					idx++;
				}

				if (itemFound)
				{
					_bookTypeComboBox.SelectedIndex = idx;
				}
				else
				{
					// An unknown value replaces every item with that value alone, so the combo box
					// no longer offers the other types.
					_bookTypeComboBox.Items.Clear();
					_bookTypeComboBox.Items.Add(value);
					_bookTypeComboBox.SelectedIndex = 0;
				}
			}

		}

		/// <summary>
		/// The button is visible only when firmPicker exists. The rest of this handler repeats
		/// FirmDoubleClickEventHandler.
		/// </summary>
		private void _changeFirmButton_Click (object sender, EventArgs e)
		{
			//Select Firm and Entities
			if (firmPicker.ShowDialog() == DialogResult.OK)
			{
				_firmLabel.Text = firmPicker.SelectedFirm;

				if (AddSelectedFirm != null)
				{
					AddSelectedFirm(firmPicker.SelectedFirm);
				}
				string selTsType = "NoTSType";
				_bookListView.Items.Clear();
				if (TSAPIRegistryHelper.IsTSAPI7Enabled)
				{
					_bookTypeComboBox.Items.Clear();
					string selFirm = _firmLabel.Text;
					// Strips the "price: " prefix before looking the firm up by name. For example,
					// "12: Alpha" gives idx 2, and Remove(0, 4) leaves "Alpha".
					int idx = selFirm.IndexOf(": ");
					if (idx != -1)
					{
						selFirm = selFirm.Remove(0, idx + 2);
					}

					// The first firm with a matching name wins; "Trader" is used when none
					// matches.
					var selFirms = from f in firms where (f.FirmName == selFirm) select f.TSType; 
					if (selFirms != null && selFirms.Count() > 0)
					{
						selTsType =  selFirms.First();
					}
					else
					{
						selTsType = "Trader";
					}

					var entityTypesInFirm = from f in firms where  (f.FirmName == selFirm) select  f.EntityTypes;
					if (entityTypesInFirm != null && entityTypesInFirm.Count() > 0)
					{
						foreach (var type in entityTypesInFirm.First().ToList())
						{
							_bookTypeComboBox.Items.Add(type);
						}
					}
					else
					{
						_bookTypeComboBox.Items.Add("Trader");
					}
				}
				// Under TSAPI7 the Clear above resets the index to -1, so this always fires
				// SelectedIndexChanged. Otherwise it fires only if the index was not already 0.
				_bookTypeComboBox.SelectedIndex = 0;

				this.ClearBooks();

				if (AddSelectedTsType != null)
				{
					AddSelectedTsType(selTsType);
				}
			}
		}

		/// <summary>
		/// Subscribed to the picker's double-click event, so a firm chosen there gets the same
		/// handling as one chosen through the dialog.
		/// </summary>
		private void FirmDoubleClickEventHandler(string selectedFirm)
		{
			_firmLabel.Text = selectedFirm;

			if (AddSelectedFirm != null)
			{
				AddSelectedFirm(selectedFirm);
			}
			string selTsType = "NoTSType";
			_bookListView.Items.Clear();
			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				_bookTypeComboBox.Items.Clear();
				string selFirm = _firmLabel.Text;
				int idx = selFirm.IndexOf(": ");
				if (idx != -1)
				{
					selFirm = selFirm.Remove(0, idx + 2);
				}

				var selFirms = from f in firms where (f.FirmName == selFirm) select f.TSType;
				if (selFirms != null && selFirms.Count() > 0)
				{
					selTsType = selFirms.First();
				}
				else
				{
					selTsType = "Trader";
				}

				var entityTypesInFirm = from f in firms where (f.FirmName == selFirm) select f.EntityTypes;
				if (entityTypesInFirm != null && entityTypesInFirm.Count() > 0)
				{
					foreach (var type in entityTypesInFirm.First().ToList())
					{
						_bookTypeComboBox.Items.Add(type);
					}
				}
				else
				{
					_bookTypeComboBox.Items.Add("Trader");
				}
			}
			_bookTypeComboBox.SelectedIndex = 0;

			this.ClearBooks();

			if (AddSelectedTsType != null)
			{
				AddSelectedTsType(selTsType);
			}
		}

		/// <summary>
		/// Runs on every type change. It clears the list, reports the new type, and, for a real
		/// firm and a non-placeholder type, starts the entity request with the type's numeric code.
		/// </summary>
		private void _bookComboBox_SelectedIndexChanged (object sender, EventArgs e)
		{
			_bookListView.Enabled = true;
			_bookListView.Items.Clear();

			if (AddSelectedBookType != null)
			{
				AddSelectedBookType((string)_bookTypeComboBox.SelectedItem);
			}

			string firmIn = _firmLabel.Text;

			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				int idx = firmIn.IndexOf(": ");
				if (idx != -1)
				{
					firmIn = firmIn.Remove(0, idx + 2);
				}
			}

			// With no firm chosen there is nothing to fetch. The list stays empty and enabled.
			if (firmIn == "<Select Firm>" || String.IsNullOrEmpty(firmIn))
			{
				_addBooksBtn.Text = "&Add";
				return;
			}

			// PriceNumber is stored as a string and converted here. It stays 0 when no firms were
			// parsed, which is always the case without TSAPI7, or when no firm name matches.
			int priceNum = 0;
			if (firms.Count > 0)
			{
				var selFirms = from f in firms where (f.FirmName == firmIn) select f.PriceNumber;
				if (selFirms != null && selFirms.Count() > 0)
				{
					priceNum = System.Convert.ToInt32(selFirms.First());
				}
				else
				{
					priceNum = 0;
				}
			}

			if (_bookTypeComboBox.SelectedIndex == 0)
			{
				_addBooksBtn.Text = "&Add";
				return;
			}

			// Maps the type name to the code sent to the service. "Trader/Account" and "Trader"
			// both use 1, and only these two turn on multi-select and the "&Add" caption.
			switch ((string)_bookTypeComboBox.SelectedItem)
			{
				case "Trader/Account":
					_addBooksBtn.Text = "&Add";
					_bookListView.MultiSelect = true;
					DoEntitiesListRequest(firmIn,priceNum, 1);
					this.ReplaceSelectedBookLbl("Selected Entities (up to 10 entities allowed):");
					break;
				case "Department":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum,2);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "FirmwideMacro":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum, 3);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "UserDefinedMacro":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn,priceNum, 4);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "Group":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum, 5);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "Account":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum, 6);
					this.ReplaceSelectedBookLbl("Selected Entities (up to 10 entities allowed):");
					break;
				case "PrimeBroker":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum, 7);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "Strategy":
					_addBooksBtn.Text = "&Select";
					_bookListView.MultiSelect = false;
					DoEntitiesListRequest(firmIn, priceNum, 8);
					this.ReplaceSelectedBookLbl("Selected Entity (1 entity allowed):");
					break;
				case "Trader":
					_addBooksBtn.Text = "&Add";
					_bookListView.MultiSelect = true;
					DoEntitiesListRequest(firmIn, priceNum, 1);
					this.ReplaceSelectedBookLbl("Selected Entities (up to 10 entities allowed):");
					break;

				// Unknown type names start no request and leave the list empty.
				default:
					_addBooksBtn.Text = "&Add";
					LOGGER.Info("Not a Valid Book type to proceed");
					break;
			}
		}

		/// <summary>
		/// Starts an asynchronous entity fetch. The ref arguments of BeginInvoke are not filled in
		/// here; the results are read only through EndInvoke in EntitiesCallback.
		/// </summary>
		private void DoEntitiesListRequest(string firmIn, int priceNum, int entityTypeIn)
		{
			// The loading message disables the list and the Add button until a callback replaces
			// it.
			SetUserMsg(MSG_ENTITIES_LOADING);
			object entitiesListOut = new List<string>();
			object errorOut = new List<string>();

			try
			{
				AsyncCallback callback =EntitiesCallback;

				// The UI is disabled only after BeginInvoke. This still takes effect before any
				// result appears, because the callback must Invoke onto this UI thread, which
				// stays busy until this method returns.
				if (SystemType == "Beta")
				{
					if (null != tsapiDelegateForEntitiesListBeta)
					{
						tsapiDelegateForEntitiesListBeta.BeginInvoke(ref entitiesListOut, ref errorOut, firmIn, priceNum, entityTypeIn, timeoutInMillseconds, callback, tsapiDelegateForEntitiesListBeta);
					}
				}
				else
				{
					if (null != tsapiDelegateForEntitiesListPrd)
					{
						tsapiDelegateForEntitiesListPrd.BeginInvoke(ref entitiesListOut, ref errorOut, firmIn, priceNum, entityTypeIn, timeoutInMillseconds, callback, tsapiDelegateForEntitiesListPrd);
					}
				}

				//Disable Firm, BookType and BookList UI to allow only one data fetch
				EnabledEntityUI(false, Cursors.WaitCursor);
			}
			catch (Exception ex)
			{
				LOGGER.ErrorException("GetEntitiesListRequest Exceptions ", ex);
				SetUserMsg(MSG_TS_DOWN);
				EnabledEntityUI(false, Cursors.Default);
			}	
		}

		//callback for DoEntitiesListRequest
		private delegate void TsapiServiceCallbackDelegate(IAsyncResult result);

		/// <summary>
		/// Runs on a worker thread when the request completes, then re-enters itself on the UI
		/// thread to read the results and fill the list.
		/// </summary>
		private void EntitiesCallback(IAsyncResult result)
		{  
			if (InvokeRequired)
			{
				TsapiServiceCallbackDelegate callback = EntitiesCallback;
				try
				{
					// Invoke blocks the worker until the UI thread has run the callback. It throws
					// InvalidOperationException when the control's handle no longer exists.
					this.Invoke(callback, new object[] { result });
				}
				catch (InvalidOperationException)
				{
					// The page was closed before the answer came, so there is nothing to fill.
				}
				return;
			}

			try
			{
				ClearUserMsg();

				object entitiesListOut = new List<string>();
				object errorOut = new List<string>();
				bool bRet = false;

				// EndInvoke returns the service's ref outputs and rethrows any exception from the
				// call, which the catch below turns into the service-down message.
				if (SystemType == "Beta")
				{
					if (null != tsapiDelegateForEntitiesListBeta)
					{
						bRet = tsapiDelegateForEntitiesListBeta.EndInvoke(ref entitiesListOut, ref errorOut, result);
					}
				}
				else
				{
					if (null != tsapiDelegateForEntitiesListPrd)
					{
						bRet = tsapiDelegateForEntitiesListPrd.EndInvoke(ref entitiesListOut, ref errorOut, result);
					}
				}
				// A false return from the service shows "Data not found." and leaves the list and
				// Add button disabled. Under TSAPI7 the combo box stays usable, so another type
				// can still be chosen.
				if (bRet)
				{
					SetEntitiesList(entitiesListOut);
				}
				else
				{
					if (null != errorOut)
					{
						LOGGER.Error("EntitiesCallback   Error:{0}", errorOut.ToString());
						SetUserMsg(MSG_NOT_FOUND);
					}
					else
					{
						LOGGER.Warn("EntitiesCallback   Error:{0}", "");
						SetUserMsg(MSG_NOT_FOUND);
					}
					EnabledEntityUI(false, Cursors.Default);
				}
			}
			catch (Exception ex)
			{
				LOGGER.ErrorException("EntitiesCallback Exception", ex);
				SetUserMsg(MSG_TS_DOWN);
				EnabledEntityUI(false, Cursors.Default);
			}
		}

		//call tsapi to bring available firms, then populates the bookSelector component.
		public void DoGetFirmRequest()
		{
			// Called by the constructor and public for retries. Unlike the entity request, it
			// disables the UI before BeginInvoke, including the type combo box and the Change Firm
			// button.
			SetUserMsg(MSG_FIRM_LOADING);
			object firmsListOut = new List<string>();
			object errorOut = new List<string>();

			try
			{
				AsyncCallback callback = GetFirmCallback;
				//Disable Firm, BookType and BookList UI to allow only one data fetch
				EnabledFirmUI(false, Cursors.WaitCursor);

				if (SystemType == "Beta")
				{
					if (null != tsapiDelegateForGetFirmListBeta)
					{
						tsapiDelegateForGetFirmListBeta.BeginInvoke(ref firmsListOut, ref errorOut, timeoutInMillseconds, callback, tsapiDelegateForGetFirmListBeta);
					}
				}
				else
				{
					if (null != tsapiDelegateForGetFirmListPrd)
					{
						tsapiDelegateForGetFirmListPrd.BeginInvoke(ref firmsListOut, ref errorOut, timeoutInMillseconds, callback, tsapiDelegateForGetFirmListPrd);	
					}
				}
			}
			catch (Exception ex)
			{
				LOGGER.ErrorException("GetFirmRequest Exceptions ",ex);
				SetUserMsg(MSG_TS_DOWN);
				EnabledFirmUI(false, Cursors.Default);
			}
			
		}

		//callback for DoGetFirmRequest
		private void GetFirmCallback (IAsyncResult result)
		{
			// Uses the same worker-to-UI-thread hop as EntitiesCallback before touching any
			// control.
			if (InvokeRequired)
			{
				TsapiServiceCallbackDelegate callback = GetFirmCallback;
				try
				{
					this.Invoke(callback, new object[] { result });
				}
				catch (InvalidOperationException)
				{
					// The page was closed before the answer came, so there is nothing to fill.
				}
				return;
			}

			try
			{
				ClearUserMsg();
				object firmsListOut = new List<string>();
				object errorOut = new List<string>();
				bool bRet = false;

				if (SystemType == "Beta")
				{
					if (null != tsapiDelegateForGetFirmListBeta)
					{
						bRet = tsapiDelegateForGetFirmListBeta.EndInvoke(ref firmsListOut, ref errorOut, result);
					}
				}
				else
				{
					if (null != tsapiDelegateForGetFirmListPrd)
					{
						bRet = tsapiDelegateForGetFirmListPrd.EndInvoke(ref firmsListOut, ref errorOut, result);
					}
				}
				if (bRet)
				{
					GetFirmList(firmsListOut);
				}
				else
				{
					if (null != errorOut)
					{
						LOGGER.Error("GetFirmCallback  Error:{0} System Type: {1}", errorOut.ToString(), SystemType);
						SetUserMsg(MSG_NO_FIRM_FOUND);
					}
					else
					{
						LOGGER.Warn("GetFirmCallback   Error:{0} System Type: {1}", "", SystemType);
						SetUserMsg(MSG_NO_FIRM_FOUND);
					}

					EnabledFirmUI(false, Cursors.Default);
				}
			}
			catch (Exception ex)
			{
				LOGGER.ErrorException("GetFirmCallback Exception", ex);
				SetUserMsg(MSG_TS_DOWN);
				EnabledFirmUI(false, Cursors.Default);
			}
		}

		//Handle DoGetFirmRequest callback
		private void GetFirmList(object firmsListOut)
		{
			// Replaces any earlier firm list. The first entry becomes the selected firm, and a
			// picker is built when there is a choice.
			firms.Clear();

			if (firmsListOut != null)
			{
				// Conver object[] to string[] (Doesn't have to be but for display purpose)
				string[] retStr = null;

				#region // POC purpose: build a firms array contains Firm Number \t Firm Name \t TS Type
				// Without TSAPI7 the output is used as plain firm strings, and the entity types
				// are the fixed defaults. If the output is not a string array, retStr stays null
				// and the Length check below throws into GetFirmCallback's catch.
				if (!TSAPIRegistryHelper.IsTSAPI7Enabled)
				{
					retStr = firmsListOut as string[];
					_bookTypeComboBox.Items.Clear();
					_bookTypeComboBox.Items.AddRange(_tsapi6DefaultEntityTypes);

				}
				else
				{
					// Each entry is "price|name|types|tsType". For example,
					// "12|Alpha|Trader,Group|T1" yields firm "Alpha" with price "12", types
					// placeholder, Trader, Group, TS type "T1", and display text "12: Alpha".
					// Entries with fewer than four fields throw here.
					string[] values = (string[])firmsListOut;
					char[] fieldDelimiters = { '|' };
					char[] typeDelimiters = { ',' };
					TSAPIConfigurator.PriceNumToTSType.Clear();
					foreach (string s in values)
					{
						string[] items = s.Split(fieldDelimiters);
						string priceNumber = items[0];
						string firmName = items[1];

						List<string> entityTypes = new List<string>();
						entityTypes.Add(_tsapi6DefaultEntityTypes[0]);
						string[] types = items[2].Split(typeDelimiters);
						foreach (string type in types)
						{
							entityTypes.Add(type);
						}

						string tsType = items[3];
						firms.Add(new Firm(firmName, priceNumber, tsType, entityTypes, false));
						// Refilled from empty on every load.
						TSAPIConfigurator.PriceNumToTSType.Add(priceNumber + ": " + firmName, tsType);
						if (TsTypeAdded != null)
						{
							TsTypeAdded(priceNumber + ": " + firmName, tsType);
						}
					}

					var firmStrs = new List<string>();
					foreach (Firm f in firms)
					{
						firmStrs.Add(f.PriceNumber + ": " + f.FirmName);
					}

					retStr = firmStrs.ToArray();

					// The combo box starts with the first firm's types, because the first firm
					// becomes the label text below.
					if (firms.Count > 0)
					{
						_bookTypeComboBox.Items.Clear();
						_bookTypeComboBox.Items.AddRange(firms[0].EntityTypes.ToArray());
					}

				}
				#endregion

				_changeFirmBtn.Hide();

				if (retStr.Length != 0)
				{
					_firmLabel.Text = retStr[0].ToString();

					// The Change Firm button and picker appear only when there is more than one
					// firm. Any previous picker is disposed first.
					if (retStr.Length > 1)
					{
						_changeFirmBtn.Show();
						if (firmPicker != null)
							firmPicker.Dispose();
						firmPicker = new FirmPickerForm(retStr);
						firmPicker.FirmDoubleClickEvent += FirmDoubleClickEventHandler;
					}

					EnabledFirmUI(true, Cursors.Default);

					// Selecting index 0 fires SelectedIndexChanged if the index changed, which
					// reports the placeholder type and returns without fetching.
					if (_bookTypeComboBox.CanSelect && _bookTypeComboBox.Items != null && _bookTypeComboBox.Items.Count > 0)
					{
						_bookTypeComboBox.SelectedIndex = 0;
					}
				}
				else
				{
					//show no data found msg
					SetUserMsg(MSG_NO_FIRM_FOUND);
					EnabledFirmUI(false, Cursors.Default);
				}
			}
			else
			{
				SetUserMsg(MSG_NO_FIRM_FOUND);
				EnabledFirmUI(false, Cursors.Default);
			}
		}

		/// <summary>
		/// Used around the firm request. It also covers the Change Firm button and type combo box,
		/// which EnabledEntityUI leaves untouched.
		/// </summary>
		private void EnabledFirmUI(bool enabled, Cursor cursorType)
		{
			_addBooksBtn.Enabled = enabled;
			_changeFirmBtn.Enabled = enabled;
			_bookTypeComboBox.Enabled = enabled;
			_bookListView.Enabled = enabled;

			this.Cursor = cursorType;
		}

		private void EnabledEntityUI(bool enabled, Cursor cursorType)
		{
			_addBooksBtn.Enabled = enabled;
			_bookListView.Enabled = enabled;

			this.Cursor = cursorType;
		}

		/// <summary>
		/// Shows the message as the only list item and disables the list and the Add button, so the
		/// message cannot be selected and added as an entity.
		/// </summary>
		private void SetUserMsg(string msg)
		{
			_bookListView.Items.Clear();
			_bookListView.Items.Add(msg);
			_bookListView.Enabled = false;

			_addBooksBtn.Enabled = false;
		}

		/// <summary>
		/// Only clears the list and enables it. The Add button stays disabled until a successful
		/// result calls EnabledEntityUI.
		/// </summary>
		private void ClearUserMsg()
		{
			_bookListView.Items.Clear();
			_bookListView.Enabled = true;
		}

		//handle DoEntitiesListRequest callback
		private void SetEntitiesList(object entitiesListOut)
		{
			// Each element of the array must be a string; any other element type throws into
			// EntitiesCallback's catch. An empty array shows "Data not found."
			if (entitiesListOut != null)
			{
				var retStr = (System.Array)entitiesListOut;
				if (retStr.Length != 0)
				{
					foreach (string s in retStr)
					{
						_bookListView.Items.Add(s);
					}
					// Setting Sorting to Ascending sorts the items already added.
					_bookListView.Sorting = SortOrder.Ascending;
					EnabledEntityUI(true, Cursors.Default);
				}
				else
				{
					//show no data found msg
					SetUserMsg(MSG_NOT_FOUND);
					EnabledEntityUI(false, Cursors.Default);
				}

			}
			else
			{
				SetUserMsg(MSG_NOT_FOUND);
				EnabledEntityUI(false, Cursors.Default);
			}
		}

		/// <summary>
		/// Combo index 1 is the multi-select type under the default list, so its selection is
		/// added. Every other index replaces the single current entity and switches the caption to
		/// "&amp;Replace".
		/// </summary>
		private void AddBookBtn_Click (object sender, EventArgs e)
		{
			if (_bookTypeComboBox.SelectedIndex == 1)
			{
				//listbox
				NotifyAddSelectedBooks(_bookListView.SelectedItems);
			}
			else
			{
				//label
				NotifyReplaceSelectedBook(_bookListView.SelectedItems);
				
				if (_bookTypeComboBox.SelectedIndex == 0)
				{
					_addBooksBtn.Text = "&Add";
				}
				else
				{
					_addBooksBtn.Text = "&Replace";
				}
			}

			// Reports the label text as shown, including any "price: " prefix. The TS type is then
			// looked up by name, the same way the firm-change handlers do it.
			if (AddSelectedFirm != null)
			{
				AddSelectedFirm(_firmLabel.Text);
			}
			string selTsType = "NoTSType";
			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				string selFirm = _firmLabel.Text;
				int idx = selFirm.IndexOf(": ");
				if (idx != -1)
				{
					selFirm = selFirm.Remove(0, idx + 2);
				}

				var selFirms = from f in firms where (f.FirmName == selFirm) select f.TSType;
				if (selFirms != null && selFirms.Count() > 0)
				{
					selTsType = selFirms.First();
				}
				else
				{
					selTsType = "Trader";
				}
			}
			if (AddSelectedTsType != null)
			{
				AddSelectedTsType(selTsType);
			}
		}

		/// <summary>
		/// Builds the array in selection order. It is raised even when nothing is selected, giving
		/// an empty array.
		/// </summary>
		private void NotifyAddSelectedBooks (ListView.SelectedListViewItemCollection selection)
		{
			List<string> addedBooks = new List<string>();
			foreach (ListViewItem listItem in selection)
				addedBooks.Add(listItem.Text);

			if (AddSelectedBooks != null)
				AddSelectedBooks(addedBooks.ToArray());
		}
		
		private void MainPanel_Paint (object sender, PaintEventArgs e)
		{

		}

		private void _firmTextBox_TextChanged (object sender, EventArgs e)
		{
		}

		private void _firmTextBox_TextChanged ()
		{
		}

		private void _addIndexMemberButton_Click (object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Selects every list item, which under single-select keeps only one, then reports the
		/// selection and the firm as AddBookBtn_Click does.
		/// </summary>
		private void _addAllBooksBtn_Click (object sender, EventArgs e)
		{
			foreach (ListViewItem i in _bookListView.Items)
			{
				i.Selected = true;
			}
			NotifyAddSelectedBooks(_bookListView.SelectedItems);

			if (AddSelectedFirm != null)
			{
				AddSelectedFirm(_firmLabel.Text);
			}
			string selTsType = "NoTSType";
			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				string selFirm = _firmLabel.Text;
				int idx = selFirm.IndexOf(": ");
				if (idx != -1)
				{
					selFirm = selFirm.Remove(0, idx + 2);
				}

				var selFirms = from f in firms where (f.FirmName == selFirm) select f.TSType;
				if (selFirms != null && selFirms.Count() > 0)
				{
					selTsType = selFirms.First();
				}
				else
				{
					selTsType = "Trader";
				}
			}
			if (AddSelectedTsType != null)
			{
				AddSelectedTsType(selTsType);
			}
		}

		/// <summary>
		/// A double-click in the list follows the same path as the Add button.
		/// </summary>
		private void _bookListView_DoubleClick(object sender, EventArgs e)
		{
			if (_bookTypeComboBox.SelectedIndex == 1)
			{
				//listbox
				NotifyAddSelectedBooks(_bookListView.SelectedItems);
			}
			else
			{
				//label
				NotifyReplaceSelectedBook(_bookListView.SelectedItems);

				if (_bookTypeComboBox.SelectedIndex == 0)
				{
					_addBooksBtn.Text = "&Add";
				}
				else
				{
					_addBooksBtn.Text = "&Replace";
				}
			}

			if (AddSelectedFirm != null)
			{
				AddSelectedFirm(_firmLabel.Text);
			}
			string selTsType = "NoTSType";
			if (TSAPIRegistryHelper.IsTSAPI7Enabled)
			{
				string selFirm = _firmLabel.Text;
				int idx = selFirm.IndexOf(": ");
				if (idx != -1)
				{
					selFirm = selFirm.Remove(0, idx + 2);
				}

				var selFirms = from f in firms where (f.FirmName == selFirm) select f.TSType;
				if (selFirms != null && selFirms.Count() > 0)
				{
					selTsType = selFirms.First();
				}
				else
				{
					selTsType = "Trader";
				}
			}
			if (AddSelectedTsType != null)
			{
				AddSelectedTsType(selTsType);
			}
		}

		/// <summary>
		/// Does nothing when no item is selected.
		/// </summary>
		private void NotifyReplaceSelectedBook(ListView.SelectedListViewItemCollection selection)
		{
			if (ReplaceSelectedBook != null && selection.Count > 0)
				ReplaceSelectedBook(selection[0].Text);
		}

		private void _replaceBookBtn_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The adapter is reset even when disposing is false, and before the base control is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			CleanupApiAdapter();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the layout and wires SelectedIndexChanged, the list DoubleClick and the button
		/// Clicks. The combo box is seeded with the default entity types, which TSAPI7 later
		/// replaces.
		/// </summary>
		private void InitializeComponent()
		{
			this._bookSelectorPanel = new Talrotro.OfficeTools.Controls.SectionPanel();
			this._bookListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this._firmLabel = new System.Windows.Forms.Label();
			this._lblAvailableBooks = new System.Windows.Forms.Label();
			this._changeFirmBtn = new System.Windows.Forms.Button();
			this._selectedFirmLbl = new System.Windows.Forms.Label();
			this._bookTypeLbl = new System.Windows.Forms.Label();
			this._bookTypeComboBox = new System.Windows.Forms.ComboBox();
			this._addBooksBtn = new System.Windows.Forms.Button();
			this._bookSelectorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _bookSelectorPanel
			// 
			this._bookSelectorPanel.Controls.Add(this._bookListView);
			this._bookSelectorPanel.Controls.Add(this._firmLabel);
			this._bookSelectorPanel.Controls.Add(this._lblAvailableBooks);
			this._bookSelectorPanel.Controls.Add(this._changeFirmBtn);
			this._bookSelectorPanel.Controls.Add(this._selectedFirmLbl);
			this._bookSelectorPanel.Controls.Add(this._bookTypeLbl);
			this._bookSelectorPanel.Controls.Add(this._bookTypeComboBox);
			this._bookSelectorPanel.Controls.Add(this._addBooksBtn);
			this._bookSelectorPanel.Location = new System.Drawing.Point(0, 0);
			this._bookSelectorPanel.Name = "_bookSelectorPanel";
			this._bookSelectorPanel.Section = "Select Entities";
			this._bookSelectorPanel.Size = new System.Drawing.Size(348, 421);
			this._bookSelectorPanel.TabIndex = 0;
			this._bookSelectorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.MainPanel_Paint);
			// 
			// _bookListView
			// 
			this._bookListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this._bookListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._bookListView.HideSelection = false;
			this._bookListView.Location = new System.Drawing.Point(13, 91);
			this._bookListView.Name = "_bookListView";
			this._bookListView.Size = new System.Drawing.Size(320, 289);
			this._bookListView.TabIndex = 7;
			this._bookListView.UseCompatibleStateImageBehavior = false;
			this._bookListView.View = System.Windows.Forms.View.Details;
			this._bookListView.DoubleClick += new System.EventHandler(this._bookListView_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 299;
			// 
			// _firmLabel
			// 
			this._firmLabel.Location = new System.Drawing.Point(86, 20);
			this._firmLabel.Name = "_firmLabel";
			this._firmLabel.Size = new System.Drawing.Size(164, 20);
			this._firmLabel.TabIndex = 3;
			this._firmLabel.Text = "<Select Firm>";
			// 
			// _lblAvailableBooks
			// 
			this._lblAvailableBooks.AutoSize = true;
			this._lblAvailableBooks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._lblAvailableBooks.Location = new System.Drawing.Point(14, 76);
			this._lblAvailableBooks.Name = "_lblAvailableBooks";
			this._lblAvailableBooks.Size = new System.Drawing.Size(90, 13);
			this._lblAvailableBooks.TabIndex = 6;
			this._lblAvailableBooks.Text = "Available E&ntities:";
			// 
			// _changeFirmBtn
			// 
			this._changeFirmBtn.Location = new System.Drawing.Point(259, 18);
			this._changeFirmBtn.Name = "_changeFirmBtn";
			this._changeFirmBtn.Size = new System.Drawing.Size(83, 23);
			this._changeFirmBtn.TabIndex = 2;
			this._changeFirmBtn.Text = "&Change Firm";
			this._changeFirmBtn.UseVisualStyleBackColor = true;
			this._changeFirmBtn.Click += new System.EventHandler(this._changeFirmButton_Click);
			// 
			// _selectedFirmLbl
			// 
			this._selectedFirmLbl.AutoSize = true;
			this._selectedFirmLbl.Location = new System.Drawing.Point(15, 21);
			this._selectedFirmLbl.Name = "_selectedFirmLbl";
			this._selectedFirmLbl.Size = new System.Drawing.Size(74, 13);
			this._selectedFirmLbl.TabIndex = 1;
			this._selectedFirmLbl.Text = "Selected &Firm:";
			// 
			// _bookTypeLbl
			// 
			this._bookTypeLbl.AutoSize = true;
			this._bookTypeLbl.Location = new System.Drawing.Point(15, 47);
			this._bookTypeLbl.Name = "_bookTypeLbl";
			this._bookTypeLbl.Size = new System.Drawing.Size(63, 13);
			this._bookTypeLbl.TabIndex = 4;
			this._bookTypeLbl.Text = "Entity &Type:";
			// 
			// _bookTypeComboBox
			// 
			this._bookTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._bookTypeComboBox.FormattingEnabled = true;
			this._bookTypeComboBox.Items.AddRange(new object[] {
            "<Select Entity Type>",
            "Trader/Account",
            "Department",
            "FirmwideMacro",
            "UserDefinedMacro",
            "Group"});
			this._bookTypeComboBox.Location = new System.Drawing.Point(89, 43);
			this._bookTypeComboBox.Name = "_bookTypeComboBox";
			this._bookTypeComboBox.Size = new System.Drawing.Size(164, 21);
			this._bookTypeComboBox.TabIndex = 5;
			this._bookTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._bookComboBox_SelectedIndexChanged);
			// 
			// _addBooksBtn
			// 
			this._addBooksBtn.Location = new System.Drawing.Point(251, 387);
			this._addBooksBtn.Name = "_addBooksBtn";
			this._addBooksBtn.Size = new System.Drawing.Size(83, 23);
			this._addBooksBtn.TabIndex = 8;
			this._addBooksBtn.Text = "&Add";
			this._addBooksBtn.UseVisualStyleBackColor = true;
			this._addBooksBtn.Click += new System.EventHandler(this.AddBookBtn_Click);
			// 
			// BookSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._bookSelectorPanel);
			this.Name = "BookSelector";
			this.Size = new System.Drawing.Size(348, 421);
			this._bookSelectorPanel.ResumeLayout(false);
			this._bookSelectorPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		private SectionPanel _bookSelectorPanel;
		private Label _lblAvailableBooks;

		private Button _addBooksBtn;
		private Label _bookTypeLbl;
		private ComboBox _bookTypeComboBox;

		private Label _selectedFirmLbl;
		private Button _changeFirmBtn;
		/// <summary>
		/// Holds the current firm as displayed. Handlers read it back, stripping the "price: "
		/// prefix under TSAPI7, to find the firm in the parsed list.
		/// </summary>
		private Label _firmLabel;

		/// <summary>
		/// Shows either the fetched entities or a single status message from SetUserMsg.
		/// </summary>
		private ListView _bookListView;
		private ColumnHeader columnHeader1;
	}
}
