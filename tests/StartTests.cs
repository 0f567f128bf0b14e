/*
 * Checks what a new MainForm shows from the registry at start, and that focusing a text box
 * enables the soft keyboard while focusing another control disables it.
 */
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace BelraLix.Tests
{
	public class StartTests : GatewayTest
	{
		[Fact]
		public void StartShowsTheStoredLanguageAndValues()
		{
			Set(MainForm.REG_M4ASETROOT,"CurrentLanguage","GER");
			// 700*1024 bytes must appear as 700 in the box.
			Set(MainForm.REG_M4ASETROOT,"XMLFileSpaceLimit",700*1024);
			Set(MainForm.REG_M4AUSERSROOT,"UserName","Ann Lee");
			// With the value removed, the box falls back to 4000.
			Remove(MainForm.REG_M4ASETROOT,"LogFileSpaceLimit");
			using(MainForm Form=Start())
			{
				// The first tab is selected at start, whatever the stored values.
				Assert.Equal(0,Find<TabControl>(Form,"MainTabControl").SelectedIndex);
				Assert.Equal("Gateway-Einrichtung",Form.Text);
				Assert.Equal("Kennung",Find<ListView>(Form,"Users_UserList").Columns[1].Text);
				Assert.Equal("Benutzername",Find<Label>(Form,"label_User_name").Text);
				Assert.Equal("Ann Lee",Find<TextBox>(Form,"Users_UserName").Text);
				Assert.Equal(700m,Find<NumericUpDown>(Form,"Settings_XMLSpaceLimit").Value);
				Assert.Equal(4000m,Find<NumericUpDown>(Form,"Settings_LogSpaceLimit").Value);
				Assert.Equal("Deutsch",Find<ComboBox>(Form,"Settings_LanguageComboBox").Text);
			}
		}

		[Fact]
		public void FocusOnATextBoxEnablesTheSoftKeyboard()
		{
			using(MainForm Form=Start())
			{
				// SIP is a private field, so it is read by reflection to check its Enabled state.
				InputPanel SIP=(InputPanel)typeof(MainForm).GetField("SIP",BindingFlags.NonPublic|BindingFlags.Instance).GetValue(Form);
				Find<TextBox>(Form,"Users_UserID").Focus();
				Assert.True(SIP.Enabled);
				Find<CheckBox>(Form,"Users_MultiUserEnabled").Focus();
				Assert.False(SIP.Enabled);
			}
		}
	}
}
