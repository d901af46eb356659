/*
 * Drives frmMain's TCP command service with real loopback clients. It covers a logged and played
 * command, malformed, split and echoed input, a reset client, two clients registering at once, the
 * client limit and Disconnect All. The constructor hooks SocketWrench.OnAccept to frmMain's
 * private Socket_OnAccept and listens on a free port. Dispose stops the listener, ends the
 * sessions and closes the test's clients. The tests judge the server through ActivityLog.txt,
 * ErrorLog.txt and tone.wav, which the form writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SocketTools;
using Xunit;

namespace TesTone.Tests
{
    /// <summary>
    /// Begins behind the licence check: the listener is set up as frmMain_Load does once the
    /// licence passes, on this machine's loopback and a free port.
    /// </summary>
    public class ServerTests : IDisposable
    {
        readonly frmMain form = new frmMain();
        readonly SocketWrench listener = new SocketWrench();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly int port;

        public ServerTests()
        {
            Beside.Reset();
            // The window exists, as it does when frmMain_Load starts the listener; this thread is its own.
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            // Socket_OnAccept is private, so it is found by reflection and bound to this form with
            // CreateDelegate.
            MethodInfo onAccept = typeof(frmMain).GetMethod("Socket_OnAccept", BindingFlags.Instance | BindingFlags.NonPublic);
            listener.OnAccept += (SocketWrench.OnAcceptEventHandler)Delegate.CreateDelegate(typeof(SocketWrench.OnAcceptEventHandler), form, onAccept);
            listener.Blocking = false;
            // Port 0 lets the system choose a free port. The port is read, then released for
            // Listen to use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Listen starts a background accept thread, and OnAccept is raised on that thread for
            // each connection.
            Assert.True(listener.Listen("127.0.0.1", port));
        }

        public void Dispose()
        {
            // The listener is stopped first, so no new session can arrive while TerminateClients
            // ends the existing ones.
            listener.Disconnect();
            form.TerminateClients();
            clients.ForEach(c => c.Close());
        }

        NetworkStream Connect()
        {
            TcpClient client = new TcpClient("127.0.0.1", port);
            // With a receive timeout, a read that never gets data fails the test instead of
            // hanging it.
            client.ReceiveTimeout = 10000;
            clients.Add(client);
            return client.GetStream();
        }

        static void Send(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            // Gives the server time to take in this text before the next Send, so two Sends
            // normally reach it as separate reads.
            Thread.Sleep(300);
        }

        static bool ClosedByServer(NetworkStream stream)
        {
            // Read returns 0 only when the server has closed the connection. An open but silent
            // connection throws when the timeout runs out.
            return stream.Read(new byte[16], 0, 16) == 0;
        }

        [Fact]
        public void CommandIsLoggedAndPlayed()
        {
            // The message means duration 02, volume 05, tone 5. The log shows them as tone[5],
            // length[2], vol[5].
            Send(Connect(), "[02,05,5]");

            Assert.True(Beside.WaitFor("ActivityLog.txt", "Service IP cmnd tone[5], length[2], vol[5]"));
            double seconds;
            // 770 and 1336 Hz are key 5, which must sound. 697 and 1209 Hz are key 1, which must
            // be absent.
            double[] amplitudes = Beside.Tone(out seconds, 770, 1336, 697, 1209);
            Assert.Equal(1.0, seconds, 2);
            Assert.All(amplitudes.Take(2), a => Assert.InRange(a, 4500, 5500));
            Assert.All(amplitudes.Skip(2), a => Assert.InRange(a, 0, 100));
        }

        [Fact]
        public void MalformedSplitAndEchoedCommands()
        {
            form.bEchoIPchars = true;
            NetworkStream stream = Connect();

            // The 'x' is the message's third character. With echo on, the server sends back every
            // character it receives, even from a bad message. The loop keeps reading because Read
            // may return fewer than 9 bytes.
            Send(stream, "[0x,05,5]");
            Assert.True(Beside.WaitFor("ErrorLog.txt", "Byte(3) invalid[x]"));
            byte[] echo = new byte[9];
            for (int read = 0; read < 9; ) { read += stream.Read(echo, read, 9 - read); }
            Assert.Equal("[0x,05,5]", Encoding.ASCII.GetString(echo));

            // The two pieces must be joined into one command, "[01,00,1]": length 1, volume 0,
            // tone 1.
            Send(stream, "[01,0");
            Send(stream, "0,1]");
            Assert.True(Beside.WaitFor("ActivityLog.txt", "tone[1], length[1], vol[0]"));
            // After the wait there must still be only one command line, and no error about the
            // pieces themselves.
            Thread.Sleep(1500);
            Assert.Single(Beside.Read("ActivityLog.txt").Split('\n'), l => l.Contains("Service IP cmnd"));
            Assert.DoesNotContain("Incorrect msg", Beside.Read("ErrorLog.txt"));
        }

        /// <summary>
        /// Pumps the form's messages, as its window would, until the status bar shows the count.
        /// </summary>
        static string Counted(ToolStripStatusLabel count, string expected)
        {
            // DoEvents pumps this thread's messages. This thread created the form's window, so
            // work that socket threads pass to the window runs only here.
            for (int i = 0; i < 100 && count.Text != expected; i++) { Application.DoEvents(); Thread.Sleep(100); }
            return count.Text;
        }

        [Fact]
        public void ResetClientIsCountedOnTheWindowsThreadAndUnregisteredWithNoReplay()
        {
            ToolStripStatusLabel count = Beside.Field<ToolStripStatusLabel>(form, "tsslClientCount");
            List<Thread> setters = new List<Thread>();
            // Records the thread behind each change to the label, to prove all of them ran on the
            // window's thread.
            count.TextChanged += (s, e) => setters.Add(Thread.CurrentThread);
            TcpClient client = new TcpClient("127.0.0.1", port);

            Assert.Equal("1", Counted(count, "1"));
            Send(client.GetStream(), "[01,00,1]");
            // Lingering on with a zero timeout makes Close send a reset instead of a normal close.
            // The server must then drop the client without replaying the last command, which the
            // single command line checks.
            client.Client.LingerState = new LingerOption(true, 0);
            client.Client.Close();

            Assert.Equal("0", Counted(count, "0"));
            Assert.All(setters, t => Assert.Same(Thread.CurrentThread, t));
            Assert.Single(Beside.Read("ActivityLog.txt").Split('\n'), l => l.Contains("Service IP cmnd"));
        }

        [Fact]
        public void ClientsRegisteringAtOnceAreAllKept()
        {
            // The Barrier releases both threads together, and 200 rounds make a lost registration
            // likely to show. UnregisterClient returning true for both sessions means both were
            // kept.
            for (int round = 0; round < 200; round++)
            {
                // Clears the client list so each round starts empty.
                form.TerminateClients();
                SessionClass[] sessions = { new SessionClass(), new SessionClass() };
                Barrier barrier = new Barrier(2);
                Thread[] threads = sessions.Select(s => new Thread(() => { barrier.SignalAndWait(); form.RegisterClient(s, Thread.CurrentThread); })).ToArray();
                Array.ForEach(threads, t => t.Start());
                Array.ForEach(threads, t => t.Join());
                Assert.All(sessions, s => Assert.True(form.UnregisterClient(s)));
            }
        }

        /// <summary>
        /// File > Disconnect All, answered as a user would: Yes to its question.
        /// </summary>
        string DisconnectAll()
        {
            // The message box opens on OnUiThread's STA thread. Its seen handler records the
            // caption and answers Yes before the timer closes the box.
            string asked = null;
            Beside.OnUiThread(main => Beside.Call(form, "tsmiDisconnectAll_Click", null, EventArgs.Empty),
                box => { asked = box.Text; box.DialogResult = DialogResult.Yes; });
            return asked;
        }

        [Fact]
        public void SixthClientIsRefusedAndDisconnectAllEndsEverySession()
        {
            // With no clients, Disconnect All shows a box captioned "Error" instead of asking its
            // question.
            Assert.Equal("Error", DisconnectAll());

            // One at a time, as the program registers them.
            List<NetworkStream> five = new List<NetworkStream>();
            // Each connection waits up to five seconds for its "accepted connection" log line
            // before the next one connects.
            for (int n = 1; n <= 5; n++)
            {
                five.Add(Connect());
                for (int i = 0; i < 50 && Beside.Read("ActivityLog.txt").Split('\n').Count(l => l.Contains("accepted connection")) < n; i++) { Thread.Sleep(100); }
            }

            // The sixth connection is over the limit, so the server closes it at once and logs the
            // refusal.
            NetworkStream sixth = Connect();
            Assert.True(ClosedByServer(sixth));
            Assert.True(Beside.WaitFor("ErrorLog.txt", "unable to accept connection, too many active clients"));

            // With sessions open, the question is captioned "Disconnect". Once it is answered Yes,
            // every one of the five connections must be closed.
            Assert.Equal("Disconnect", DisconnectAll());
            Assert.Contains("All active client sessions terminated", Beside.Read("ActivityLog.txt"));
            Assert.All(five, s => Assert.True(ClosedByServer(s)));
        }
    }
}
