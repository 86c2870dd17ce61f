// The game server's stand-in, not the game server: it listens on 127.0.0.1, reads the client's frames
// ([u16 length][RC4: type, id, u16 body length, body]), answers the key request (msgID 1) with a
// Login.loginKeyRet holding its own key, then uses that key, and sends every later frame's message id
// and body back unchanged. No game logic.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class LoopbackServer
    {
        public byte[] Key = new byte[8];
        TcpListener m_Listener;

        public LoopbackServer()
        {
            new Random().NextBytes(Key);
        }

        // Port 0 takes any free port; returns the port listened on.
        public int Start(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            m_Listener.Stop();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = m_Listener.AcceptTcpClient();
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        void Serve(TcpClient c)
        {
            byte[] key = new byte[8];
            try
            {
                NetworkStream ns = c.GetStream();
                byte[] head = new byte[2];
                while (true)
                {
                    ns.ReadExactly(head, 0, 2);
                    int n = head[0] | head[1] << 8;
                    byte[] plain = Rc4(key, Read(ns, n - 2));
                    int msgID = plain[0] * 1000 + plain[1];
                    Console.WriteLine("GameServer: msgID " + msgID + ", " + (n - 6) + " bytes");
                    if (msgID == 1)
                    {
                        Login.loginKeyRet ret = new Login.loginKeyRet();
                        Random r = new Random();
                        for (int k = 0; k < 256; k++)
                        {
                            ret.key.Add(k % 32 == 8 ? Key[k / 32] : r.Next(256));
                        }
                        MemoryStream ms = new MemoryStream();
                        ProtoBuf.Serializer.Serialize(ms, ret);
                        ns.Write(Frame(key, 1, ms.ToArray()));
                        key = Key;
                    }
                    else
                    {
                        ns.Write(Frame(key, msgID, plain.AsSpan(4).ToArray()));
                    }
                }
            }
            catch (Exception)
            {
            }
            c.Close();
        }

        static byte[] Read(Stream s, int n)
        {
            byte[] b = new byte[n];
            s.ReadExactly(b, 0, n);
            return b;
        }

        // One frame as the client reads it, encrypted with key.
        public static byte[] Frame(byte[] key, int msgID, byte[] body)
        {
            byte[] plain = new byte[body.Length + 4];
            plain[0] = (byte)(msgID / 1000);
            plain[1] = (byte)(msgID % 1000);
            plain[2] = (byte)body.Length;
            plain[3] = (byte)(body.Length >> 8);
            body.CopyTo(plain, 4);
            byte[] f = new byte[body.Length + 6];
            f[0] = (byte)f.Length;
            f[1] = (byte)(f.Length >> 8);
            Rc4(key, plain).CopyTo(f, 2);
            return f;
        }

        static byte[] Rc4(byte[] key, byte[] data)
        {
            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                s[i] = (byte)i;
            }
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
            }
            byte[] o = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                (s[i], s[j]) = (s[j], s[i]);
                o[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return o;
        }
    }
}
