// Stand-in for the network device that Access_Network_IP talks to, which is not on this machine.
// It listens on 127.0.0.1 at the port given as its first argument (50000 when none), takes one
// connection after another, and writes back each chunk of bytes it reads, unchanged, until the
// client closes.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace EchoDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int intPort = args.Length > 0 ? int.Parse(args[0]) : 50000;
            TcpListener listener = new TcpListener(IPAddress.Loopback, intPort);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + intPort);

            byte[] bytes = new byte[4096];
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("Connected");
                    NetworkStream stream = client.GetStream();
                    try
                    {
                        int intLength;
                        while ((intLength = stream.Read(bytes, 0, bytes.Length)) > 0)
                        {
                            stream.Write(bytes, 0, intLength);
                        }
                    }
                    catch (IOException)
                    {
                        // The client reset the connection; wait for the next one.
                    }
                }
            }
        }
    }
}
