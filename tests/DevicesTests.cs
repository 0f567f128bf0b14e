/*
 * Checks MainForm's device tab against the registry. Devices stored under the two device roots are
 * listed. Add pads and upper-cases a typed address and stores it under the root that matches the
 * chosen description. A bad or taken address is refused with a message. Delete removes the
 * selected entry. Each change is expected to send <UpdateDeviceInfo> on the command queue.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelraLix.Tests
{
	public class DevicesTests : GatewayTest
	{
		const string GALRINOR=MainForm.REG_M4ADEVROOT;
		const string AnD=MainForm.REG_AnDDEVROOT;

		/// <summary>
		/// Writes a device key as the form is expected to read it: Root+"Device"+address, holding
		/// BTAddr and Desc but no PIN.
		/// </summary>
		static void StoreDevice(string Root,string BTAddr,string Desc)
		{
			Set(Root+"Device"+BTAddr,"BTAddr",BTAddr);
			Set(Root+"Device"+BTAddr,"Desc",Desc);
		}

		/// <summary>
		/// Fills the address and description fields and presses Add, so any message box it raises
		/// can be caught by MessageOf.
		/// </summary>
		static void AddDevice(MainForm Form,string BTAddr,string Description)
		{
			Type(Form,"Devices_BTAddr",BTAddr);
			Find<ComboBox>(Form,"Devices_Description").Text=Description;
			Press(Form,"Devices_AddButton");
		}

		[Fact]
		public void TheListShowsTheDevicesOfBothRoots()
		{
			StoreDevice(GALRINOR,"0007808156AF","GALRINOR WristClinic");
			StoreDevice(AnD,"A1B2C3D4E5F6","A&D Weight Scale");
			using(MainForm Form=Start())
				Assert.Equal(new object[]{"0007808156AF  GALRINOR WristClinic","A1B2C3D4E5F6  A&D Weight Scale"},Find<ListBox>(Form,"Devices_DevList").Items.Cast<object>());
		}

		[Fact]
		public void AddStoresThePaddedAddressUnderTheRootOfItsType()
		{
			using(MainForm Form=Start())
			{
				// The nine hex digits "7808156af" become "0007808156AF", padded with three zeros
				// to twelve and upper-cased.
				AddDevice(Form,"7808156af","GALRINOR WristClinic");
				Assert.Equal("0007808156AF",Get(GALRINOR+"Device0007808156AF","BTAddr"));
				// Each root gets its own default PIN, so the PIN assertions also show which root
				// was used.
				Assert.Equal("1234",Get(GALRINOR+"Device0007808156AF","PIN"));
				// With timeout 0, Receive only finds a message already written, so the command
				// must be sent before Add returns.
				Assert.Equal("<UpdateDeviceInfo>",Receive(CommandQueue,0));
				AddDevice(Form,"a1b2c3d4e5f6","A&D Weight Scale");
				Assert.Equal("A&D Weight Scale",Get(AnD+"DeviceA1B2C3D4E5F6","Desc"));
				Assert.Equal("PW WMAP2",Get(AnD+"DeviceA1B2C3D4E5F6","PIN"));
				Assert.Contains("A1B2C3D4E5F6  A&D Weight Scale",Find<ListBox>(Form,"Devices_DevList").Items.Cast<object>());
			}
		}

		[Fact]
		public void AddRejectsABadOrTakenAddress()
		{
			StoreDevice(GALRINOR,"0007808156AF","GALRINOR WristClinic");
			using(MainForm Form=Start())
			{
				Assert.Equal("Incorrect Bluetooth address.",MessageOf(() => AddDevice(Form,"00:11","A&D Weight Scale")));
				// This pads to the stored GALRINOR address, and the description picks the AnD
				// root, so the duplicate check must look across both roots.
				Assert.Equal("A device with this address already exists.",MessageOf(() => AddDevice(Form,"7808156AF","A&D Weight Scale")));
				// Neither refusal may leave a key behind in either root.
				Assert.Equal(0,SubKeyCount(AnD));
				Assert.Equal(1,SubKeyCount(GALRINOR));
			}
		}

		[Fact]
		public void DeleteRemovesThePickedDevice()
		{
			StoreDevice(GALRINOR,"0007808156AF","GALRINOR WristClinic");
			StoreDevice(AnD,"A1B2C3D4E5F6","A&D Weight Scale");
			using(MainForm Form=Start())
			{
				ListBox List=Find<ListBox>(Form,"Devices_DevList");
				Assert.Equal("Please select a device.",MessageOf(() => Press(Form,"Devices_DelButton")));
				// Index 1 is the AnD device, because that root is listed second.
				List.SelectedIndex=1;
				Press(Form,"Devices_DelButton");
				Assert.Equal(0,SubKeyCount(AnD));
				Assert.Equal("<UpdateDeviceInfo>",Receive(CommandQueue,0));
				List.SelectedIndex=0;
				Press(Form,"Devices_DelButton");
				Assert.Equal(0,SubKeyCount(GALRINOR));
				Assert.Empty(List.Items);
			}
		}
	}
}
