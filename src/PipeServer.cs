using System.IO.Pipes;
using System.Threading;

namespace DA68Sharp
{
    /// <summary>
    /// Waits on the named pipe DA68SharpNamedPipeServer on a thread of its own, one client at a
    /// time, until it is stopped.
    /// </summary>
    public class PipeServer
    {
        public const string PipeName = "DA68SharpNamedPipeServer";

        private Thread serverThread;

        private NamedPipeServerStream pipe;

        private volatile bool running;

        public void Start()
        {
            running = true;
            serverThread = new Thread(ServerLoop) { IsBackground = true };
            serverThread.Start();
        }

        public bool HasClient()
        {
            NamedPipeServerStream current = pipe;
            return current != null && current.IsConnected;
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
