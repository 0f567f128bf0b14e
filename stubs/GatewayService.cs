// Stand-in for the gateway's background service, which drives the Bluetooth devices and the web
// server and is not rebuilt here. It prints each command that Gateway setup sends on the command
// queue, and answers each <CheckUserOnline> on the reply queue with a reply naming the UserID it was
// asked about, escaped as the form expects (&lt; &gt; <br>).
using System;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Samples.Ipc;

namespace BelraLix
{
	public class GatewayService
	{
		static void Main()
		{
			IntPtr CommandHandle=PointToPointMessageQueueHelper.CreateMessageQueue(@"A77FF455-D023-42be-9CE5-3B0AE3C01CCD",true);
			byte[] Message=new byte[1024*8];
			int MessageLength;
			Console.WriteLine("Gateway service stand-in: waiting for commands");
			while(true)
			{
				if(!PointToPointMessageQueueHelper.ReadMessageQueue(CommandHandle,Message,1000,out MessageLength)) continue;
				string Command=Encoding.Unicode.GetString(Message,0,MessageLength);
				Console.WriteLine(Command);
				Match UserID=Regex.Match(Command,"<CheckUserOnline><UserID>(.*)</UserID></CheckUserOnline>");
				if(!UserID.Success) continue;
				byte[] Ack=Encoding.Unicode.GetBytes("&lt;UserID&gt;"+UserID.Groups[1].Value+"&lt;/UserID&gt;<br>&lt;Online&gt;unknown: service stand-in&lt;/Online&gt;");
				IntPtr AckHandle=PointToPointMessageQueueHelper.CreateMessageQueue(@"D0991A22-5A35-43a4-8FC8-AFC8868F5F70",false);
				PointToPointMessageQueueHelper.WriteMessageQueue(AckHandle,Ack,Ack.Length);
				PointToPointMessageQueueHelper.CloseMessageQueue(AckHandle);
			}
		}
	}
}
