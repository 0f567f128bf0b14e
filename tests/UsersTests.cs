/*
 * Checks the users tab in both modes. In single-user mode the fields are stored as values of the
 * users key itself. In multi-user mode each user is a subkey named User_ plus its ID and appears
 * by name in the list view, and Add, Update and Delete work on the typed fields and the picked
 * item. MultiUserMode is stored as 1 or 0 as soon as the check box changes, and it swaps which
 * controls show.
 */
using System.Windows.Forms;
using Xunit;

namespace BelraLix.Tests
{
	public class UsersTests : GatewayTest
	{
		const string Users=MainForm.REG_M4AUSERSROOT;

		/// <summary>
		/// The password "pw" plus the ID lets a test tell whose values the fields show.
		/// </summary>
		static void StoreUser(string UserName,string UserID)
		{
			Set(Users+"User_"+UserID,"UserName",UserName);
			Set(Users+"User_"+UserID,"UserID",UserID);
			Set(Users+"User_"+UserID,"UserPassword","pw"+UserID);
		}

		// Multi-user mode with Ann Lee (1001) and Bob Ray (2002) stored.
		static MainForm StartWithTwoUsers()
		{
			// The mode is set before Start, so the form opens with the list and the multi-user
			// buttons showing.
			Set(Users,"MultiUserMode",1);
			StoreUser("Ann Lee","1001");
			StoreUser("Bob Ray","2002");
			return Start();
		}

		/// <summary>
		/// Selects the first list item whose text is the name and returns it, or null when no item
		/// has it, which tests use to assert that a name is gone.
		/// </summary>
		static ListViewItem Pick(MainForm Form,string UserName)
		{
			foreach(ListViewItem Item in Find<ListView>(Form,"Users_UserList").Items)
				if(Item.Text==UserName)
				{
					Item.Selected=true;
					return Item;
				}
			return null;
		}

		[Fact]
		public void SingleUserUpdateStoresTheTypedUser()
		{
			// A non-empty WebKey lets the test see that Apply clears it to an empty string.
			Set(Users,"WebKey","old key");
			using(MainForm Form=Start())
			{
				Type(Form,"Users_UserName","Jane Roe");
				Type(Form,"Users_UserID","555");
				Type(Form,"Users_UserPassword","secret");
				// Checking online stays disabled until the typed user has been applied.
				Assert.False(Find<Button>(Form,"Users_CheckOnline").Enabled);
				Press(Form,"Users_ApplyChanges");
				Assert.Equal("Jane Roe",Get(Users,"UserName"));
				Assert.Equal("555",Get(Users,"UserID"));
				Assert.Equal("secret",Get(Users,"UserPassword"));
				Assert.Equal("",Get(Users,"WebKey"));
				// This command has no angle brackets, unlike the other commands the form sends.
				Assert.Equal("UpdateUserInfo",Receive(CommandQueue,0));
				Assert.True(Find<Button>(Form,"Users_CheckOnline").Enabled);
			}
		}

		[Fact]
		public void MultiUserModeIsStoredAndSwapsTheButtons()
		{
			// With no stored value, the check box starts unchecked.
			Remove(Users,"MultiUserMode");
			using(MainForm Form=Start())
			{
				Assert.False(Find<CheckBox>(Form,"Users_MultiUserEnabled").Checked);
				Find<CheckBox>(Form,"Users_MultiUserEnabled").Checked=true;
				// Checking the box stores the mode at once, without Apply.
				Assert.Equal(1,Get(Users,"MultiUserMode"));
			}
			using(MainForm Form=Start())
			{
				Assert.True(Find<CheckBox>(Form,"Users_MultiUserEnabled").Checked);
				Assert.True(Find<ListView>(Form,"Users_UserList").Visible);
				Assert.True(Find<Button>(Form,"Users_AddButton").Visible);
				Assert.False(Find<Button>(Form,"Users_ApplyChanges").Visible);
				Find<CheckBox>(Form,"Users_MultiUserEnabled").Checked=false;
				Assert.Equal(0,Get(Users,"MultiUserMode"));
				Assert.False(Find<ListView>(Form,"Users_UserList").Visible);
				Assert.True(Find<Button>(Form,"Users_CheckOnline").Visible);
				// Returning to single-user mode shows the user stored in the shipped registry's
				// users key.
				Assert.Equal("John Smith",Find<TextBox>(Form,"Users_UserName").Text);
				Assert.Equal("12345678",Find<TextBox>(Form,"Users_UserID").Text);
			}
		}

		[Fact]
		public void AddStoresANewUserKey()
		{
			Set(Users,"MultiUserMode",1);
			using(MainForm Form=Start())
			{
				Type(Form,"Users_UserName","Ann Lee");
				Type(Form,"Users_UserID","1001");
				Type(Form,"Users_UserPassword","pw");
				Press(Form,"Users_AddButton");
				Assert.Equal("Ann Lee",Get(Users+"User_1001","UserName"));
				Assert.Equal("1001",Get(Users+"User_1001","UserID"));
				Assert.Equal("pw",Get(Users+"User_1001","UserPassword"));
				// Add also writes LoginTime and WebKey as empty strings.
				Assert.Equal("",Get(Users+"User_1001","LoginTime"));
				Assert.Equal("",Get(Users+"User_1001","WebKey"));
				Assert.NotNull(Pick(Form,"Ann Lee"));
			}
		}

		[Fact]
		public void AddNeedsANameAndAFreeID()
		{
			using(MainForm Form=StartWithTwoUsers())
			{
				Type(Form,"Users_UserName","Cy Dee");
				// An ID of only a space counts as empty, so Add stays disabled.
				Type(Form,"Users_UserID"," ");
				Assert.False(Find<Button>(Form,"Users_AddButton").Enabled);
				Type(Form,"Users_UserID","1001");
				Type(Form,"Users_UserName","");
				// An empty name also disables Add, even with an ID typed.
				Assert.False(Find<Button>(Form,"Users_AddButton").Enabled);
				Type(Form,"Users_UserName","Cy Dee");
				// A taken ID is refused with a message, and both keys and the stored name stay as
				// they were.
				Assert.Equal("This user ID already exists.",MessageOf(() => Press(Form,"Users_AddButton")));
				Assert.Equal(2,SubKeyCount(Users));
				Assert.Equal("Ann Lee",Get(Users+"User_1001","UserName"));
			}
		}

		[Fact]
		public void PickingAUserShowsItsValues()
		{
			using(MainForm Form=StartWithTwoUsers())
			{
				// Selecting an item fills the three text boxes from that user's key.
				Pick(Form,"Bob Ray");
				Assert.Equal("Bob Ray",Find<TextBox>(Form,"Users_UserName").Text);
				Assert.Equal("2002",Find<TextBox>(Form,"Users_UserID").Text);
				Assert.Equal("pw2002",Find<TextBox>(Form,"Users_UserPassword").Text);
			}
		}

		[Fact]
		public void UpdateReplacesThePickedUser()
		{
			using(MainForm Form=StartWithTwoUsers())
			{
				Pick(Form,"Bob Ray");
				Type(Form,"Users_UserName","Bob Roe");
				Type(Form,"Users_UserPassword","new");
				// Update writes to the key of the picked user, whose ID stayed 2002.
				Press(Form,"Users_UpdateButton");
				Assert.Equal("Bob Roe",Get(Users+"User_2002","UserName"));
				Assert.Equal("new",Get(Users+"User_2002","UserPassword"));
				// The item is renamed rather than added beside the old one.
				Assert.Null(Pick(Form,"Bob Ray"));
				Assert.NotNull(Pick(Form,"Bob Roe"));
				Assert.Equal(2,SubKeyCount(Users));
			}
		}

		[Fact]
		public void DeleteRemovesThePickedUser()
		{
			using(MainForm Form=StartWithTwoUsers())
			{
				Pick(Form,"Ann Lee");
				Press(Form,"Users_DeleteButton");
				// The key is removed, so Get finds no key and returns null.
				Assert.Null(Get(Users+"User_1001","UserName"));
				Assert.Null(Pick(Form,"Ann Lee"));
				Assert.NotNull(Pick(Form,"Bob Ray"));
			}
		}
	}
}
