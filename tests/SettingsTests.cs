/*
 * Checks the settings tab. Apply writes the paths, the URL, the space limits and the time-update
 * flag, and a new form shows them again. Choosing another language stores its code, announces the
 * change once on the command queue and translates the window's texts.
 */
using System.Windows.Forms;
using Xunit;

namespace BelraLix.Tests
{
	public class SettingsTests : GatewayTest
	{
		const string Settings=MainForm.REG_M4ASETROOT;

		[Fact]
		public void ApplyStoresTheSettingsAndShowsThemAgain()
		{
			// Limits are stored in bytes, and 300*1024 is 307200, which the box shows as 300.
			Set(Settings,"XMLFileSpaceLimit",300*1024);
			using(MainForm Form=Start())
			{
				Type(Form,"Settings_XMLPath",@"\data\XML\");
				Type(Form,"Settings_LogPath",@"\data\Log\");
				Type(Form,"Settings_URL","https://example.org/gateway");
				Find<NumericUpDown>(Form,"Settings_XMLSpaceLimit").Value=500;
				Find<NumericUpDown>(Form,"Settings_LogSpaceLimit").Value=2000;
				Find<CheckBox>(Form,"Settings_EnableUpdateTime").Checked=true;
				Press(Form,"Settings_ApplayChangesButton");
			}
			// The boxes hold kibibytes, stored times 1024: 500 becomes 512000 and 2000 becomes
			// 2048000.
			Assert.Equal(512000,Get(Settings,"XMLFileSpaceLimit"));
			Assert.Equal(2048000,Get(Settings,"LogFileSpaceLimit"));
			// The check box is stored as the integer 1, not as a bool.
			Assert.Equal(1,Get(Settings,"EnableUpdateSystemTime"));
			// This form is started after the first one is disposed, so its values can only come
			// from the registry.
			using(MainForm Form=Start())
			{
				Assert.Equal(@"\data\XML\",Find<TextBox>(Form,"Settings_XMLPath").Text);
				Assert.Equal(@"\data\Log\",Find<TextBox>(Form,"Settings_LogPath").Text);
				Assert.Equal("https://example.org/gateway",Find<TextBox>(Form,"Settings_URL").Text);
				Assert.Equal(500m,Find<NumericUpDown>(Form,"Settings_XMLSpaceLimit").Value);
				Assert.True(Find<CheckBox>(Form,"Settings_EnableUpdateTime").Checked);
			}
		}

		[Fact]
		public void ApplyWithAnotherLanguageTranslatesTheWindow()
		{
			using(MainForm Form=Start())
			{
				// Index 1 of the language box is the entry stored as "GER".
				Find<ComboBox>(Form,"Settings_LanguageComboBox").SelectedIndex=1;
				Press(Form,"Settings_ApplayChangesButton");
				Assert.Equal("GER",Get(Settings,"CurrentLanguage"));
				Assert.Equal("<CurrentLanguageChanged>",Receive(CommandQueue,0));
				Assert.Equal("Gateway-Einrichtung",Form.Text);
				Assert.Equal("Benutzername",Find<Label>(Form,"label_User_name").Text);
				Assert.Equal("Kennung",Find<ListView>(Form,"Users_UserList").Columns[1].Text);
				Assert.True(Find<Label>(Form,"Langlabel").Visible);
				// Applying again with the same language must store nothing new and send no
				// <CurrentLanguageChanged>.
				Press(Form,"Settings_ApplayChangesButton");
				Assert.Null(Receive(CommandQueue,0));
				Assert.Equal("GER",Get(Settings,"CurrentLanguage"));
			}
		}
	}
}
