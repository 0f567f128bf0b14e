using System.IO;
using System.Threading;
using Xunit;

namespace BelraLix.Tests
{
	public class ServiceTests : GatewayTest
	{
		[Fact]
		public void CheckShowsTheServiceReplyToTheTypedID()
		{
			Send(AckQueue,"stale reply");
			// Plays the service: the command it received comes back escaped, with a line break.
			Thread Service=new Thread(() =>
			{
				string Command=Receive(CommandQueue,10000);
				Send(AckQueue,Command.Replace("<","&lt;").Replace(">","&gt;")+"<br>online");
			});
			Service.Start();
			using(MainForm Form=Start())
			{
				Type(Form,"Users_UserID","12345678");
				Assert.Equal("<CheckUserOnline><UserID>12345678</UserID></CheckUserOnline> online",MessageOf(() => Press(Form,"Users_CheckOnline")));
			}
			Service.Join();
		}

		[Fact]
		public void CheckShowsAFailedReadOfTheReply()
		{
			// A file in place of the reply queue's folder makes every read fail.
			string Queue=Path.Combine(Path.GetTempPath(),AckQueue);
			Directory.Delete(Queue,true);
			File.WriteAllText(Queue,"");
			// Removed later, so that a check that keeps on reading ends instead of hanging.
			Thread Freer=new Thread(() => { Thread.Sleep(5000); File.Delete(Queue); });
			Freer.Start();
			using(MainForm Form=Start())
				Assert.StartsWith("<FatalExeption>",MessageOf(() => Press(Form,"Users_CheckOnline")));
			Freer.Join();
		}
	}
}
