// Working replacement for Microsoft.Samples.Ipc.PointToPointMessageQueueHelper, which wraps the
// device system's named point-to-point message queues. Here a queue is a folder named after it under
// the temp folder and a message is a file in that folder, taken oldest first, so that processes of
// this machine can talk through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Microsoft.Samples.Ipc
{
	public static class PointToPointMessageQueueHelper
	{
		private static readonly Dictionary<IntPtr,string> Queues=new Dictionary<IntPtr,string>();
		private static int LastHandle;

		public static IntPtr CreateMessageQueue(string Name, bool ReadAccess)
		{
			string Folder=Path.Combine(Path.GetTempPath(),Name);
			Directory.CreateDirectory(Folder);
			lock(Queues)
			{
				IntPtr Handle=new IntPtr(++LastHandle);
				Queues.Add(Handle,Folder);
				return Handle;
			}
		}

		public static void CloseMessageQueue(IntPtr Handle)
		{
			lock(Queues) Queues.Remove(Handle);
		}

		private static string QueueFolder(IntPtr Handle)
		{
			lock(Queues) return Queues[Handle];
		}

		// A message longer than its buffer is cut to what the buffer holds.
		public static void WriteMessageQueue(IntPtr Handle, byte[] Message, int Length)
		{
			byte[] Data=new byte[Math.Min(Length,Message.Length)];
			Array.Copy(Message,Data,Data.Length);
			string FileName=Path.Combine(QueueFolder(Handle),DateTime.UtcNow.Ticks.ToString("D19")+"-"+Guid.NewGuid().ToString("N"));
			// Written under another name first, so that a reader never sees half a message.
			File.WriteAllBytes(FileName+".tmp",Data);
			File.Move(FileName+".tmp",FileName+".msg");
		}

		// False when no message came within Timeout milliseconds.
		public static bool ReadMessageQueue(IntPtr Handle, byte[] Buffer, int Timeout, out int Length)
		{
			string Folder=QueueFolder(Handle);
			DateTime End=DateTime.UtcNow.AddMilliseconds(Timeout);
			do
			{
				string[] Messages=Directory.GetFiles(Folder,"*.msg");
				Array.Sort(Messages,StringComparer.Ordinal);
				foreach(string Message in Messages)
				{
					// Renaming claims the message, so that two readers never both take it.
					string Taken=Message+"."+Guid.NewGuid().ToString("N");
					try
					{
						File.Move(Message,Taken);
					}
					catch(IOException)
					{
						continue;
					}
					byte[] Data=File.ReadAllBytes(Taken);
					File.Delete(Taken);
					Length=Math.Min(Data.Length,Buffer.Length);
					Array.Copy(Data,Buffer,Length);
					return true;
				}
				Thread.Sleep(10);
			}while(DateTime.UtcNow<End);
			Length=0;
			return false;
		}
	}
}
