using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Samples.Ipc;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace BelraLix.Tests
{
	// Each test starts on a fresh copy of the shipped registry and on empty service queues, and
	// starts MainForm as Main does.
	public abstract class GatewayTest
	{
		protected const string CommandQueue=@"A77FF455-D023-42be-9CE5-3B0AE3C01CCD";
		protected const string AckQueue=@"D0991A22-5A35-43a4-8FC8-AFC8868F5F70";
		static readonly string ShippedRegistry=Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"../../../../src/registry"));
		static readonly string TestRegistry=Path.Combine(Path.GetTempPath(),"gateway-setup-tests");

		static GatewayTest()
		{
			// Mono reads the registry's folder once, at its first use.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",TestRegistry);
			Environment.CurrentDirectory=AppDomain.CurrentDomain.BaseDirectory;
		}

		protected GatewayTest()
		{
			// Mono keeps the values of keys still open, such as those a form never closes, in memory:
			// they are dropped, so that the form reads the fresh copy.
			Type KeyHandler=typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
			foreach(string Table in new string[]{"key_to_handler","dir_to_handler"})
				((Hashtable)KeyHandler.GetField(Table,BindingFlags.NonPublic|BindingFlags.Static).GetValue(null)).Clear();
			if(Directory.Exists(TestRegistry)) Directory.Delete(TestRegistry,true);
			foreach(string ValuesFile in Directory.GetFiles(ShippedRegistry,"values.xml",SearchOption.AllDirectories))
			{
				string Copy=TestRegistry+ValuesFile.Substring(ShippedRegistry.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(Copy));
				File.Copy(ValuesFile,Copy);
			}
			while(Receive(CommandQueue,0)!=null);
			while(Receive(AckQueue,0)!=null);
		}

		protected static MainForm Start()
		{
			MainForm Form=new MainForm();
			Form.Show();
			Application.DoEvents();
			return Form;
		}

		protected static void Set(string Key,string Name,object Value)
		{
			using(RegistryKey RegKey=Registry.LocalMachine.CreateSubKey(Key)) RegKey.SetValue(Name,Value);
		}

		protected static object Get(string Key,string Name)
		{
			using(RegistryKey RegKey=Registry.LocalMachine.OpenSubKey(Key)) return RegKey==null?null:RegKey.GetValue(Name);
		}

		protected static void Remove(string Key,string Name)
		{
			using(RegistryKey RegKey=Registry.LocalMachine.OpenSubKey(Key,true)) RegKey.DeleteValue(Name);
		}

		protected static int SubKeyCount(string Key)
		{
			using(RegistryKey RegKey=Registry.LocalMachine.OpenSubKey(Key)) return RegKey.SubKeyCount;
		}

		protected static T Find<T>(Form Form,string Name) where T:Control
		{
			return (T)Form.Controls.Find(Name,true)[0];
		}

		protected static void Type(Form Form,string Name,string Text)
		{
			Find<Control>(Form,Name).Text=Text;
		}

		// Clicks a button as a user does: its tab is shown first, and a disabled button does nothing.
		protected static void Press(Form Form,string Name)
		{
			Button Button=Find<Button>(Form,Name);
			((TabControl)Button.Parent.Parent).SelectedTab=(TabPage)Button.Parent;
			Button.PerformClick();
		}

		// The text of the message box that Action shows, which is then closed; null if none shows.
		protected static string MessageOf(Action Action)
		{
			string Text=null;
			using(Timer Closer=new Timer(){Interval=200})
			{
				Closer.Tick+=delegate
				{
					foreach(Form Open in Application.OpenForms)
						if(Open.GetType().Name=="MessageBoxForm")
						{
							Text=(string)Open.GetType().GetField("msgbox_text",BindingFlags.NonPublic|BindingFlags.Instance).GetValue(Open);
							Open.Close();
							return;
						}
				};
				Closer.Start();
				Action();
			}
			return Text;
		}

		protected static string Receive(string Queue,int Timeout)
		{
			IntPtr Handle=PointToPointMessageQueueHelper.CreateMessageQueue(Queue,true);
			byte[] Message=new byte[1024*8];
			int Length;
			bool Received=PointToPointMessageQueueHelper.ReadMessageQueue(Handle,Message,Timeout,out Length);
			PointToPointMessageQueueHelper.CloseMessageQueue(Handle);
			return Received?Encoding.Unicode.GetString(Message,0,Length):null;
		}

		protected static void Send(string Queue,string Text)
		{
			IntPtr Handle=PointToPointMessageQueueHelper.CreateMessageQueue(Queue,false);
			byte[] Message=Encoding.Unicode.GetBytes(Text);
			PointToPointMessageQueueHelper.WriteMessageQueue(Handle,Message,Message.Length);
			PointToPointMessageQueueHelper.CloseMessageQueue(Handle);
		}
	}
}
