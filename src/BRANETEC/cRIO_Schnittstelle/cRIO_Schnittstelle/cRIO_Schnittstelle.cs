using System;
using System.Collections.Generic;                   // For List
using System.Net.Sockets;
using System.Text;
using System.IO;                                    // For IOException
using System.Globalization;                         // For CultureInfo

namespace cRIO_Schnittstelle
{
    public class cRIO_Schnittstelle
    {
        private byte[] byteBuffer = new byte[25];           // Buffer for reading data
        /// <summary>
        /// The same array is returned on every call, so the next cRIOSend overwrites values a
        /// caller still holds.
        /// </summary>
        private float[] fAI = new float[2];

        TcpClient client = null;
        NetworkStream netStream = null;

        string sSendText;
        string sRead;
        

        /// <summary>
        /// Starts the connection to the cRIO cluster. This should be called before cRIOSend
        /// </summary>
        public void cRIOStart(string IPAdresse, int port)
        {
            
            // Start the TCP connection
            client = new TcpClient(IPAdresse, port);

            // Get the stream used to read and write to
            netStream = client.GetStream();
        }


        /// <summary>
        /// Writes to the Analog Outlets of the cRIO
        /// Reads the Analog Inlets after writing
        /// Returns the Inlet Values
        /// Must be called after cRIOStart
        /// </summary>
        public float[] cRIOSend(float[] fAO)
        {
            // Encoding of Text to prepare sending
            sSendText = "AI? " + fAO[0].ToString("0.00000000", CultureInfo.CreateSpecificCulture("en-us")) +
                                    " " + fAO[1].ToString("0.00000000", CultureInfo.CreateSpecificCulture("en-us"));
            // Each frame is exactly 25 ASCII bytes: a 4-char header, then two 10-char values split
            // by a space. Example: "AI? 1.23456789 0.50000000" is 4+10+1+10 = 25.
            byteBuffer = Encoding.ASCII.GetBytes(sSendText);

            // Write area
            netStream.Write(byteBuffer, 0, 25);                 // Actual sending of bytes

            // Read area
            try
            {
                netStream.ReadExactly(byteBuffer, 0, 25);       // Read bytes
            }
            catch (ObjectDisposedException)
            {
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            sRead = Encoding.ASCII.GetString(byteBuffer);       // Return the bytes as string


            // Converting area
            fAI[0] = float.Parse(sRead.Substring(4, 10), CultureInfo.CreateSpecificCulture("en-us"));
            // The offsets 4 and 15 match the frame layout, so each value is the 10 characters
            // after the header or after the separating space.
            fAI[1] = float.Parse(sRead.Substring(15, 10), CultureInfo.CreateSpecificCulture("en-us"));


            // Returning area
            return fAI;
        }



        /// <summary>
        /// Sends the 25-byte END frame, then closes the stream and the client. cRIOStart must have
        /// run first.
        /// </summary>
        public void cRIOStop()
        {
            // Encoding of stop-sign to prepare sending
            sSendText = "END 0,00000000 0,00000000";
            Byte[] sendBytes = Encoding.ASCII.GetBytes(sSendText);

            // Write area
            netStream.Write(sendBytes, 0, sendBytes.Length);    // Actual sending of bytes

            // Closing-Off area
            netStream.Close();
            client.Close();
        }
    }
}
