using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace DA68Sharp
{
    /// <summary>
    /// Waits on the named pipe DA68SharpNamedPipeServer on a thread of its own, one client at a
    /// time, until it is stopped. Only the first running instance of the program serves the pipe.
    /// </summary>
    public class PipeServer
    {
        public const string PipeName = "DA68SharpNamedPipeServer";

        private Thread serverThread;

        private NamedPipeServerStream pipe;

        private volatile bool running;

        public void Start()
        {
            if (AnotherServerIsRunning())
            {
                return;
            }
            running = true;
            serverThread = new Thread(ServerLoop) { IsBackground = true };
            serverThread.Start();
        }

        /// <summary>
        /// False only while this server waits for a client, the one case in which a client must
        /// connect before the server can stop.
        /// </summary>
        public bool HasClient()
        {
            NamedPipeServerStream current = pipe;
            return !running || (current != null && current.IsConnected);
        }

        public void AbortThread()
        {
            running = false;
        }

        public void Stop()
        {
            running = false;
            if (serverThread != null && !serverThread.Join(2000))
            {
                pipe?.Dispose();
            }
            serverThread = null;
        }

        private static bool AnotherServerIsRunning()
        {
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", PipeName))
            {
                try
                {
                    client.Connect(100);
                    return true;
                }
                catch (Exception e) when (e is TimeoutException || e is IOException)
                {
                    return false;
                }
            }
        }

        private void ServerLoop()
        {
            while (running)
            {
                using (pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1))
                {
                    pipe.WaitForConnection();
                    if (pipe.IsConnected)
                    {
                        pipe.Disconnect();
                    }
                }
                pipe = null;
            }
        }
    }
}
