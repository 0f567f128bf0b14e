/*
 * Runs the gateway setup screen on a Windows CE device, with three tabs for users, paired
 * Bluetooth devices and service settings, all kept as values under HKEY_LOCAL_MACHINE subkeys
 * named by the REG_ constants. After each write, the handler reloads the affected list or edit
 * fields from the registry, so what is shown is what was stored rather than what was typed.
 * Changes a background service must pick up are signalled by writing a short Unicode string to a
 * named point-to-point message queue. The user-online check then waits on a second queue for the
 * reply. Display text comes from an XML dictionary whose path and current language are read from
 * the settings key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Microsoft.Samples.Ipc;
using System.Threading;
using System.Xml;

namespace BelraLix
{
	/// <summary>
	/// Holds no state beyond its controls, the loaded dictionary and CurrentLang; every other value
	/// lives in the registry and is reread whenever a tab refreshes.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry paths relative to HKEY_LOCAL_MACHINE, each ending in a backslash so a subkey
		/// name can be appended directly, as the device and user loops do.
		/// </summary>
		public const string REG_M4AROOT = @"SOFTWARE\Jaldeto\Gateway\";
		public const string REG_M4ASETROOT = @"SOFTWARE\Jaldeto\Gateway\Settings\"; 
		public const string REG_M4ADEVROOT = @"SOFTWARE\Jaldeto\Gateway\BTDevices\M4Adevice\";
		public const string REG_AnDDEVROOT = @"SOFTWARE\Jaldeto\Gateway\BTDevices\AnDdevice\";
		public const string REG_M4AWEBROOT = @"SOFTWARE\Jaldeto\Gateway\WEB\"; 
		public const string REG_M4AUSERSROOT = @"SOFTWARE\Jaldeto\Gateway\Users\"; 
		public const string REG_M4ASTATROOT = @"SOFTWARE\Jaldeto\Gateway\Statistics\";
		/// <summary>
		/// Read timeout passed to WaitServiceAck for the online check; the queue timeout is in
		/// milliseconds, so the form waits up to 70 seconds for a reply.
		/// </summary>
		public const			int SERVICE_ACK_TIMEOUT=70000;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		/// <summary>
		/// Soft input panel, shown while a text or number field has focus through EnableSIP and
		/// DisableSIP.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel SIP;
		/// <summary>
		/// Loaded by InitializeDictionary and read only by GetTranslations; it is replaced on every
		/// language change.
		/// </summary>
		private XmlDocument DictionaryXML=null;
		private System.Windows.Forms.Button Settings_ApplayChangesButton;
		private System.Windows.Forms.NumericUpDown Settings_LogSpaceLimit;
		private System.Windows.Forms.Label label_LOG_space;
		private System.Windows.Forms.NumericUpDown Settings_XMLSpaceLimit;
		private System.Windows.Forms.Label label_Path_to_Log;
		private System.Windows.Forms.TextBox Settings_LogPath;
		private System.Windows.Forms.TextBox Settings_XMLPath;
		private System.Windows.Forms.Label label_XML_space;
		private System.Windows.Forms.Label label_Path_to_XML;
		private System.Windows.Forms.ComboBox Devices_Description;
		private System.Windows.Forms.TextBox Devices_BTAddr;
		private System.Windows.Forms.Button Devices_DelButton;
		private System.Windows.Forms.Button Devices_AddButton;
		private System.Windows.Forms.Label label_BT_addr;
		private System.Windows.Forms.ListBox Devices_DevList;
		private System.Windows.Forms.CheckBox Users_MultiUserEnabled;
		private System.Windows.Forms.Button Users_CheckOnline;
		private System.Windows.Forms.Button Users_ApplyChanges;
		private System.Windows.Forms.Button Users_AddButton;
		private System.Windows.Forms.Label label_Password;
		private System.Windows.Forms.TextBox Users_UserPassword;
		private System.Windows.Forms.TextBox Users_UserID;
		private System.Windows.Forms.TextBox Users_UserName;
		private System.Windows.Forms.Label label_User_ID;
		private System.Windows.Forms.TabControl MainTabControl;
		private System.Windows.Forms.Button Users_DeleteButton;
		private System.Windows.Forms.Label label_Device_type;
		private System.Windows.Forms.Label label_WEB_URL;
		private System.Windows.Forms.TextBox Settings_URL;
		private System.Windows.Forms.Button Users_UpdateButton;
		private System.Windows.Forms.Button Users_CheckButton;
		private System.Windows.Forms.CheckBox Settings_EnableUpdateTime;
		private System.Windows.Forms.Label Settings_LanguagaLabel;
		private System.Windows.Forms.ComboBox Settings_LanguageComboBox;
		private System.Windows.Forms.TabPage tabPage_Settings;
		private System.Windows.Forms.TabPage tabPage_Devices;
		private System.Windows.Forms.TabPage tabPage_Users;
		private System.Windows.Forms.Label label_User_name;
		private System.Windows.Forms.ListView Users_UserList;
		private System.Windows.Forms.ColumnHeader NameColumnHeader;
		private System.Windows.Forms.ColumnHeader IDColumnHeader;
		private System.Windows.Forms.Label Langlabel;
		/// <summary>
		/// Local element name of the active language inside the dictionary; InitializeDictionary
		/// sets it to "ENG" when loading fails, which also hides Langlabel.
		/// </summary>
		private string CurrentLang="";


		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The dictionary must load after InitializeComponent, because it fills the language
			// combo box, and before TranslateComponent, which reads it.
			InitializeDictionary();
			TranslateComponent();

			RegistryKey RootKey = Registry.LocalMachine;
			// Modify Users tab
			RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT,false);
			// GetValue with a default of 0 means a missing value counts as off; an existing value
			// must be a DWORD or the int cast throws.
			int ExtUserMode = (int)RootKey.GetValue("ExtendedUserMode",0);
			if(ExtUserMode==1)
			{
				int MultiUserMode=(int)RootKey.GetValue("MultiUserMode",0);
				// Setting Checked to true raises CheckedChanged, which shows the multi-user
				// controls and writes the same value back; false leaves the designer's single-user
				// layout untouched.
				Users_MultiUserEnabled.Checked=(MultiUserMode==0)?false:true;
			}
			else
			{
				// Without extended mode the check box stays unchecked and hidden, so
				// UpdateUserEdits always takes the single-user path that reads values straight
				// from the users key.
				Users_MultiUserEnabled.Enabled=false;
				Users_MultiUserEnabled.Visible=false;
				Users_MultiUserEnabled.Checked=false;
			}
			RootKey.Close();
			UpdateUserListBox();
			UpdateUserEdits("");

			//Modify Devices tab
			UpdateDevicesListBox();
			// Preselects the first designer entry, so a device added without touching the box gets
			// that type.
			Devices_Description.Text=Devices_Description.Items[0].ToString();

			//Modify Settings tab
			UpdateSettindsEdits();
		}

		/// <summary>
		/// Walks the control tree depth first, translating children before their parent; a control
		/// with no dictionary entry keeps its designer text because GetTranslations returns "".
		/// </summary>
		private void TranslateControl(Control.ControlCollection controls)
		{
			foreach(Control ctrl in controls)
			{
				if (ctrl.Controls.Count>0)TranslateControl(ctrl.Controls);
				string Text=GetTranslations(ctrl.Name);
				if(Text!="")ctrl.Text=Text;
			}
			this.Text=GetTranslations("MainForm");
			// ListView columns are not in any Controls collection, so their captions are looked up
			// by the header field names.
			Users_UserList.Columns[0].Text=GetTranslations("NameColumnHeader");
			Users_UserList.Columns[1].Text=GetTranslations("IDColumnHeader");
			Langlabel.Visible=(CurrentLang=="ENG")?(false):(true);
		}

		private void TranslateComponent()
		{
			TranslateControl(this.Controls);
		}




		/// <summary>
		/// Fire-and-forget notice to the service; any failure is swallowed, so the caller cannot
		/// tell whether the service was told.
		/// </summary>
		private void SendServiceCmd(string NotifyType)
		{
			try
			{
				IntPtr CommandHandle = PointToPointMessageQueueHelper.CreateMessageQueue(@"A77FF455-D023-42be-9CE5-3B0AE3C01CCD", false);
				// The byte count is two bytes per UTF-16 character plus one; "UpdateUserInfo" (14
				// characters) is sent as 29.
				PointToPointMessageQueueHelper.WriteMessageQueue(CommandHandle, System.Text.UnicodeEncoding.Unicode.GetBytes(NotifyType), NotifyType.Length*2 + 1);
				PointToPointMessageQueueHelper.CloseMessageQueue(CommandHandle);
			}
			catch(Exception Err)
			{
			}
		}

		/// <summary>
		/// Blocks on the reply queue for up to Timeout and returns the decoded reply, the sentinel
		/// "&lt;/ServiceTimeout&gt;" when nothing arrived, or text starting "&lt;FatalExeption&gt;"
		/// when the queue calls throw; callers test for exactly these strings.
		/// </summary>
		private string WaitServiceAck(int Timeout)
		{
			string Ack;
			int MessageLength;
			byte[] message = new byte[1024*8];
			
			// The tabs are disabled for the whole wait and re-enabled on every path, because both
			// failures are caught inside.
			MainTabControl.Enabled=false;
			try
			{
				IntPtr ServiceACKHandle = PointToPointMessageQueueHelper.CreateMessageQueue(@"D0991A22-5A35-43a4-8FC8-AFC8868F5F70", true);
				bool result = PointToPointMessageQueueHelper.ReadMessageQueue(ServiceACKHandle,message, Timeout, out MessageLength);
				if (result) 
				{
					// Only the MessageLength bytes actually received are decoded, at most the 8 KB
					// buffer.
					Ack=System.Text.UnicodeEncoding.Unicode.GetString(message,0,MessageLength);
				}
				else
				{
					Ack="</ServiceTimeout>";
				}
				PointToPointMessageQueueHelper.CloseMessageQueue(ServiceACKHandle);
			}
			catch(Exception Err)
			{
				Ack="<FatalExeption>"+Err.ToString()+@"/FatalExeption";
			}
			MainTabControl.Enabled=true;
			return Ack;
		}

/**********************************************/

		private void UpdateDevicesListBox()
		{
			// Rebuilds the list from both device roots, each entry shown as "BTAddr  Desc" with
			// two spaces; Devices_DelButton_Click matches the selection against this exact format,
			// so the two must change together.
			Devices_DevList.Items.Clear();
			RegistryKey RootKey = Registry.LocalMachine;
			// Both device roots must exist; OpenSubKey returns null for a missing key and the next
			// call throws.
			RootKey = RootKey.OpenSubKey(REG_M4ADEVROOT);
			string[] SubKeysNames = RootKey.GetSubKeyNames();
			RegistryKey KeyName;
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_M4ADEVROOT+strSubKeyName);
				string DeviceInfo=KeyName.GetValue("BTAddr")+"  "+KeyName.GetValue("Desc");
				Devices_DevList.Items.Add(DeviceInfo);
				KeyName.Close();
			}
			RootKey.Close();
			
			RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_AnDDEVROOT);
			SubKeysNames = RootKey.GetSubKeyNames();
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_AnDDEVROOT+strSubKeyName);
				string DeviceInfo=KeyName.GetValue("BTAddr")+"  "+KeyName.GetValue("Desc");
				Devices_DevList.Items.Add(DeviceInfo);
				KeyName.Close();
			}
			RootKey.Close();
		}

/**********************************************/

		private void SIP_EnabledChanged(object sender, System.EventArgs e)
		{
		}

		private void label_BT_addr_ParentChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Wired to GotFocus of each editable field, paired with DisableSIP on LostFocus.
		/// </summary>
		private void EnableSIP(object sender, System.EventArgs e)
		{
			SIP.Enabled=true;
		}

		private void DisableSIP(object sender, System.EventArgs e)
		{
			SIP.Enabled=false;
		}

		/// <summary>
		/// Removes the key and all its subkeys; any error, such as the key already being gone, is
		/// ignored. Callers close their own handles on that key first.
		/// </summary>
		private void GALRINORDeleteRegKey(string KeyName)
		{
			try
			{
				RegistryKey RootKey = Registry.LocalMachine;
				RootKey.DeleteSubKeyTree(KeyName);
			}
			catch(Exception Err)
			{
			}
		}

		/// <summary>
		/// Compares addresses numerically across both device roots, so "7808156af" and
		/// "0007808156AF" count as the same device. A stored BTAddr that is not hex throws, which
		/// the caller reports as an incorrect address.
		/// </summary>
		private bool CheckDeviceExist(Int64 BTAddr)
		{
			bool DeviceAlreadyExist=false;
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4ADEVROOT);
			string[] SubKeysNames = RootKey.GetSubKeyNames();
			RegistryKey KeyName;
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_M4ADEVROOT+strSubKeyName);
				string DevAddr=(string)KeyName.GetValue("BTAddr");
				Int64 DevBTAddr=Int64.Parse(DevAddr,System.Globalization.NumberStyles.HexNumber);
				KeyName.Close();
				if(DevBTAddr==BTAddr)
				{
					DeviceAlreadyExist=true;
				}
			}
			RootKey.Close();

			RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_AnDDEVROOT);
			SubKeysNames = RootKey.GetSubKeyNames();
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_AnDDEVROOT+strSubKeyName);
				string DevAddr=(string)KeyName.GetValue("BTAddr");
				Int64 DevBTAddr=Int64.Parse(DevAddr,System.Globalization.NumberStyles.HexNumber);
				KeyName.Close();
				if(DevBTAddr==BTAddr)
				{
					DeviceAlreadyExist=true;
				}
			}
			RootKey.Close();
			return DeviceAlreadyExist;
		}

		private void Devices_AddButton_Click(object sender, System.EventArgs e)
		{
			string BTAddr;
			Int64 BTAddrInt64;
			try
			{
				// Parses the typed text as hex; "7808156af" becomes 0x7808156AF. Non-hex input
				// lands in the catch and aborts the add.
				BTAddrInt64=Int64.Parse(Devices_BTAddr.Text,System.Globalization.NumberStyles.HexNumber);
				if(CheckDeviceExist(BTAddrInt64))
				{
					MessageBox.Show(GetTranslations("Dev_addr_already_exist"));
					return;
				}
			}
			catch(Exception Err)
			{
				MessageBox.Show(GetTranslations("Incorrect_Bluetooth_address"));
				return;
			}
			// Normalises to uppercase hex left-padded to 12 digits, so 0x7808156AF is stored as
			// "0007808156AF" under subkey "Device0007808156AF". Longer values are kept unpadded.
			BTAddr=String.Format("{0:X}", BTAddrInt64);
			BTAddr = BTAddr.PadLeft(12,'0');
			RegistryKey RootKey,KeyName;
			// Any type text containing "GALRINOR" goes under the GALRINOR root with its PIN; every
			// other type goes under the A&D root.
			if(Devices_Description.Text.IndexOf("GALRINOR")!=-1)
			{
				RootKey = Registry.LocalMachine;
				RootKey = RootKey.OpenSubKey(REG_M4ADEVROOT,true);
				KeyName = RootKey.CreateSubKey("Device"+BTAddr);
				// Each root gets its own fixed PIN value; the user cannot set one here.
				KeyName.SetValue("PIN","1234");
			}
			else
			{
				RootKey = Registry.LocalMachine;
				RootKey = RootKey.OpenSubKey(REG_AnDDEVROOT,true);
				KeyName = RootKey.CreateSubKey("Device"+BTAddr);
				KeyName.SetValue("PIN","PW WMAP2");
			}
			// The normalised address, not the typed text, is stored, so the list and later
			// duplicate checks see one form.
			KeyName.SetValue("BTAddr",BTAddr);
			KeyName.SetValue("Desc",Devices_Description.Text);
			KeyName.Close();
			RootKey.Close();
			UpdateDevicesListBox();
			// The service is notified only after the registry write and list refresh, so it reads
			// the new entry.
			SendServiceCmd(@"<UpdateDeviceInfo>");
		}

		private void Devices_DelButton_Click(object sender, System.EventArgs e)
		{
			// Without a selection nothing is deleted; a selection that matches no key is ignored
			// silently.
			if(Devices_DevList.SelectedItem==null)
			{
				MessageBox.Show(GetTranslations("Please_select_device"));
				return;
			}
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4ADEVROOT);
			string[] SubKeysNames = RootKey.GetSubKeyNames();
			RegistryKey KeyName;
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_M4ADEVROOT+strSubKeyName);
				string DeviceInfo=KeyName.GetValue("BTAddr")+"  "+KeyName.GetValue("Desc");
				// The first key whose "BTAddr  Desc" text equals the selected item is deleted,
				// searching the REG_M4ADEVROOT root before REG_AnDDEVROOT.
				if(Devices_DevList.SelectedItem.ToString()==DeviceInfo)
				{
					// Both handles are closed before the subtree delete, then the list is rebuilt
					// and the service told.
					RootKey.Close();
					KeyName.Close();
					GALRINORDeleteRegKey(REG_M4ADEVROOT+strSubKeyName);
					UpdateDevicesListBox();
					SendServiceCmd(@"<UpdateDeviceInfo>");
					return;
				}
				KeyName.Close();
			}
			RootKey.Close();
			
			RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_AnDDEVROOT);
			SubKeysNames = RootKey.GetSubKeyNames();
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_AnDDEVROOT+strSubKeyName);
				string DeviceInfo=KeyName.GetValue("BTAddr")+"  "+KeyName.GetValue("Desc");
				if(Devices_DevList.SelectedItem.ToString()==DeviceInfo)
				{
					RootKey.Close();
					KeyName.Close();
					GALRINORDeleteRegKey(REG_AnDDEVROOT+strSubKeyName);
					UpdateDevicesListBox();
					SendServiceCmd(@"<UpdateDeviceInfo>");
					return;
				}
				KeyName.Close();
			}
			RootKey.Close();
		}

/**********************************************/

		private void UpdateUserListBox()
		{
			// Lists every subkey of the users key as name plus ID, whatever the mode; in
			// single-user mode the list is simply hidden. Each subkey must hold UserName and
			// UserID, or ToString on the missing value throws.
			Users_UserList.Items.Clear();
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT);
			string[] SubKeysNames = RootKey.GetSubKeyNames();
			RegistryKey KeyName;
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_M4AUSERSROOT+strSubKeyName);
				Users_UserList.View = View.Details;
				ListViewItem Item=new ListViewItem(KeyName.GetValue("UserName").ToString());
				Item.SubItems.Add(KeyName.GetValue("UserID").ToString());
				Users_UserList.Items.Add(Item);
				

				KeyName.Close();
			}
			RootKey.Close();
		}

		private void UpdateUserEdits(string UserProp)
		{
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT);
			// In single-user mode the values sit directly on the users key and UserProp is
			// ignored.
			if(Users_MultiUserEnabled.Checked==false)
			{
				ShowUserInfo(RootKey);
			}
			else
			{
				// An empty UserProp clears the fields, which is how callers reset the edit area
				// after a change.
				if(UserProp=="")
				{
					Users_UserName.Text="";
					Users_UserID.Text="";
					Users_UserPassword.Text="";
					RootKey.Close();
					return;
				}
				string[] SubKeysNames = RootKey.GetSubKeyNames();
				RegistryKey KeyName;
				foreach (string strSubKeyName in SubKeysNames) 
				{
					KeyName = Registry.LocalMachine;
					KeyName = KeyName.OpenSubKey(REG_M4AUSERSROOT+strSubKeyName);
					// Rebuilds the same key GetSelectedUserProp produces: the ID padded to 8
					// characters, then the name. ID "42" with name "Desk" gives "42      Desk"; an
					// ID of 8 or more characters is not padded.
					string TempUserProp=KeyName.GetValue("UserID").ToString().PadRight(8)+KeyName.GetValue("UserName");
					if(TempUserProp==UserProp)
					{
						ShowUserInfo(KeyName);
						KeyName.Close();
						break;
					}
					KeyName.Close();
				}
			}
			RootKey.Close();
		}

		private void ShowUserInfo(RegistryKey UserKey)
		{
			// All values are read before a field is set: Users_TextChanged opens and closes the same
			// keys, and under Mono closing a key empties every other open RegistryKey of it.
			string UserName=UserKey.GetValue("UserName").ToString();
			string UserID=UserKey.GetValue("UserID").ToString();
			string UserPassword=UserKey.GetValue("UserPassword").ToString();
			Users_UserName.Text=UserName;
			Users_UserID.Text=UserID;
			Users_UserPassword.Text=UserPassword;
		}

		/// <summary>
		/// Exact, case-sensitive match of the ID with no trimming: against every user subkey in
		/// multi-user mode, or against the single UserID on the users key otherwise.
		/// </summary>
		private bool IsUserIDExist(string UserID)
		{
			bool IsExist=false;
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT);
			if(Users_MultiUserEnabled.Checked==true)
			{
				string[] SubKeysNames = RootKey.GetSubKeyNames();
				RegistryKey KeyName;
				foreach (string strSubKeyName in SubKeysNames) 
				{
					KeyName = Registry.LocalMachine;
					KeyName = KeyName.OpenSubKey(REG_M4AUSERSROOT+strSubKeyName);
					string TempUserID=KeyName.GetValue("UserID").ToString();
					KeyName.Close();
					if(UserID==TempUserID)
					{
						IsExist=true;
						break;
					}
				}
			}
			else
			{
				string TempUserID=RootKey.GetValue("UserID").ToString();
				if(UserID==TempUserID)
				{
					IsExist=true;
				}
			}
			RootKey.Close();
			return IsExist;
		}
	
		private void AddUser()
		{
			RegistryKey RootKey = Registry.LocalMachine;
			RegistryKey UsersKey = null;
			try
			{
				// UsersKey keeps the parent handle while RootKey moves on to the new subkey, so
				// the finally block can close both.
				RootKey = UsersKey = RootKey.OpenSubKey(REG_M4AUSERSROOT,true);
				// CreateSubKey opens an existing key, so adding an ID that is already stored
				// overwrites it; Users_AddButton_Click checks for that first.
				RootKey = RootKey.CreateSubKey("User_"+Users_UserID.Text);
				RootKey.SetValue("UserName",Users_UserName.Text);
				RootKey.SetValue("UserID",Users_UserID.Text);
				RootKey.SetValue("UserPassword",Users_UserPassword.Text);
				// New users start with empty login, logout and web key values.
				RootKey.SetValue("LoginTime","");
				RootKey.SetValue("LogoutTime","");
				RootKey.SetValue("WebKey","");
			}
			catch(Exception Err)
			{
				MessageBox.Show(GetTranslations("Cannot_add_new_user_because")+Err.ToString());
			}
			finally
			{
				RootKey.Close();
				if(UsersKey!=null)UsersKey.Close();
			}
		}

		/// <summary>
		/// Single-user save: writes straight onto the users key and clears WebKey, leaving the
		/// login and logout times as they were.
		/// </summary>
		private void ChangeUserInfo()
		{
			RegistryKey RootKey = Registry.LocalMachine;
			try
			{
				RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT,true);
				RootKey.SetValue("UserName",Users_UserName.Text);
				RootKey.SetValue("UserID",Users_UserID.Text);
				RootKey.SetValue("UserPassword",Users_UserPassword.Text);
				RootKey.SetValue("WebKey","");
			}
			catch(Exception Err)
			{
				MessageBox.Show(GetTranslations("Cannot_change_user_info")+Err.ToString());
			}
			finally
			{
				RootKey.Close();
			}
			
		}
	
		private void DeleteUser(string UserProp)
		{
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT);
			string[] SubKeysNames = RootKey.GetSubKeyNames();
			RegistryKey KeyName;
			foreach (string strSubKeyName in SubKeysNames) 
			{
				KeyName = Registry.LocalMachine;
				KeyName = KeyName.OpenSubKey(REG_M4AUSERSROOT+strSubKeyName,true);
				// Same ID-padded-to-8-plus-name key as UpdateUserEdits; since the padded ID is at
				// least 8 characters, an empty UserProp never matches and nothing is deleted.
				string TempUserProp=KeyName.GetValue("UserID").ToString().PadRight(8)+KeyName.GetValue("UserName");
				if(TempUserProp==UserProp)
				{
					RootKey.Close();
					KeyName.Close();
					GALRINORDeleteRegKey(REG_M4AUSERSROOT+strSubKeyName);
					break;
				}
				KeyName.Close();
			}
			RootKey.Close();
			
		}
	
		/// <summary>
		/// Builds the lookup key from the selected list row, with the ID from subitem 1 and the
		/// name from the row text. With several rows selected the last wins; with none, or on any
		/// error, it returns "".
		/// </summary>
		private string GetSelectedUserProp()
		{
			ListView.SelectedIndexCollection SelIndexColl=this.Users_UserList.SelectedIndices;
			string SelUserProp="";
			try
			{
				foreach(int ItemInd in SelIndexColl)
				{
					SelUserProp=this.Users_UserList.Items[ItemInd].SubItems[1].Text.PadRight(8)+this.Users_UserList.Items[ItemInd].Text;
				}
			}
			catch(Exception Err)
			{
			}
			return SelUserProp;
		}

		private void Users_UserList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each selection reloads the fields from the registry rather than from the list row,
			// so the password is shown too.
			UpdateUserEdits(GetSelectedUserProp());
		}

		private void Users_UserList_VisibleChanged(object sender, System.EventArgs e)
		{
			// Mono puts a list's column headers on top only while the list is shown, so a list laid
			// out on a hidden tab, as the language switch does, is laid out again when it shows.
			Users_UserList.BeginUpdate();
			Users_UserList.EndUpdate();
		}

		private void Users_MultiUserEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			// Multi-user mode shows the list and the Add, Delete, Update and Check buttons;
			// single-user mode shows only Update and Check for the one stored user.
			if(this.Users_MultiUserEnabled.Checked==true)
			{
				Users_UserList.Visible=true;
				Users_AddButton.Visible=true;
				Users_DeleteButton.Visible=true;
				Users_ApplyChanges.Visible=false;
				Users_CheckOnline.Visible=false;
				Users_UpdateButton.Visible=true;
				Users_CheckButton.Visible=true;
			}
			else
			{
				Users_UserList.Visible=false;
				Users_AddButton.Visible=false;
				Users_DeleteButton.Visible=false;
				Users_ApplyChanges.Visible=true;
				Users_CheckOnline.Visible=true;
				Users_UpdateButton.Visible=false;
				Users_CheckButton.Visible=false;
			}
			RegistryKey RootKey = Registry.LocalMachine;
			try
			{
				RootKey = RootKey.OpenSubKey(REG_M4AUSERSROOT,true);
				// A bool written as DWORD is stored as 1 or 0, which the constructor reads back as
				// the check box state.
				RootKey.SetValue("MultiUserMode",this.Users_MultiUserEnabled.Checked,RegistryValueKind.DWord);
			}
			catch(Exception Err)
			{
				MessageBox.Show(GetTranslations("Cannot_change_user_mode")+Err.ToString());
			}
			finally
			{
				RootKey.Close();
			}
			UpdateUserListBox();
			UpdateUserEdits("");
		}

		private void Users_AddButton_Click(object sender, System.EventArgs e)
		{
			// Duplicate IDs are refused using the same mode-dependent check as IsUserIDExist.
			if(IsUserIDExist(Users_UserID.Text))
			{
				MessageBox.Show(GetTranslations("User_ID_already_exist"));
				return;
			}
			AddUser();
			UpdateUserListBox();
			UpdateUserEdits("");
		}

		private void Users_DeleteButton_Click(object sender, System.EventArgs e)
		{
			// Deletes the selected row, not the ID typed in the field.
			DeleteUser(GetSelectedUserProp());
			UpdateUserListBox();
			UpdateUserEdits("");
		}

		private void Users_ApplyChanges_Click(object sender, System.EventArgs e)
		{
			// Writes the single user, reloads the fields and then notifies the service.
			ChangeUserInfo();
			UpdateUserEdits("");
			SendServiceCmd("UpdateUserInfo");
			// Called directly because reloading may leave the text unchanged, in which case
			// TextChanged would not fire and the button states would not be re-evaluated.
			Users_TextChanged(sender,e);
		}

/**********************************************/

		private void UpdateSettindsEdits()
		{
			// SpaceLimit values are stored as 1024 times the number shown: 4096000 shows as 4000.
			// The quotient must fit the control's range (XML 100–10000, log 1000–20000), or the
			// Value setter throws ArgumentOutOfRangeException.
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4ASETROOT);
			Settings_XMLPath.Text=RootKey.GetValue("XMLFilePath").ToString();
			Settings_LogPath.Text=RootKey.GetValue("LogFilePath").ToString();
			// A missing limit keeps the one shown.
			int XMLFileSpaceLimit=(int)RootKey.GetValue("XMLFileSpaceLimit",(int)Settings_XMLSpaceLimit.Value*1024);
			int LogFileSpaceLimit=(int)RootKey.GetValue("LogFileSpaceLimit",(int)Settings_LogSpaceLimit.Value*1024);
			Settings_XMLSpaceLimit.Value=XMLFileSpaceLimit/1024;
			Settings_LogSpaceLimit.Value=LogFileSpaceLimit/1024;
			// Only a stored 1 checks the box; any other DWORD leaves it clear.
			Settings_EnableUpdateTime.Checked=((int)RootKey.GetValue("EnableUpdateSystemTime",0)==1)?(true):(false);
			RootKey.Close();

			RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AWEBROOT);
			Settings_URL.Text=RootKey.GetValue("URL").ToString();
			RootKey.Close();
		}

		private void UpdateSettinds()
		{
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4ASETROOT,true);
			RootKey.SetValue("XMLFilePath",Settings_XMLPath.Text);
			RootKey.SetValue("LogFilePath",Settings_LogPath.Text);
			// The shown number times 1024 is stored as a DWORD, so 500 is written as 512000.
			RootKey.SetValue("XMLFileSpaceLimit",Settings_XMLSpaceLimit.Value*1024,RegistryValueKind.DWord);
			RootKey.SetValue("LogFileSpaceLimit",Settings_LogSpaceLimit.Value*1024,RegistryValueKind.DWord);
			RootKey.SetValue("EnableUpdateSystemTime",this.Settings_EnableUpdateTime.Checked,RegistryValueKind.DWord);
			RootKey.Close();

			RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4AWEBROOT,true);
			RootKey.SetValue("URL",Settings_URL.Text);
			RootKey.Close();


		}



		private void Settings_ApplayChangesButton_Click(object sender, System.EventArgs e)
		{
			UpdateSettinds();
			// Reloading after the write shows what was actually stored before the language change
			// re-translates the form.
			UpdateSettindsEdits();
			UpdateLanguage();
		}






/**********************************************/

		private void button1_Click(object sender, System.EventArgs e)
		{
			SendServiceCmd("UpdateDeviceInfo");
		}

		private void Users_UpdateButton_Click(object sender, System.EventArgs e)
		{
			// The typed values are saved first because the delete and list refresh can replace the
			// edit fields before AddUser reads them.
			string UserName=Users_UserName.Text;
			string UserID=Users_UserID.Text;
			string UserPass=Users_UserPassword.Text;
			DeleteUser(GetSelectedUserProp());
			UpdateUserListBox();
			Users_UserName.Text=UserName;
			Users_UserID.Text=UserID;
			Users_UserPassword.Text=UserPass;
			// Re-adding under "User_" plus the new ID also covers an ID change; the login, logout
			// and web key values are reset to empty.
			AddUser();
			UpdateUserListBox();
			UpdateUserEdits("");
		}


		// Read multi-language dictionary
		private void InitializeDictionary()
		{
			// A null resolver means the dictionary load fetches no external DTDs or entities.
			DictionaryXML=new XmlDocument();
			DictionaryXML.XmlResolver=null;
			RegistryKey RootKey = Registry.LocalMachine;
			CurrentLang="";
			try
			{
				RootKey = RootKey.OpenSubKey(REG_M4ASETROOT);
				DictionaryXML.Load(RootKey.GetValue("MultiLangDictionary").ToString());
				CurrentLang=RootKey.GetValue("CurrentLanguage").ToString();
		
				Settings_LanguageComboBox.Items.Clear();
				XmlNodeList XMLLangList=DictionaryXML.GetElementsByTagName("SupportedLanguagesEnum");
				// Each child of the single SupportedLanguagesEnum element is one language: its
				// InnerText fills the combo box and its local name is the code stored as
				// CurrentLanguage. Combo index k therefore equals child index k, which
				// UpdateLanguage relies on.
				if(XMLLangList.Count == 1)
				{
					for(int k=0;k<XMLLangList[0].ChildNodes.Count;k++)
					{
						Settings_LanguageComboBox.Items.Add(XMLLangList[0].ChildNodes[k].InnerText);
						if(XMLLangList[0].ChildNodes[k].LocalName==CurrentLang)
							Settings_LanguageComboBox.Text=Settings_LanguageComboBox.Items[k].ToString();
					}
				}
				RootKey.Close();
			}
			catch(Exception Err)
			{
			
				RootKey.Close();
				// Any failure, such as a missing registry value or an unreadable file, falls back
				// to "ENG"; GetTranslations then returns "" and controls keep their designer text.
				CurrentLang="ENG";
				return;
			}
			return;
		}

		// update language
		private void UpdateLanguage()
		{
			XmlNodeList XMLLangList;
			string NewLang="";
			RegistryKey RootKey = Registry.LocalMachine;
			RootKey = RootKey.OpenSubKey(REG_M4ASETROOT,true);
			XMLLangList=DictionaryXML.GetElementsByTagName("SupportedLanguagesEnum");
			if(XMLLangList.Count == 1)
			{
				for(int k=0;k<XMLLangList[0].ChildNodes.Count;k++)
				{
					// Maps the combo box index back to child k; with nothing selected (index -1)
					// the stored language stays unchanged.
					if(k==this.Settings_LanguageComboBox.SelectedIndex)
					{
						NewLang=XMLLangList[0].ChildNodes[k].LocalName;
						Langlabel.Visible=(NewLang=="ENG")?(false):(true);
						// The registry write and the service notice happen only when the language
						// actually changes.
						if((string)RootKey.GetValue("CurrentLanguage")!=NewLang)
						{
							RootKey.SetValue("CurrentLanguage",NewLang);
							SendServiceCmd("<CurrentLanguageChanged>");
						}
					}
				}
			}
			RootKey.Close();
			// The dictionary is reloaded from the registry so CurrentLang and the combo box pick
			// up the new language before re-translating.
			InitializeDictionary();
			TranslateComponent();
		}


		// Get language translations 
		private string GetTranslations(string Tag)
		{
			XmlNodeList XMLList;
			XmlNode XMLNode;
			string TranslatedText="";
			try
			{
				XMLList=DictionaryXML.GetElementsByTagName("GALRINORGatewayDictionary");
				if(XMLList.Count == 1)
				{
					// Looks up Tag/CurrentLang under the dictionary root and falls back to
					// Tag/ENG. If neither exists, XMLNode is null and the exception path returns
					// "".
					XMLNode=XMLList[0].SelectSingleNode(Tag+"/"+CurrentLang);
					if(XMLNode==null)
					{
						XMLNode=XMLList[0].SelectSingleNode(Tag+"/ENG");
					}
					TranslatedText=XMLNode.InnerText;
				}
			}
			catch(Exception Err)
			{
				return "";
			}
			// The entity and line-break replacements match those applied to service replies in
			// Users_CheckOnline_Click.
			TranslatedText=TranslatedText.Replace("&lt;","<");
			TranslatedText=TranslatedText.Replace("&gt;",">");
			TranslatedText=TranslatedText.Replace("<br>"," ");
			return TranslatedText;
		}

		private void Users_CheckOnline_Click(object sender, System.EventArgs e)
		{
			string Ack;
			// Stale replies are drained first, 1 ms per read, until a read times out or fails, so a
			// leftover reply is not taken as the answer to this request.
			do
			{
				Ack=WaitServiceAck(1);
			}while(Ack!="</ServiceTimeout>" && !Ack.StartsWith("<FatalExeption>"));
			SendServiceCmd(@"<CheckUserOnline><UserID>"+Users_UserID.Text+@"</UserID></CheckUserOnline>");
			// Waits for up to SERVICE_ACK_TIMEOUT with the tabs disabled.
			Ack=WaitServiceAck(SERVICE_ACK_TIMEOUT);
			// Only a timeout gets the translated message; a fatal-exception text is shown as it
			// is.
			if(Ack=="</ServiceTimeout>")
			{
				MessageBox.Show(GetTranslations("Web_server_is_not_accessible"));
				return;
			}
			Ack=Ack.Replace("&lt;","<");
			Ack=Ack.Replace("&gt;",">");
			Ack=Ack.Replace("<br>"," ");
			MessageBox.Show(Ack);
		}

		private void Users_TextChanged(object sender, System.EventArgs e)
		{
			// Add needs both an ID and a name that are not blank after trimming; Delete, Update
			// and both Check buttons also need that ID to be stored.
			bool IsInfoCorrect=(Users_UserID.Text.Trim()!="" && Users_UserName.Text.Trim()!="");
			Users_AddButton.Enabled=IsInfoCorrect;
			Users_DeleteButton.Enabled=(IsInfoCorrect && IsUserIDExist(Users_UserID.Text));
			Users_UpdateButton.Enabled=(IsInfoCorrect && IsUserIDExist(Users_UserID.Text));
			Users_CheckButton.Enabled=(IsInfoCorrect && IsUserIDExist(Users_UserID.Text));
			Users_CheckOnline.Enabled=(IsInfoCorrect && IsUserIDExist(Users_UserID.Text));
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: default texts here are overwritten from the registry by the
		/// constructor, the multi-user controls start hidden, and focus events on each editable
		/// field drive the soft input panel.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabPage_Settings = new System.Windows.Forms.TabPage();
			this.Langlabel = new System.Windows.Forms.Label();
			this.Settings_LanguagaLabel = new System.Windows.Forms.Label();
			this.Settings_LanguageComboBox = new System.Windows.Forms.ComboBox();
			this.Settings_EnableUpdateTime = new System.Windows.Forms.CheckBox();
			this.label_WEB_URL = new System.Windows.Forms.Label();
			this.Settings_URL = new System.Windows.Forms.TextBox();
			this.Settings_ApplayChangesButton = new System.Windows.Forms.Button();
			this.Settings_LogSpaceLimit = new System.Windows.Forms.NumericUpDown();
			this.label_LOG_space = new System.Windows.Forms.Label();
			this.Settings_XMLSpaceLimit = new System.Windows.Forms.NumericUpDown();
			this.label_Path_to_Log = new System.Windows.Forms.Label();
			this.Settings_LogPath = new System.Windows.Forms.TextBox();
			this.Settings_XMLPath = new System.Windows.Forms.TextBox();
			this.label_XML_space = new System.Windows.Forms.Label();
			this.label_Path_to_XML = new System.Windows.Forms.Label();
			this.tabPage_Devices = new System.Windows.Forms.TabPage();
			this.label_Device_type = new System.Windows.Forms.Label();
			this.Devices_Description = new System.Windows.Forms.ComboBox();
			this.Devices_BTAddr = new System.Windows.Forms.TextBox();
			this.Devices_DelButton = new System.Windows.Forms.Button();
			this.Devices_AddButton = new System.Windows.Forms.Button();
			this.label_BT_addr = new System.Windows.Forms.Label();
			this.Devices_DevList = new System.Windows.Forms.ListBox();
			this.tabPage_Users = new System.Windows.Forms.TabPage();
			this.Users_UserList = new System.Windows.Forms.ListView();
			this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.IDColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.Users_CheckButton = new System.Windows.Forms.Button();
			this.Users_UpdateButton = new System.Windows.Forms.Button();
			this.Users_DeleteButton = new System.Windows.Forms.Button();
			this.Users_MultiUserEnabled = new System.Windows.Forms.CheckBox();
			this.Users_CheckOnline = new System.Windows.Forms.Button();
			this.Users_ApplyChanges = new System.Windows.Forms.Button();
			this.Users_AddButton = new System.Windows.Forms.Button();
			this.label_Password = new System.Windows.Forms.Label();
			this.Users_UserPassword = new System.Windows.Forms.TextBox();
			this.Users_UserID = new System.Windows.Forms.TextBox();
			this.Users_UserName = new System.Windows.Forms.TextBox();
			this.label_User_ID = new System.Windows.Forms.Label();
			this.label_User_name = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.MainTabControl = new System.Windows.Forms.TabControl();
			this.tabPage_Settings.SuspendLayout();
			this.tabPage_Devices.SuspendLayout();
			this.tabPage_Users.SuspendLayout();
			this.MainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage_Settings
			// 
			this.tabPage_Settings.Controls.Add(this.Langlabel);
			this.tabPage_Settings.Controls.Add(this.Settings_LanguagaLabel);
			this.tabPage_Settings.Controls.Add(this.Settings_LanguageComboBox);
			this.tabPage_Settings.Controls.Add(this.Settings_EnableUpdateTime);
			this.tabPage_Settings.Controls.Add(this.label_WEB_URL);
			this.tabPage_Settings.Controls.Add(this.Settings_URL);
			this.tabPage_Settings.Controls.Add(this.Settings_ApplayChangesButton);
			this.tabPage_Settings.Controls.Add(this.Settings_LogSpaceLimit);
			this.tabPage_Settings.Controls.Add(this.label_LOG_space);
			this.tabPage_Settings.Controls.Add(this.Settings_XMLSpaceLimit);
			this.tabPage_Settings.Controls.Add(this.label_Path_to_Log);
			this.tabPage_Settings.Controls.Add(this.Settings_LogPath);
			this.tabPage_Settings.Controls.Add(this.Settings_XMLPath);
			this.tabPage_Settings.Controls.Add(this.label_XML_space);
			this.tabPage_Settings.Controls.Add(this.label_Path_to_XML);
			this.tabPage_Settings.Location = new System.Drawing.Point(4, 25);
			this.tabPage_Settings.Name = "tabPage_Settings";
			this.tabPage_Settings.Size = new System.Drawing.Size(190, 229);
			this.tabPage_Settings.Text = "Settings";
			// 
			// Langlabel
			// 
			this.Langlabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.Langlabel.Location = new System.Drawing.Point(6, 187);
			this.Langlabel.Name = "Langlabel";
			this.Langlabel.Size = new System.Drawing.Size(114, 15);
			this.Langlabel.Text = "(Language)";
			// 
			// Settings_LanguagaLabel
			// 
			this.Settings_LanguagaLabel.Location = new System.Drawing.Point(6, 172);
			this.Settings_LanguagaLabel.Name = "Settings_LanguagaLabel";
			this.Settings_LanguagaLabel.Size = new System.Drawing.Size(114, 15);
			this.Settings_LanguagaLabel.Text = "Language";
			// 
			// Settings_LanguageComboBox
			// 
			this.Settings_LanguageComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_LanguageComboBox.Location = new System.Drawing.Point(126, 172);
			this.Settings_LanguageComboBox.Name = "Settings_LanguageComboBox";
			this.Settings_LanguageComboBox.Size = new System.Drawing.Size(61, 23);
			this.Settings_LanguageComboBox.TabIndex = 35;
			// 
			// Settings_EnableUpdateTime
			// 
			this.Settings_EnableUpdateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_EnableUpdateTime.Location = new System.Drawing.Point(6, 139);
			this.Settings_EnableUpdateTime.Name = "Settings_EnableUpdateTime";
			this.Settings_EnableUpdateTime.Size = new System.Drawing.Size(196, 18);
			this.Settings_EnableUpdateTime.TabIndex = 29;
			this.Settings_EnableUpdateTime.Text = "Update system date/time";
			// 
			// label_WEB_URL
			// 
			this.label_WEB_URL.Location = new System.Drawing.Point(6, 49);
			this.label_WEB_URL.Name = "label_WEB_URL";
			this.label_WEB_URL.Size = new System.Drawing.Size(101, 23);
			this.label_WEB_URL.Text = "WEB URL";
			// 
			// Settings_URL
			// 
			this.Settings_URL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_URL.Location = new System.Drawing.Point(113, 49);
			this.Settings_URL.Name = "Settings_URL";
			this.Settings_URL.Size = new System.Drawing.Size(74, 23);
			this.Settings_URL.TabIndex = 24;
			this.Settings_URL.Text = "https://gateway-server.example/viewer/minigate";
			this.Settings_URL.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Settings_URL.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// Settings_ApplayChangesButton
			// 
			this.Settings_ApplayChangesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_ApplayChangesButton.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.Settings_ApplayChangesButton.Location = new System.Drawing.Point(45, 205);
			this.Settings_ApplayChangesButton.Name = "Settings_ApplayChangesButton";
			this.Settings_ApplayChangesButton.Size = new System.Drawing.Size(98, 20);
			this.Settings_ApplayChangesButton.TabIndex = 17;
			this.Settings_ApplayChangesButton.Text = "Apply changes";
			this.Settings_ApplayChangesButton.Click += new System.EventHandler(this.Settings_ApplayChangesButton_Click);
			// 
			// Settings_LogSpaceLimit
			// 
			this.Settings_LogSpaceLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_LogSpaceLimit.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.Settings_LogSpaceLimit.Increment = new decimal(new int[] {100, 0, 0, 0});
			this.Settings_LogSpaceLimit.Location = new System.Drawing.Point(134, 109);
			this.Settings_LogSpaceLimit.Maximum = new decimal(new int[] {20000, 0, 0, 0});
			this.Settings_LogSpaceLimit.Minimum = new decimal(new int[] {1000, 0, 0, 0});
			this.Settings_LogSpaceLimit.Name = "Settings_LogSpaceLimit";
			this.Settings_LogSpaceLimit.Size = new System.Drawing.Size(53, 20);
			this.Settings_LogSpaceLimit.TabIndex = 15;
			this.Settings_LogSpaceLimit.Value = new decimal(new int[] {4000, 0, 0, 0});
			this.Settings_LogSpaceLimit.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Settings_LogSpaceLimit.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// label_LOG_space
			// 
			this.label_LOG_space.Location = new System.Drawing.Point(6, 109);
			this.label_LOG_space.Name = "label_LOG_space";
			this.label_LOG_space.Size = new System.Drawing.Size(181, 23);
			this.label_LOG_space.Text = "LOG space limit";
			// 
			// Settings_XMLSpaceLimit
			// 
			this.Settings_XMLSpaceLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_XMLSpaceLimit.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.Settings_XMLSpaceLimit.Increment = new decimal(new int[] {50, 0, 0, 0});
			this.Settings_XMLSpaceLimit.Location = new System.Drawing.Point(134, 79);
			this.Settings_XMLSpaceLimit.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.Settings_XMLSpaceLimit.Minimum = new decimal(new int[] {100, 0, 0, 0});
			this.Settings_XMLSpaceLimit.Name = "Settings_XMLSpaceLimit";
			this.Settings_XMLSpaceLimit.Size = new System.Drawing.Size(53, 20);
			this.Settings_XMLSpaceLimit.TabIndex = 13;
			this.Settings_XMLSpaceLimit.Value = new decimal(new int[] {500, 0, 0, 0});
			this.Settings_XMLSpaceLimit.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Settings_XMLSpaceLimit.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// label_Path_to_Log
			// 
			this.label_Path_to_Log.Location = new System.Drawing.Point(6, 26);
			this.label_Path_to_Log.Name = "label_Path_to_Log";
			this.label_Path_to_Log.Size = new System.Drawing.Size(101, 23);
			this.label_Path_to_Log.Text = "Path to Log";
			// 
			// Settings_LogPath
			// 
			this.Settings_LogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_LogPath.Location = new System.Drawing.Point(113, 26);
			this.Settings_LogPath.Name = "Settings_LogPath";
			this.Settings_LogPath.Size = new System.Drawing.Size(74, 23);
			this.Settings_LogPath.TabIndex = 11;
			this.Settings_LogPath.Text = "\\galrinor\\Log\\";
			this.Settings_LogPath.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Settings_LogPath.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// Settings_XMLPath
			// 
			this.Settings_XMLPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Settings_XMLPath.Location = new System.Drawing.Point(113, 3);
			this.Settings_XMLPath.Name = "Settings_XMLPath";
			this.Settings_XMLPath.Size = new System.Drawing.Size(74, 23);
			this.Settings_XMLPath.TabIndex = 6;
			this.Settings_XMLPath.Text = "\\galrinor\\XML\\";
			this.Settings_XMLPath.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Settings_XMLPath.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// label_XML_space
			// 
			this.label_XML_space.Location = new System.Drawing.Point(3, 79);
			this.label_XML_space.Name = "label_XML_space";
			this.label_XML_space.Size = new System.Drawing.Size(187, 23);
			this.label_XML_space.Text = "XML space limit";
			// 
			// label_Path_to_XML
			// 
			this.label_Path_to_XML.Location = new System.Drawing.Point(6, 3);
			this.label_Path_to_XML.Name = "label_Path_to_XML";
			this.label_Path_to_XML.Size = new System.Drawing.Size(101, 23);
			this.label_Path_to_XML.Text = "Path to XML";
			// 
			// tabPage_Devices
			// 
			this.tabPage_Devices.Controls.Add(this.label_Device_type);
			this.tabPage_Devices.Controls.Add(this.Devices_Description);
			this.tabPage_Devices.Controls.Add(this.Devices_BTAddr);
			this.tabPage_Devices.Controls.Add(this.Devices_DelButton);
			this.tabPage_Devices.Controls.Add(this.Devices_AddButton);
			this.tabPage_Devices.Controls.Add(this.label_BT_addr);
			this.tabPage_Devices.Controls.Add(this.Devices_DevList);
			this.tabPage_Devices.Location = new System.Drawing.Point(4, 25);
			this.tabPage_Devices.Name = "tabPage_Devices";
			this.tabPage_Devices.Size = new System.Drawing.Size(190, 229);
			this.tabPage_Devices.Text = "Devices";
			// 
			// label_Device_type
			// 
			this.label_Device_type.Location = new System.Drawing.Point(3, 30);
			this.label_Device_type.Name = "label_Device_type";
			this.label_Device_type.Size = new System.Drawing.Size(108, 23);
			this.label_Device_type.Text = "Device type";
			// 
			// Devices_Description
			// 
			this.Devices_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Devices_Description.Items.Add("GALRINOR WristClinic");
			this.Devices_Description.Items.Add("A&D Weight Scale");
			this.Devices_Description.Items.Add("A&D Blood Pressure");
			this.Devices_Description.Items.Add("Other GALRINOR device");
			this.Devices_Description.Items.Add("Other A&D device");
			this.Devices_Description.Location = new System.Drawing.Point(117, 30);
			this.Devices_Description.Name = "Devices_Description";
			this.Devices_Description.Size = new System.Drawing.Size(71, 23);
			this.Devices_Description.TabIndex = 13;
			// 
			// Devices_BTAddr
			// 
			this.Devices_BTAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Devices_BTAddr.Location = new System.Drawing.Point(130, 5);
			this.Devices_BTAddr.Name = "Devices_BTAddr";
			this.Devices_BTAddr.Size = new System.Drawing.Size(58, 23);
			this.Devices_BTAddr.TabIndex = 2;
			this.Devices_BTAddr.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Devices_BTAddr.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// Devices_DelButton
			// 
			this.Devices_DelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Devices_DelButton.Location = new System.Drawing.Point(104, 59);
			this.Devices_DelButton.Name = "Devices_DelButton";
			this.Devices_DelButton.Size = new System.Drawing.Size(80, 20);
			this.Devices_DelButton.TabIndex = 6;
			this.Devices_DelButton.Text = "Del";
			this.Devices_DelButton.Click += new System.EventHandler(this.Devices_DelButton_Click);
			// 
			// Devices_AddButton
			// 
			this.Devices_AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Devices_AddButton.Location = new System.Drawing.Point(3, 59);
			this.Devices_AddButton.Name = "Devices_AddButton";
			this.Devices_AddButton.Size = new System.Drawing.Size(80, 20);
			this.Devices_AddButton.TabIndex = 5;
			this.Devices_AddButton.Text = "Add";
			this.Devices_AddButton.Click += new System.EventHandler(this.Devices_AddButton_Click);
			// 
			// label_BT_addr
			// 
			this.label_BT_addr.Location = new System.Drawing.Point(3, 5);
			this.label_BT_addr.Name = "label_BT_addr";
			this.label_BT_addr.Size = new System.Drawing.Size(130, 23);
			this.label_BT_addr.Text = "Bluetooth address ";
			this.label_BT_addr.ParentChanged += new System.EventHandler(this.label_BT_addr_ParentChanged);
			// 
			// Devices_DevList
			// 
			this.Devices_DevList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Devices_DevList.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.Devices_DevList.Items.Add("0007808156af\tGALRINOR");
			this.Devices_DevList.Location = new System.Drawing.Point(3, 85);
			this.Devices_DevList.Name = "Devices_DevList";
			this.Devices_DevList.Size = new System.Drawing.Size(184, 122);
			this.Devices_DevList.TabIndex = 0;
			// 
			// tabPage_Users
			// 
			this.tabPage_Users.Controls.Add(this.Users_UserList);
			this.tabPage_Users.Controls.Add(this.Users_CheckButton);
			this.tabPage_Users.Controls.Add(this.Users_UpdateButton);
			this.tabPage_Users.Controls.Add(this.Users_DeleteButton);
			this.tabPage_Users.Controls.Add(this.Users_MultiUserEnabled);
			this.tabPage_Users.Controls.Add(this.Users_CheckOnline);
			this.tabPage_Users.Controls.Add(this.Users_ApplyChanges);
			this.tabPage_Users.Controls.Add(this.Users_AddButton);
			this.tabPage_Users.Controls.Add(this.label_Password);
			this.tabPage_Users.Controls.Add(this.Users_UserPassword);
			this.tabPage_Users.Controls.Add(this.Users_UserID);
			this.tabPage_Users.Controls.Add(this.Users_UserName);
			this.tabPage_Users.Controls.Add(this.label_User_ID);
			this.tabPage_Users.Controls.Add(this.label_User_name);
			this.tabPage_Users.Location = new System.Drawing.Point(4, 25);
			this.tabPage_Users.Name = "tabPage_Users";
			this.tabPage_Users.Size = new System.Drawing.Size(190, 229);
			this.tabPage_Users.Text = "Users";
			// 
			// Users_UserList
			// 
			this.Users_UserList.Columns.Add(this.NameColumnHeader);
			this.Users_UserList.Columns.Add(this.IDColumnHeader);
			listViewItem1.Tag = "";
			listViewItem1.Text = "";
			this.Users_UserList.Items.Add(listViewItem1);
			this.Users_UserList.Location = new System.Drawing.Point(7, 100);
			this.Users_UserList.Name = "Users_UserList";
			this.Users_UserList.Size = new System.Drawing.Size(144, 98);
			this.Users_UserList.TabIndex = 44;
			this.Users_UserList.Visible = false;
			this.Users_UserList.SelectedIndexChanged += new System.EventHandler(this.Users_UserList_SelectedIndexChanged);
			this.Users_UserList.VisibleChanged += new System.EventHandler(this.Users_UserList_VisibleChanged);
			// 
			// NameColumnHeader
			// 
			this.NameColumnHeader.Text = "Name";
			this.NameColumnHeader.Width = 70;
			// 
			// IDColumnHeader
			// 
			this.IDColumnHeader.Text = "ID";
			this.IDColumnHeader.Width = 70;
			// 
			// Users_CheckButton
			// 
			this.Users_CheckButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_CheckButton.Location = new System.Drawing.Point(119, 178);
			this.Users_CheckButton.Name = "Users_CheckButton";
			this.Users_CheckButton.Size = new System.Drawing.Size(68, 20);
			this.Users_CheckButton.TabIndex = 40;
			this.Users_CheckButton.Text = "Check";
			this.Users_CheckButton.Visible = false;
			this.Users_CheckButton.Click += new System.EventHandler(this.Users_CheckOnline_Click);
			// 
			// Users_UpdateButton
			// 
			this.Users_UpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_UpdateButton.Location = new System.Drawing.Point(119, 152);
			this.Users_UpdateButton.Name = "Users_UpdateButton";
			this.Users_UpdateButton.Size = new System.Drawing.Size(68, 20);
			this.Users_UpdateButton.TabIndex = 39;
			this.Users_UpdateButton.Text = "Update";
			this.Users_UpdateButton.Visible = false;
			this.Users_UpdateButton.Click += new System.EventHandler(this.Users_UpdateButton_Click);
			// 
			// Users_DeleteButton
			// 
			this.Users_DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_DeleteButton.Location = new System.Drawing.Point(119, 126);
			this.Users_DeleteButton.Name = "Users_DeleteButton";
			this.Users_DeleteButton.Size = new System.Drawing.Size(68, 20);
			this.Users_DeleteButton.TabIndex = 35;
			this.Users_DeleteButton.Text = "Delete";
			this.Users_DeleteButton.Visible = false;
			this.Users_DeleteButton.Click += new System.EventHandler(this.Users_DeleteButton_Click);
			// 
			// Users_MultiUserEnabled
			// 
			this.Users_MultiUserEnabled.Location = new System.Drawing.Point(6, 1);
			this.Users_MultiUserEnabled.Name = "Users_MultiUserEnabled";
			this.Users_MultiUserEnabled.Size = new System.Drawing.Size(181, 20);
			this.Users_MultiUserEnabled.TabIndex = 31;
			this.Users_MultiUserEnabled.Text = "Enable multi-user mode";
			this.Users_MultiUserEnabled.CheckedChanged += new System.EventHandler(this.Users_MultiUserEnabled_CheckedChanged);
			// 
			// Users_CheckOnline
			// 
			this.Users_CheckOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_CheckOnline.Location = new System.Drawing.Point(67, 200);
			this.Users_CheckOnline.Name = "Users_CheckOnline";
			this.Users_CheckOnline.Size = new System.Drawing.Size(120, 29);
			this.Users_CheckOnline.TabIndex = 30;
			this.Users_CheckOnline.Text = "Check";
			this.Users_CheckOnline.Click += new System.EventHandler(this.Users_CheckOnline_Click);
			// 
			// Users_ApplyChanges
			// 
			this.Users_ApplyChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_ApplyChanges.Location = new System.Drawing.Point(67, 169);
			this.Users_ApplyChanges.Name = "Users_ApplyChanges";
			this.Users_ApplyChanges.Size = new System.Drawing.Size(120, 29);
			this.Users_ApplyChanges.TabIndex = 29;
			this.Users_ApplyChanges.Text = "Update";
			this.Users_ApplyChanges.Click += new System.EventHandler(this.Users_ApplyChanges_Click);
			// 
			// Users_AddButton
			// 
			this.Users_AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_AddButton.Enabled = false;
			this.Users_AddButton.Location = new System.Drawing.Point(119, 100);
			this.Users_AddButton.Name = "Users_AddButton";
			this.Users_AddButton.Size = new System.Drawing.Size(68, 20);
			this.Users_AddButton.TabIndex = 12;
			this.Users_AddButton.Text = "Add";
			this.Users_AddButton.Visible = false;
			this.Users_AddButton.Click += new System.EventHandler(this.Users_AddButton_Click);
			// 
			// label_Password
			// 
			this.label_Password.Location = new System.Drawing.Point(7, 69);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(122, 23);
			this.label_Password.Text = "Password";
			// 
			// Users_UserPassword
			// 
			this.Users_UserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_UserPassword.Location = new System.Drawing.Point(132, 71);
			this.Users_UserPassword.Name = "Users_UserPassword";
			this.Users_UserPassword.PasswordChar = '*';
			this.Users_UserPassword.Size = new System.Drawing.Size(55, 23);
			this.Users_UserPassword.TabIndex = 10;
			this.Users_UserPassword.Text = "John Smith";
			this.Users_UserPassword.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Users_UserPassword.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// Users_UserID
			// 
			this.Users_UserID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_UserID.Location = new System.Drawing.Point(132, 47);
			this.Users_UserID.Name = "Users_UserID";
			this.Users_UserID.Size = new System.Drawing.Size(55, 23);
			this.Users_UserID.TabIndex = 7;
			this.Users_UserID.Text = "12345678";
			this.Users_UserID.TextChanged += new System.EventHandler(this.Users_TextChanged);
			this.Users_UserID.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Users_UserID.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// Users_UserName
			// 
			this.Users_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Users_UserName.Location = new System.Drawing.Point(132, 23);
			this.Users_UserName.Name = "Users_UserName";
			this.Users_UserName.Size = new System.Drawing.Size(55, 23);
			this.Users_UserName.TabIndex = 4;
			this.Users_UserName.Text = "John Smith";
			this.Users_UserName.TextChanged += new System.EventHandler(this.Users_TextChanged);
			this.Users_UserName.GotFocus += new System.EventHandler(this.EnableSIP);
			this.Users_UserName.LostFocus += new System.EventHandler(this.DisableSIP);
			// 
			// label_User_ID
			// 
			this.label_User_ID.Location = new System.Drawing.Point(7, 46);
			this.label_User_ID.Name = "label_User_ID";
			this.label_User_ID.Size = new System.Drawing.Size(122, 23);
			this.label_User_ID.Text = "User ID";
			// 
			// label_User_name
			// 
			this.label_User_name.Location = new System.Drawing.Point(7, 23);
			this.label_User_name.Name = "label_User_name";
			this.label_User_name.Size = new System.Drawing.Size(122, 23);
			this.label_User_name.Text = "User name";
			// 
			// SIP
			// 
			this.SIP.EnabledChanged += new System.EventHandler(this.SIP_EnabledChanged);
			// 
			// MainTabControl
			// 
			this.MainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.MainTabControl.Controls.Add(this.tabPage_Users);
			this.MainTabControl.Controls.Add(this.tabPage_Devices);
			this.MainTabControl.Controls.Add(this.tabPage_Settings);
			this.MainTabControl.Location = new System.Drawing.Point(0, 0);
			this.MainTabControl.Name = "MainTabControl";
			this.MainTabControl.SelectedIndex = 0;
			this.MainTabControl.Size = new System.Drawing.Size(198, 258);
			this.MainTabControl.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(198, 258);
			this.Controls.Add(this.MainTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Text = "Gateway setup";
			this.tabPage_Settings.ResumeLayout(false);
			this.tabPage_Devices.ResumeLayout(false);
			this.tabPage_Users.ResumeLayout(false);
			this.MainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
