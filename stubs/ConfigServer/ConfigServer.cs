// Stand-in for the maker's config server: a loopback HTTP server on a free port that answers every
// GET with the JSON config file kept beside this file (config.json).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace ConfigServer
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly string m_file;
        int m_requests;

        public string Address { get; private set; }
        public int Requests { get { return m_requests; } }

        public Server()
        {
            m_file = ConfigFile();
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Address = "http://127.0.0.1:" + port;
            m_listener.Prefixes.Add(Address + "/");
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        static string ConfigFile([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "config.json");
        }

        void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = m_listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                Interlocked.Increment(ref m_requests);
                byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(m_file));
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        // The server goes down: later requests are refused.
        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
