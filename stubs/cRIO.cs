// Stand-in for the cRIO device: answers the library's 25-byte commands, its analog inputs wired to its outputs.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
byte[] buffer = new byte[25];
while (true)
{
    using var client = listener.AcceptTcpClient();
    var stream = client.GetStream();
    while (stream.ReadAtLeast(buffer, 25, false) == 25 && Encoding.ASCII.GetString(buffer).StartsWith("AI? "))
    {
        string[] sAO = Encoding.ASCII.GetString(buffer, 4, 21).Split(' ');
        float fAO0 = float.Parse(sAO[0], CultureInfo.InvariantCulture);
        float fAO1 = float.Parse(sAO[1], CultureInfo.InvariantCulture);
        stream.Write(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "AI! {0:0.00000000} {1:0.00000000}", fAO0, fAO1)));
    }
}
