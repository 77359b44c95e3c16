// Stand-in for the game's server, which a fight's pictures are written to: a TCP listener on
// loopback that reads "avatar<Base64>%$%" frames and keeps the last picture. Port 0 takes a free one.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
	private TcpListener listener;
	public int port;
	public string lastPicture = string.Empty;

	public GameServer (int port)
	{
		listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread (accept) { IsBackground = true }.Start ();
	}

	private void accept ()
	{
		while (true) {
			TcpClient client = listener.AcceptTcpClient ();
			new Thread (() => read (client)) { IsBackground = true }.Start ();
		}
	}

	private void read (TcpClient client)
	{
		NetworkStream stream = client.GetStream ();
		StringBuilder text = new StringBuilder ();
		byte[] buffer = new byte[4096];
		int count;
		try {
			while ((count = stream.Read (buffer, 0, buffer.Length)) > 0) {
				text.Append (Encoding.ASCII.GetString (buffer, 0, count));
				int end;
				while ((end = text.ToString ().IndexOf ("%$%")) >= 0) {
					string frame = text.ToString (0, end);
					text.Remove (0, end + 3);
					if (frame.StartsWith ("avatar")) {
						lastPicture = frame.Substring (6);
					}
				}
			}
		} catch (IOException) {
			// The game closed its connection.
		}
	}
}
