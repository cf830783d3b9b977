using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PictureSizer
{
	public class ParamEventArgs : EventArgs
	{
		public string[] strArgs;
		public bool bNewInstance;
	}

	public delegate void ParamEventHandler(object sender, ParamEventArgs event_args);

	/// <summary>
	/// The first run owns a port on 127.0.0.1 and, while its own event lasts, takes the files of later runs.
	/// </summary>
	public class SingleInstanceHandler
	{
		private const int Port = 47811;
		private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, Port);

		public event ParamEventHandler ParamEvent;

		public void Run(string[] args)
		{
			try
			{
				m_Listener.Start();
			}
			catch (SocketException)
			{
				using (TcpClient client = new TcpClient("127.0.0.1", Port))
				using (StreamWriter writer = new StreamWriter(client.GetStream()))
					writer.Write(string.Join("\n", args));
				return;
			}
			new Thread(new ThreadStart(Listen)).Start();
			try
			{
				ParamEvent(this, new ParamEventArgs { strArgs = args, bNewInstance = true });
			}
			finally
			{
				m_Listener.Stop();
			}
		}
		private void Listen()
		{
			try
			{
				while (true)
					using (StreamReader reader = new StreamReader(m_Listener.AcceptTcpClient().GetStream()))
						ParamEvent(this, new ParamEventArgs { strArgs = reader.ReadToEnd().Split('\n'), bNewInstance = false });
			}
			catch (SocketException)
			{
				// Stop ends the wait for later runs.
			}
		}
	}
}
