using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class cRIO_SchnittstelleTests
{
    [Fact]
    public void StartSendStop()
    {
        // Port 0 lets the OS pick a free port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var schnittstelle = new cRIO_Schnittstelle.cRIO_Schnittstelle();
        schnittstelle.cRIOStart("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        // cRIOStart connects before this Accept; the pending connection waits in the listener's
        // backlog.
        using var cRIO = listener.AcceptTcpClient();
        var stream = cRIO.GetStream();
        byte[] buffer = new byte[25];

        // Both the first and the last digit of each answer count, so a shifted column shows;
        // the answer comes in two pieces, so all 25 bytes must be read
        stream.Write(Encoding.ASCII.GetBytes("AI! 1.0000"));
        var rest = new Thread(() =>
        {
            stream.ReadExactly(buffer);
            Thread.Sleep(100);
            stream.Write(Encoding.ASCII.GetBytes("0006 0.00012345"));
        });
        rest.Start();
        float[] fAI = schnittstelle.cRIOSend(new float[] { 1.5f, 0.25f });
        rest.Join();
        // A 4-byte tag, then two 10-character values: 4 + 10 + 1 + 10 = 25 bytes.
        Assert.Equal("AI? 1.50000000 0.25000000", Encoding.ASCII.GetString(buffer));
        Assert.Equal(new float[] { 1.00000006f, 0.00012345f }, fAI);

        schnittstelle.cRIOStop();
        stream.ReadExactly(buffer);
        Assert.Equal("END 0,00000000 0,00000000", Encoding.ASCII.GetString(buffer));
        // Read returning 0 shows that cRIOStop closed the connection.
        Assert.Equal(0, stream.Read(buffer));
        listener.Stop();
    }
}
