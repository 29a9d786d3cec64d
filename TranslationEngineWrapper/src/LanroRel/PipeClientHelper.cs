/*
 * Constructing a helper sends one UTF-8 line to a local named pipe, which is opened write-only and
 * waits up to the timeout for a server.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text;

namespace LanroRel
{
	public class PipeClientHelper
	{
		public static readonly string IPC_PIPESERVER_NAME = "KoryaV28K28pipeserver";
		public static readonly int IPC_CONNECT_TIMEOUT = 5000;	// ミリ秒

		public PipeClientHelper(string message)
		{
		  TransWorkerAccess(message);
		}

		private void TransWorkerAccess(string message)
		{
			try
			{
				using (var client = new NamedPipeClientStream(".", IPC_PIPESERVER_NAME, PipeDirection.Out))
				{
					// After 5000 ms with no listening server this throws TimeoutException, and the
					// catch rethrows it, so the constructor itself fails.
					client.Connect(IPC_CONNECT_TIMEOUT);

					using (var sw = new StreamWriter(client, Encoding.UTF8))
					{
						sw.WriteLine(message);
						sw.Flush();
						Console.WriteLine("Sent: " + message);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
