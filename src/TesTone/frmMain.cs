/*
 * Hosts a desktop DTMF tone generator: a 4x4 on-screen keypad plays dual-frequency tones locally,
 * while a non-blocking listen socket accepts TCP clients and starts one STA worker thread per
 * connection. Keypad clicks flow through btn1_Click into SoundTone, which clamps duration and
 * volume, maps the key to a low/high frequency pair, renders both notes into an in-memory stream
 * and plays it synchronously. Accepted connections get a SessionClass holding a reference back to
 * the form, and the shared Client table, guarded by oClientLock, tracks registered sessions and
 * their threads, with status-bar updates marshalled to the UI thread through BeginInvoke. Settings
 * live in an INI file beside the executable; they are read once at load, before the socket
 * listens, and written back whenever a keypad option changes. Errors and activity go to two text
 * logs, each of which rolls over to a timestamped archive once it passes a size limit.
 */
using System;
using System.Data;
using System.Drawing;
// Imported Class Namespaces
using System.IO;
using System.Media;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace TesTone
{
    /// <summary>
    /// Purpose: To provide outbound (e.g. Assembler Room) with a remote TCP/IP server that responds
    ///          to various commands that manipulate the DTMF tone generator, as well as an onscreen
    ///          graphical keypad to play the tones locally via the WinForm UI.
    /// </summary>
    public partial class frmMain : Form
    {
        // System constants
        // - Status Codes:  Null is natural, however, if status code not set elsewhere in code
        //                  then will be recognized as failure.
        //                  Only if set somewhere else in code can OK result actually be returned.
        public const string gcVERSION_STRING = "01-00-00-02 - 06/25/2009";  // Update this string for each new release
        /// <summary>
        /// gcYES and gcNO are passed as the last argument of RecordError and RecordSysLogItem; only
        /// gcYES (1) makes those methods show a message box in addition to writing the log.
        /// </summary>
        public const byte gcYES = 1;
        public const byte gcNO = 0;
        public const byte gcOK = 1;
        public const byte gcFAIL = 0;
        /// <summary>
        /// Upper bound for iLastSessionId; once the counter reaches Int32.MaxValue, the next
        /// accepted connection wraps it to 0 instead of overflowing.
        /// </summary>
        public const Int32 gcSESSIONID_ROLLOVER = Int32.MaxValue;  // Default Max for int32
        /// <summary>
        /// Enforced in RegisterClient: once iActiveClients reaches this count, further
        /// registrations are refused and logged.
        /// </summary>
        public const byte gcMAX_CONNECTIONS = 5;
        /// <summary>
        /// Fallback listen port when the INI has no Server Port value, and the value written when
        /// the INI is first created.
        /// </summary>
        public const int gcDEFAULT_SERVERPORT = 1350;     // Server IP port to listen on
        public const int gcDECODEBUF_SIZE = 1*1024;       // 1 Kilobyte size decoding buffer (temporary for processing)

        /// <summary>
        /// Tempo handed to the SongWriter; at 120 beats per minute one beat lasts 60 / 120 = 0.5 s,
        /// which lines up with the half-second duration units shown on the form.
        /// </summary>
        public const Int32 gcPLAYBACK_TEMPO_BPM = 120;

        /// <summary>
        /// Duration is counted in half-second steps; SoundTone clamps to this value and
        /// tbDuration_TextChanged rewrites the text box to it.
        /// </summary>
        public const int gcMAX_DURATION = 60;     // Max tone duration allowed for keypad operation - 30 seconds
        /// <summary>
        /// SoundTone multiplies the clamped volume by 1000, so this maximum of 10 becomes 10000 for
        /// the SongWriter.
        /// </summary>
        public const int gcMAX_VOLUME = 10;       // Max tone volume for keypad operation
        /// <summary>
        /// Seed value for a new INI and the fallback when the key is missing; two half-second
        /// steps.
        /// </summary>
        public const int gcDFLT_DURATION = 2;     // 1 second
        /// <summary>
        /// Seed volume for a new INI; SoundTone scales it to 5000.
        /// </summary>
        public const int gcDFLT_VOLUME = 5;        // 50%
        /// <summary>
        /// Both log writers compare the file length against this value times 1024, so rollover
        /// happens at 5,120,000 bytes.
        /// </summary>
        public const int gcMAXLOGFILESIZE = 5000; //5000 kilobyte size limit -Log file
        /// <summary>
        /// Every file name here is resolved against Application.StartupPath, so the logs and the
        /// INI sit beside the executable.
        /// </summary>
        public const string gcFILENAME_ERRORLOG = "ErrorLog.txt";       // Error Logfile
        public const string gcFILENAME_SYSINFOLOG = "ActivityLog.txt";  // System Information Logfile
        public const string gcFILENAME_PROGCFG = "Progcfg.ini";         // Program Configuration / Options File

        /// <summary>
        /// Loaded from the INI key Communication / Echo IP Chars in ReadProgConfig; stays false
        /// when the key is missing.
        /// </summary>
        public bool bEchoIPchars = false;

        /// <summary>
        /// Created in frmMain_Load; if its licence initialisation fails, the object exists but
        /// OnAccept is never wired and it never listens.
        /// </summary>
        private SocketTools.SocketWrench Socket;

        /// <summary>
        ///  Session Array stuff
        /// </summary>
        private struct SessionInfo
        {
            /// <summary>
            /// A slot counts as free when Session is null; RegisterClient reuses such slots before
            /// growing the table.
            /// </summary>
            public SessionClass Session;
            /// <summary>
            /// Worker thread started for the session in Socket_OnAccept; it is stored and cleared
            /// together with its session.
            /// </summary>
            public Thread Thread;
        }
        /// <summary>
        /// Starts with one empty slot; only indexes below iLastClient are ever scanned.
        /// </summary>
        private SessionInfo[] Client = new SessionInfo[1];
        /// <summary>
        /// High-water mark: the number of slots handed out since the last TerminateClients, and the
        /// loop bound for every scan of Client.
        /// </summary>
        private int iLastClient;
        /// <summary>
        /// Number of slots holding a non-null Session; shown in the status bar and compared with
        /// gcMAX_CONNECTIONS.
        /// </summary>
        private int iActiveClients;
        /// <summary>
        /// Guards the table. Client itself is replaced when the table grows, so it cannot be the lock.
        /// </summary>
        private readonly object oClientLock = new object();
        /// <summary>
        /// Incremented once per accepted connection and used only to name the worker thread.
        /// </summary>
        private Int32 iLastSessionId;
        /// <summary>
        /// Starts at the default and is replaced by the INI value in ReadProgConfig, which
        /// frmMain_Load calls before Listen.
        /// </summary>
        private int iServerListenPort = gcDEFAULT_SERVERPORT;

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public frmMain()
        {
            // Must run first: the keypad buttons below copy btn1's Size and Font, and btn1 exists
            // only after this call.
            InitializeComponent();

            //Associates the click handler onto all our dynamically created "keypad" buttons
            try
            {
                // The 15 remaining keys are built in code on a 4x4 grid, with digit columns at x =
                // 12, 50, 88, the letter column at 150, and rows at y = 20, 58, 96, 134. All are
                // sized and styled like btn1, and every one is wired to btn1_Click, which
                // identifies the key from its Text.
                Button Button2 = new Button();
                Button2.Tag = 2;
                Button2.Text = "2";
                Button2.Size = btn1.Size;
                Button2.Font = btn1.Font;
                Button2.Location = new Point(50, 20);
                this.gbButtons.Controls.Add(Button2);
                Button2.Click += new System.EventHandler(this.btn1_Click);

                Button Button3 = new Button();
                Button3.Tag = 3;
                Button3.Text = "3";
                Button3.Size = btn1.Size;
                Button3.Font = btn1.Font;
                Button3.Location = new Point(88, 20);
                this.gbButtons.Controls.Add(Button3);
                Button3.Click += new System.EventHandler(this.btn1_Click);

                Button Button4 = new Button();
                Button4.Tag = 4;
                Button4.Text = "4";
                Button4.Size = btn1.Size;
                Button4.Font = btn1.Font;
                Button4.Location = new Point(12, 58);
                this.gbButtons.Controls.Add(Button4);
                Button4.Click += new System.EventHandler(this.btn1_Click);

                Button Button5 = new Button();
                Button5.Tag = 5;
                Button5.Text = "5";
                Button5.Size = btn1.Size;
                Button5.Font = btn1.Font;
                Button5.Location = new Point(50, 58);
                this.gbButtons.Controls.Add(Button5);
                Button5.Click += new System.EventHandler(this.btn1_Click);

                Button Button6 = new Button();
                Button6.Tag = 6;
                Button6.Text = "6";
                Button6.Size = btn1.Size;
                Button6.Font = btn1.Font;
                Button6.Location = new Point(88, 58);
                this.gbButtons.Controls.Add(Button6);
                Button6.Click += new System.EventHandler(this.btn1_Click);

                Button Button7 = new Button();
                Button7.Tag = 7;
                Button7.Text = "7";
                Button7.Size = btn1.Size;
                Button7.Font = btn1.Font;
                Button7.Location = new Point(12, 96);
                this.gbButtons.Controls.Add(Button7);
                Button7.Click += new System.EventHandler(this.btn1_Click);

                Button Button8 = new Button();
                Button8.Tag = 8;
                Button8.Text = "8";
                Button8.Size = btn1.Size;
                Button8.Font = btn1.Font;
                Button8.Location = new Point(50, 96);
                this.gbButtons.Controls.Add(Button8);
                Button8.Click += new System.EventHandler(this.btn1_Click);

                Button Button9 = new Button();
                Button9.Tag = 9;
                Button9.Text = "9";
                Button9.Size = btn1.Size;
                Button9.Font = btn1.Font;
                Button9.Location = new Point(88, 96);
                this.gbButtons.Controls.Add(Button9);
                Button9.Click += new System.EventHandler(this.btn1_Click);

                // The bottom row is *, 0, # in the three digit columns, following the usual
                // telephone layout.
                Button ButtonStar = new Button();
                ButtonStar.Tag = 10;
                ButtonStar.Text = "*";
                ButtonStar.Size = btn1.Size;
                ButtonStar.Font = btn1.Font;
                ButtonStar.Location = new Point(12, 134);
                this.gbButtons.Controls.Add(ButtonStar);
                ButtonStar.Click += new System.EventHandler(this.btn1_Click);

                Button Button0 = new Button();
                Button0.Tag = 0;
                Button0.Text = "0";
                Button0.Size = btn1.Size;
                Button0.Font = btn1.Font;
                Button0.Location = new Point(50, 134);
                this.gbButtons.Controls.Add(Button0);
                Button0.Click += new System.EventHandler(this.btn1_Click);

                Button ButtonPound = new Button();
                ButtonPound.Tag = 11;
                ButtonPound.Text = "#";
                ButtonPound.Size = btn1.Size;
                ButtonPound.Font = btn1.Font;
                ButtonPound.Location = new Point(88, 134);
                this.gbButtons.Controls.Add(ButtonPound);
                ButtonPound.Click += new System.EventHandler(this.btn1_Click);

                // Letter keys A–D form the fourth column at x = 150; each pairs 1633 Hz with one
                // of the four row frequencies.
                Button ButtonA = new Button();
                ButtonA.Tag = 12;
                ButtonA.Text = "A";
                ButtonA.Size = btn1.Size;
                ButtonA.Font = btn1.Font;
                ButtonA.Location = new Point(150, 20);
                this.gbButtons.Controls.Add(ButtonA);
                ButtonA.Click += new System.EventHandler(this.btn1_Click);

                Button ButtonB = new Button();
                ButtonB.Tag = 13;
                ButtonB.Text = "B";
                ButtonB.Size = btn1.Size;
                ButtonB.Font = btn1.Font;
                ButtonB.Location = new Point(150, 58);
                this.gbButtons.Controls.Add(ButtonB);
                ButtonB.Click += new System.EventHandler(this.btn1_Click);

                Button ButtonC = new Button();
                ButtonC.Tag = 14;
                ButtonC.Text = "C";
                ButtonC.Size = btn1.Size;
                ButtonC.Font = btn1.Font;
                ButtonC.Location = new Point(150, 96);
                this.gbButtons.Controls.Add(ButtonC);
                ButtonC.Click += new System.EventHandler(this.btn1_Click);

                Button ButtonD = new Button();
                ButtonD.Tag = 15;
                ButtonD.Text = "D";
                ButtonD.Size = btn1.Size;
                ButtonD.Font = btn1.Font;
                ButtonD.Location = new Point(150, 134);
                this.gbButtons.Controls.Add(ButtonD);
                ButtonD.Click += new System.EventHandler(this.btn1_Click);

                //Create a tooltip, and associate the individual tooltips
                ToolTip buttonToolTip = new ToolTip();
                // Tooltips restate the frequency pair SoundTone selects for each key. The low tone
                // follows the row (697, 770, 852, 941 Hz) and the high tone follows the column
                // (1209, 1336, 1477, 1633 Hz), so any change to the switch in SoundTone should be
                // mirrored here.
                buttonToolTip.SetToolTip(btn1, "Frequencies: 1209Hz and 697Hz");
                buttonToolTip.SetToolTip(Button2, "Frequencies: 1336Hz and 697Hz");
                buttonToolTip.SetToolTip(Button3, "Frequencies: 1477Hz and 697Hz");
                buttonToolTip.SetToolTip(Button4, "Frequencies: 1209Hz and 770Hz");
                buttonToolTip.SetToolTip(Button5, "Frequencies: 1336Hz and 770Hz");
                buttonToolTip.SetToolTip(Button6, "Frequencies: 1477Hz and 770Hz");
                buttonToolTip.SetToolTip(Button7, "Frequencies: 1209Hz and 852Hz");
                buttonToolTip.SetToolTip(Button8, "Frequencies: 1336Hz and 852Hz");
                buttonToolTip.SetToolTip(Button9, "Frequencies: 1477Hz and 852Hz");
                buttonToolTip.SetToolTip(ButtonStar, "Frequencies: 1209Hz and 941Hz");
                buttonToolTip.SetToolTip(Button0, "Frequencies: 1336Hz and 941Hz");
                buttonToolTip.SetToolTip(ButtonPound, "Frequencies: 1477Hz and 941Hz");
                buttonToolTip.SetToolTip(ButtonA, "Frequencies: 1633Hz and 697Hz");
                buttonToolTip.SetToolTip(ButtonB, "Frequencies: 1633Hz and 770Hz");
                buttonToolTip.SetToolTip(ButtonC, "Frequencies: 1633Hz and 852Hz");
                buttonToolTip.SetToolTip(ButtonD, "Frequencies: 1633Hz and 941Hz");
                // The 1 to 60 range in this tooltip matches the clamp in tbDuration_TextChanged
                // and gcMAX_DURATION.
                buttonToolTip.SetToolTip(tbDuration, "Duration in 1/2 second intervals (1 to 60) for playback of keypad tones");
                buttonToolTip.SetToolTip(tbVolume, "Volume level for playback of keypad tones");
            } 
            catch (Exception er)
            {
                // A failure while building the keypad is only logged, without a message box, so
                // the form still opens with whichever keys were added before the error.
                RecordError("frmMain", er.Message, gcNO);
            }
        }

        /// <summary>
        /// On Form Open - Read Config, init socketwrench DLL, start a listen socket
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Order matters: the INI is read first so that iServerListenPort holds the configured
            // port before the status bar shows it and before Listen binds to it.
            try 
            {
                ReadProgConfig();

                tsslIPport.Text = iServerListenPort.ToString();
                // The client count starts at "0"; later values are posted by RegisterClient and
                // UnregisterClient.
                tsslClientCount.Text = "0";

                // Create the SocketWrench component
                Socket = new SocketTools.SocketWrench();

                // Initialize the control
                if (!Socket.Initialize("YOUR-SOCKETWRENCH-LICENSE-KEY"))
                {
                    // If it returns false, the license key provided is invalid
                    RecordError("frmMain_Load", "Failure to initialize license key: No Listen Socket Will Be Opened", gcNO);
                    // The failure is written to both logs and reported in one message box. The
                    // method then returns without wiring OnAccept, so the form works only as a
                    // local keypad.
                    RecordSysLogItem("frmMain_Load", "Failure to initialize license key: No Listen Socket Will Be Opened", gcNO);
                    MessageBox.Show("Unable to init TCP/IP Socket - " + Socket.LastErrorString,
                                     "System Error",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning);
                    return;
                }
                // A second check after a successful Initialize; the throw sends control to the
                // catch below, which logs without a message box.
                if (!Socket.IsInitialized) { throw new Exception("Unable to initialize SocketWrench class"); }

                // Assign our OnAccept event handler
                Socket.OnAccept += new SocketTools.SocketWrench.OnAcceptEventHandler(Socket_OnAccept);

                // For Winforms example
                // Clear the blocking flag before calling Listen, because we do not want
                // to block in winsock listen.  We can use the Accept event.
                Socket.Blocking = false;

                // Agent starts and listens for connection
                if (!Socket.Listen("0.0.0.0", iServerListenPort))
                {
                    // Error code 10013 gets a fixed port-in-use message, and any other code shows
                    // the component's own error text. Both cases display a message box (gcYES),
                    // and startup then continues to the activity log entry below.
                    if ((int)(Socket.LastError) == 10013)
                    {
                        RecordError("frmMain_Load", "Specified IP Port is already in use", gcYES);
                    }
                    else
                    {
                        RecordError("frmMain_Load", Socket.LastErrorString, gcYES);
                    }
                }
                // Written whether or not Listen succeeded, so this entry alone does not show that
                // the server is listening.
                RecordSysLogItem("frmMain_Load", "Application startup. IP server listen on port[" + iServerListenPort.ToString() + "]", gcNO);

            }
            catch (Exception er) 
            { 
                RecordError("frmMain_Load", er.Message, gcNO);
            }            
        }

        /// <summary>
        /// On Form Close - Close out listen socket, and all client sessions and client threads
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Listening stops before sessions are terminated, so no new connection can be accepted
            // while the table is being cleared.
            if (Socket.IsListening) { Socket.Disconnect(); }
            // Each registered session has Terminate called under the table lock; the shutdown
            // entry is written to the activity log afterwards.
            TerminateClients();
            RecordSysLogItem("frmMain_FormClosed", "Application shutdown", gcNO);
        }

        /// <summary>
        /// On Client Connection Request - Create a session and session thread for the new client
        /// </summary>
        private void Socket_OnAccept(object sender, SocketTools.SocketWrench.AcceptEventArgs e)
        {
            try
            {
                SessionClass ClientSession = null;
                Thread ClientThread = null;
                
                // Increment for next Sessionid Request - rolls over to zero once the max is reached
                if (iLastSessionId < gcSESSIONID_ROLLOVER) { iLastSessionId ++; }
                else { iLastSessionId = 0; }

                // Create a client session thread and start it
                ClientSession = new SessionClass();
                // Main gives the session a reference to this form, and Handle carries the accepted
                // socket handle from the event arguments. Both are set before the thread starts,
                // so ThreadMain already sees them.
                ClientSession.Main = this;
                ClientSession.Handle = e.Handle;

                // Create our worker thread and pass it the session object
                ClientThread = new Thread(new ThreadStart(ClientSession.ThreadMain));

                // Set the COM apartment model and other thread properties
                ClientThread.SetApartmentState(ApartmentState.STA);
                // The apartment state must be set before Start, because it cannot be changed once
                // a thread is running. Names follow the session counter: the first connection
                // gives "Session1", and after the counter reaches Int32.MaxValue the next name is
                // "Session0".
                ClientThread.Name = "Session" + iLastSessionId;

                // Start the client's thread to handle communications
                ClientThread.Start();

            }
            catch (Exception er) 
            { 
                // A failure while creating or starting the thread is only logged; no worker thread
                // then runs for that connection.
                RecordError("Socket_OnAccept", er.Message, gcNO);
            }
        }

        /// <summary>
        /// Register Client connections and the spawned thread
        /// </summary>
        public bool RegisterClient(SessionClass Session, Thread Thread)
        {
            // Places the session and its thread in the first free slot of Client, or grows the
            // table by one slot when none is free. It returns false only when the connection limit
            // is already reached. Every exit path releases oClientLock before posting the label
            // update through BeginInvoke, so this method can run on a session thread rather than
            // the UI thread.
            try
            {
                int i = 0;

                // Sanity check listener socket
                Monitor.Enter(oClientLock);
                // The limit check happens under the lock, so two sessions registering at the same
                // moment cannot both pass at a count of 4.
                if (iActiveClients >= gcMAX_CONNECTIONS)
                {
                    Monitor.Exit(oClientLock);
                    RecordError("RegisterClient", "Connection rejected, too many clients", gcNO);
                    return false;
                }

                // Allocate a block in the registry table
                for (i = 0; i < iLastClient; i++)
                {
                    // Slot reuse example: with three slots in use and slot 1 freed by
                    // UnregisterClient, the next session lands in slot 1 and iLastClient stays 3.
                    if (Client[i].Session == null)
                    {
                        Client[i].Session = Session;
                        Client[i].Thread  = Thread;
                        iActiveClients++;
                        Monitor.Exit(oClientLock);
                        // BeginInvoke posts the update to the UI thread without waiting. The
                        // delegate reads iActiveClients when it runs, so the label shows the count
                        // at that moment, not at the time of posting.
                        BeginInvoke((MethodInvoker)delegate { tsslClientCount.Text = iActiveClients.ToString(); });
                        return true;
                    }
                }

                // Expand our array of session objects
                // Grows the table by exactly one slot and copies the old entries across, so its
                // length always equals iLastClient + 1 after the growth. The first registration
                // fills the slot that was allocated in the field initializer.
                Array.Resize(ref Client, iLastClient + 1);

                // Second registration with slot 0 occupied: the scan finds nothing, the array
                // grows to 2, slot 1 is filled and iLastClient becomes 2.
                Client[iLastClient].Session = Session;
                Client[iLastClient].Thread = Thread;
                iLastClient++;
                iActiveClients++;
                Monitor.Exit(oClientLock);
                BeginInvoke((MethodInvoker)delegate { tsslClientCount.Text = iActiveClients.ToString(); });
            }
            catch (Exception er)
            {
                RecordError("RegisterClient", er.Message, gcNO);
             }
            
            return true;
        }

        /// <summary>
        /// Remove a client connection and its associated thread
        /// </summary>
        public bool UnregisterClient(SessionClass Session)
        {
            // Clears the slot holding this exact session reference and returns true. It returns
            // false when the session is null, no clients are active, or no slot matches. The
            // cleared slot stays in place for reuse, so iLastClient never shrinks here.
            bool bStatus = false;

            try
            {
                int i = 0;
                // These early exits run before the lock is taken; once TerminateClients has zeroed
                // iActiveClients, every later call returns false here.
                if (iActiveClients == 0 || Session == null) { return false; }

                // Remove the client from the registry table
                Monitor.Enter(oClientLock);
                for (i = 0; i < iLastClient; i++)
                {
                    // The comparison is by reference, so only the same SessionClass object that
                    // was passed to RegisterClient matches.
                    if (Client[i].Session == Session)
                    {
                        Client[i].Session = null;
                        Client[i].Thread = null;
                        iActiveClients--;
                        bStatus = true;
                        break;
                    }
                }
                Monitor.Exit(oClientLock);
                // The label update is posted even when no slot matched; in that case it simply
                // repeats the current count.
                BeginInvoke((MethodInvoker)delegate { tsslClientCount.Text = iActiveClients.ToString(); });

            }
            catch (Exception er)
            {
                RecordError("UnregisterClient", er.Message, gcNO);
            }
            return bStatus;
        }

        /// <summary>
        /// Terminate all active client sessions
        /// </summary>
        public void TerminateClients()
        {
            // Calls Terminate on every session still in the table, then zeroes both counters under
            // the lock. The slots themselves are not cleared. The next RegisterClient sees
            // iLastClient = 0, resizes Client down to one slot and overwrites slot 0, which drops
            // the old entries at that point.
            try
            {
                int i = 0;

                // Terminate each of the sessions
                Monitor.Enter(oClientLock);
                for (i =0; i < iLastClient; i ++)
                {
                    // Monitor is re-entrant for the thread that holds it, but another thread
                    // calling RegisterClient or UnregisterClient waits until this loop finishes.
                    if (Client[i].Session != null) { Client[i].Session.Terminate(); }
                }
                iLastClient = 0;
                iActiveClients = 0;
                Monitor.Exit(oClientLock);
            }
            catch (Exception er)
            {
                RecordError("TerminateClients", er.Message, gcNO);
            }
        }

        /// <summary>
        /// On-Click Event for the keypad button
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only keypad clicks honour the Keypad Enabled menu check; SoundTone itself plays
                // without consulting it.
                if (!tsmiEnableKeypad.Checked) { return; }  // Keypad Disabled
                // Convert.ToUInt16 throws on empty, non-numeric or negative text such as "" or
                // "-1"; the catch logs the error and no tone plays.
                UInt16 duration = Convert.ToUInt16(tbDuration.Text);
                UInt16 volume = Convert.ToUInt16(tbVolume.Text);

                Button pressedButton = (Button)sender;
                // All 16 keys share this handler, so the key is taken from the first character of
                // the clicked button's Text.
                char[] tone = pressedButton.Text.ToCharArray();

                // This runs on the UI thread and SoundTone plays synchronously, so the form stays
                // unresponsive for the whole tone, up to 30 seconds at the maximum duration.
                SoundTone(duration, volume, tone[0]);

            }
            catch (Exception ex)
            {
                RecordError("btn1_Click", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// This method plays the actual a dial tone through the default audio device,
        /// based off of the key pressed.  The duration and volume parameters are utilized
        /// when the corresponding key button is pressed on the keypad - as opposed to
        /// the tone being stationed by a remote client - in which case duration and volume
        /// are not bound within this software since the client handles the attachment of the 
        /// tone.
        /// </summary>
        public void SoundTone(int iDuration, int iVolume, char cTone)
        {
            // Get ready for some long, convoluted, boiler-plate code

            try
            {
                // Clamps the inputs, picks the two frequencies for cTone, writes both notes into a
                // MemoryStream through the SongWriter, and plays the result with
                // SoundPlayer.PlaySync, which blocks the calling thread until playback ends.
                // Unknown characters are logged and nothing plays.
                float lowFreq;
                float highFreq;
                MemoryStream memorystream;
                DRAROTIX.Audio.SongWriter soundWriter;

                // Sanitize Input Values
                if (iDuration < 1) { iDuration = 1; }
                else if (iDuration > gcMAX_DURATION) { iDuration = gcMAX_DURATION; }
                // Volume is clamped to 0–10 and then scaled: 0 stays 0, 5 becomes 5000 and 10
                // becomes 10000, which fits the Int16 conversion below (maximum 32767).
                if (iVolume < 0) { iVolume = 0; }
                else if (iVolume > gcMAX_VOLUME) { iVolume = gcMAX_VOLUME; }

                // Scale from Tone Generator range (0-10) to the SongWriter range of 0 to 10000
                iVolume = iVolume * 1000;

                // Keypad matrix: the row sets lowFreq (1–3 → 697, 4–6 → 770, 7–9 → 852, * 0 # →
                // 941), and the column sets highFreq (1 4 7 * → 1209, 2 5 8 0 → 1336, 3 6 9 # →
                // 1477, A–D → 1633). Letters match in either case.
                switch (cTone)
                {
                    case '1':
                        highFreq = 1209;
                        lowFreq = 697;
                        break;
                    case '2':
                        highFreq = 1336;
                        lowFreq = 697;
                        break;
                    case '3':
                        highFreq = 1477;
                        lowFreq = 697;
                        break;
                    case '4':
                        highFreq = 1209;
                        lowFreq = 770;
                        break;
                    case '5':
                        highFreq = 1336;
                        lowFreq = 770;
                        break;
                    case '6':
                        highFreq = 1477;
                        lowFreq = 770;
                        break;
                    case '7':
                        highFreq = 1209;
                        lowFreq = 852;
                        break;
                    case '8':
                        highFreq = 1336;
                        lowFreq = 852;
                        break;
                    case '9':
                        highFreq = 1477;
                        lowFreq = 852;
                        break;
                    case '0':
                        highFreq = 1336;
                        lowFreq = 941;
                        break;
                    case '*':
                        highFreq = 1209;
                        lowFreq = 941;
                        break;
                    case '#':
                        highFreq = 1477;
                        lowFreq = 941;
                        break;
                    case 'A':
                    case 'a':
                        highFreq = 1633;
                        lowFreq = 697;
                        break;
                    case 'B':
                    case 'b':
                        highFreq = 1633;
                        lowFreq = 770;
                        break;
                    case 'C':
                    case 'c':
                        highFreq = 1633;
                        lowFreq = 852;
                        break;
                    case 'D':
                    case 'd':
                        highFreq = 1633;
                        lowFreq = 941;
                        break;
                    default:
                        // Any other character is logged without a message box, and the method
                        // returns before any stream is created.
                        RecordError("SoundTone","Unrecognized tone requested[" + cTone.ToString() + "]",gcNO);
                        return;
                }

                memorystream = new MemoryStream();
                // Notes are rendered at gcPLAYBACK_TEMPO_BPM into the in-memory stream;
                // DefaultVolume is assigned before either AddNote call.
                soundWriter = new DRAROTIX.Audio.SongWriter(memorystream, gcPLAYBACK_TEMPO_BPM, false);
                soundWriter.DefaultVolume = Convert.ToInt16(iVolume);
                soundWriter.AddNote(highFreq, iDuration);
                // Resetting CurrentBeat to 0 places the low note at the same start position as the
                // high note, so the two frequencies overlap rather than following each other,
                // which gives the dual-tone sound.
                soundWriter.CurrentBeat = 0;
                soundWriter.AddNote(lowFreq, iDuration);
                // The writer is disposed before the stream is rewound and read, so its output is
                // complete before playback starts.
                soundWriter.Dispose();

                // The rewind is needed because writing leaves the position at the end, and
                // SoundPlayer reads from the current position.
                memorystream.Position = 0;
                SoundPlayer soundplayer = new SoundPlayer(memorystream);
                // PlaySync returns only when the tone has finished; only then are the player and
                // the stream disposed.
                soundplayer.PlaySync();
                soundplayer.Dispose();
                memorystream.Dispose();

            }
            catch (Exception ex)
            {
                RecordError("btn1_Click", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Sanitize user input and then write tone duration to the settings file
        /// </summary>
        private void tbDuration_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // TextChanged fires on every keystroke, so each intermediate value is parsed and
                // saved. Text that cannot be parsed, such as an empty box while retyping, throws
                // and is only logged.
                UInt16 duration = Convert.ToUInt16(tbDuration.Text);

                // Rewriting Text inside this handler raises TextChanged again, and the nested pass
                // sees an in-range value and stops. Example: typing "75" is replaced by "60", and
                // 60 ends up saved.
                if (duration < 1) { duration = 1; tbDuration.Text = "1"; }
                else if (duration > gcMAX_DURATION) { duration = gcMAX_DURATION; tbDuration.Text = duration.ToString(); }

                string sSettingsFilePath = Application.StartupPath + @"\" + gcFILENAME_PROGCFG;
                // The value is saved only when the INI already exists; ReadProgConfig writes the
                // defaults through the same Ini class when the file is missing at startup.
                if (File.Exists(sSettingsFilePath))
                {
                    AMS.Profile.Profile cSettingsFile = new AMS.Profile.Ini(sSettingsFilePath);
                    cSettingsFile.SetValue("Playback", "Keypad Duration", duration);
                }

            }
            catch (Exception ex)
            {
                RecordError("tbDuration_TextChanged", ex.Message, gcNO);
            }

        }

        /// <summary>
        /// Sanitize user input and then write volume to the settings file
        /// </summary>
        private void tbVolume_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Negative text such as "-3" makes Convert.ToUInt16 throw OverflowException, which
                // is logged. Values above 10 are rewritten to 10, which re-raises this handler in
                // the same way as the duration box.
                UInt16 volume = Convert.ToUInt16(tbVolume.Text);
                if (volume < 0) { tbVolume.Text = "0"; }
                else if (volume > gcMAX_VOLUME) { volume = gcMAX_VOLUME; tbVolume.Text = volume.ToString(); }

                string sSettingsFilePath = Application.StartupPath + @"\" + gcFILENAME_PROGCFG;
                // Saved under Playback / Keypad Volume, and only when the INI file already exists.
                if (File.Exists(sSettingsFilePath))
                {
                    AMS.Profile.Profile cSettingsFile = new AMS.Profile.Ini(sSettingsFilePath);
                    cSettingsFile.SetValue("Playback", "Keypad Volume", volume);
                }
            }
            catch (Exception ex)
            {
                RecordError("tbVolume_TextChanged", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Terminate the clients - called via menu item
        /// </summary>
        private void tsmiDisconnectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // With no registered clients, the user is told so and nothing is terminated or
                // logged.
                if (iActiveClients == 0)
                {
                    MessageBox.Show("There are currently no clients connected to the server", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show("Are you sure you want to disconnect all clients?", "Disconnect", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // This runs only after a Yes answer. The label is then set directly, because
                    // this handler already runs on the UI thread and TerminateClients has left the
                    // count at 0.
                    TerminateClients();
                    RecordSysLogItem("tsmiDisconnectAll_Click", "All active client sessions terminated", gcNO);
                    tsslClientCount.Text = iActiveClients.ToString();
                }
            }
            catch (Exception ex)
            {
                RecordError("tsmiDisconnectAll_Click", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Toggle keypad enable/disable and write this value to settings file
        /// </summary>
        private void tsmiEnableKeypad_Click(object sender, EventArgs e)
        {
            try
            {
                // The Checked state is flipped here in code, and btn1_Click reads that state on
                // every click. The new value is then saved under Operation / Keypad Enabled when
                // the INI exists.
                if (tsmiEnableKeypad.Checked) { tsmiEnableKeypad.Checked = false; }
                else { tsmiEnableKeypad.Checked = true; }

                string sSettingsFilePath = Application.StartupPath + @"\" + gcFILENAME_PROGCFG;
                if (File.Exists(sSettingsFilePath))
                {
                    AMS.Profile.Profile cSettingsFile = new AMS.Profile.Ini(sSettingsFilePath);
                    cSettingsFile.SetValue("Operation", "Keypad Enabled", tsmiEnableKeypad.Checked);
                }
            }
            catch(Exception ex)
            {
                RecordError("tsmiEnableKeypad_Click", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Show About Screen and Help - called via menu item
        /// </summary>
        private void tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // Main gives the About form a reference to this form. ShowDialog blocks until that
                // form closes, and the form is then disposed explicitly, because a form shown
                // modally is hidden rather than disposed when it closes.
                Form myAboutScreen = new frmAbout { Main = this };
                myAboutScreen.ShowDialog();
                myAboutScreen.Dispose();
            }
            catch (Exception ex)
            {
                RecordError("tsmiHelpAbout_Click", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Exit Application - called via menu item
        /// </summary>
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosed, so exiting through the menu follows the same shutdown path
            // as the window's close box.
            Close();
        }

        /// <summary>
        /// WRITE ERROR LOG FUNCTION (True method)
        /// </summary>
        /// <param name="sFunct">Function Name</param>
        /// <param name="sErrString">Error String</param>
        /// <param name="cDispMsgBox">Display Msgbox on Error Occurrence</param>
        public void RecordError(string sFunct, string sErrString, byte cDispMsgBox)
        {
            // Optionally shows a message box, creates the error log with a header block when it is
            // missing, appends one timestamped line, and archives the file once it reaches the
            // size limit. The empty catch swallows every exception, so callers, including the
            // catch in RecordSysLogItem, never see a logging failure.
            try
            {
                if (cDispMsgBox == gcYES)
                {
                    MessageBox.Show(sFunct + " / " + sErrString,
                                     "Error Detcted",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning);
                }

                // Open/Create the Error logfile
                string Error_Log_Path = Application.StartupPath + @"\" + gcFILENAME_ERRORLOG;        // error log
                // The header is written only when the file is absent, so after a rollover deletes
                // the log, the next entry starts a fresh file with a new header.
                if (!File.Exists(Error_Log_Path))
                {
                    using (StreamWriter sw = File.CreateText(Error_Log_Path))
                    {
                        sw.WriteLine("");
                        sw.WriteLine("                              NORTHWIND AUDIO LABS                              ");
                        sw.WriteLine("                                                                                ");
                        sw.WriteLine("                               100 Example Street                               ");
                        sw.WriteLine("                             Springfield, ST 00000                              ");
                        sw.WriteLine("                                 (555) 555-0100                                 ");
                        sw.WriteLine("                                                                                ");
                        sw.WriteLine("                      MultiPanel EX - System Error Logfile                      ");
                        sw.WriteLine("                                                                                ");
                        sw.WriteLine("                                                                                ");
                        sw.WriteLine("                                                                                ");
                        sw.WriteLine("  Date / Time Stamp       Function Name()               Reported Error String   ");
                        sw.WriteLine("----------------------    ------------------------------------------------------");
                        sw.Close();
                    }
                }

                // Append to specified logfile
                using (StreamWriter sw = System.IO.File.AppendText(Error_Log_Path))
                {
                    // Pad the function name to ensure formatted output
                    string sFunctString = sFunct + "()    ";
                    // Example: "Load" becomes "Load()    " (10 characters) and is padded to 30.
                    // Names longer than 24 characters already exceed 30 with the suffix and push
                    // the message column to the right.
                    if (sFunctString.Length < 30) { sFunctString = sFunctString.PadRight(30); }

                    // hh with tt gives a 12-hour clock with AM/PM, for example 03:07:42 PM.
                    sw.WriteLine(String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", (DateTime.Now)) + "    " + sFunctString + sErrString);
                    sw.Close();
                }
                // If File exceeds specified limit, archive it, and start a new one
                if (File.Exists(Error_Log_Path))
                {
                    System.IO.FileInfo ErrLogSizeCheck = new System.IO.FileInfo(Error_Log_Path);
                    // The size check runs after the append, so the entry that crosses 5,120,000
                    // bytes is the last one in the archived file.
                    if (ErrLogSizeCheck.Length >= (gcMAXLOGFILESIZE * 1024))
                    {
                        // Archive and start a new file
                        string Error_Log_Path_Archive;
                        // The archive name adds month, day, year, hour and minute to the ErrorLog
                        // prefix.
                        Error_Log_Path_Archive = Application.StartupPath + @"\" + "ErrorLog" + String.Format("{0:MMddyyyy hhmm}", (DateTime.Now)) + ".txt";
                        File.Copy(Error_Log_Path, Error_Log_Path_Archive);
                        // The original is deleted only after the copy succeeds, because an
                        // exception from File.Copy skips the Delete.
                        ErrLogSizeCheck.Delete();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// WRITE SYSLOG - Log Activity / System Event
        /// </summary>
        public void RecordSysLogItem(string sFunct, string sItemString, byte cDispMsgBox)
        {
            // Follows the same create, append and archive steps as RecordError, but for the
            // activity log. Unlike RecordError, its failures are passed to RecordError, so they
            // land in the error log.
            try
            {
                if (cDispMsgBox == gcYES)
                {
                    // Shown with a warning icon, the same as errors, whenever cDispMsgBox is
                    // gcYES.
                    MessageBox.Show(sFunct + " / " + sItemString,
                                     "System Information Message",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Warning);
                }

                // Open/Create the Activity logfile
                string AcLog_Path = Application.StartupPath + @"\" + gcFILENAME_SYSINFOLOG;
                if (!File.Exists(AcLog_Path))
                {
                    using (StreamWriter sw = File.CreateText(AcLog_Path))
                    {
                        sw.WriteLine("");
                        sw.WriteLine("                                NORTHWIND AUDIO LABS                                ");
                        sw.WriteLine("                                                                                    ");
                        sw.WriteLine("                                 100 Example Street                                 ");
                        sw.WriteLine("                               Springfield, ST 00000                                ");
                        sw.WriteLine("                                   (555) 555-0100                                   ");
                        sw.WriteLine("                                                                                    ");
                        sw.WriteLine("                     MultiPanel EX - System Information Logfile                     ");
                        sw.WriteLine("                                                                                    ");
                        sw.WriteLine("                                                                                    ");
                        sw.WriteLine("                                                                                    ");
                        sw.WriteLine("  Date / Time Stamp       Function Name()                   Reported Message String ");
                        sw.WriteLine("----------------------    ----------------------------------------------------------");
                        sw.Close();
                    }
                }

                // Append to specified logfile
                using (StreamWriter sw = System.IO.File.AppendText(AcLog_Path))
                {
                    // Pad the function name to ensure formatted output
                    string sFunctString = sFunct + "()    ";
                    // Same padding rule as RecordError: the name plus "()    " is padded to 30
                    // characters when it is shorter.
                    if (sFunctString.Length < 30) { sFunctString = sFunctString.PadRight(30); }

                    sw.WriteLine(String.Format("{0:MM/dd/yyyy hh:mm:ss tt}", (DateTime.Now)) + "    " + sFunctString + sItemString);
                    sw.Close();
                }
                // If File exceeds specified limit, archive it, and start a new one
                if (File.Exists(AcLog_Path))
                {
                    System.IO.FileInfo SysInfoSizeCheck = new System.IO.FileInfo(AcLog_Path);
                    // Same 5,120,000-byte threshold; archives here use the SysInfo prefix rather
                    // than the log's own file name.
                    if (SysInfoSizeCheck.Length >= (gcMAXLOGFILESIZE * 1024))
                    {
                        // Archive and start a new file
                        string SysInfo_Log_Path_Archive;
                        SysInfo_Log_Path_Archive = Application.StartupPath + @"\" + "SysInfo" + String.Format("{0:MMddyyyy hhmm}", (DateTime.Now)) + ".txt";
                        File.Copy(AcLog_Path, SysInfo_Log_Path_Archive);
                        SysInfoSizeCheck.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                // Falls back to the error log; since RecordError swallows its own exceptions, this
                // catch cannot loop.
                RecordError("RecordSysLogItem", ex.Message, gcNO);
            }
        }

        /// <summary>
        /// Open/Create Program Config File
        /// </summary>
        public void ReadProgConfig()
        {
            // Builds the Ini profile for the program configuration file beside the executable, and
            // seeds it with defaults when the file does not exist. It then loads each value into
            // the form, falling back to the same defaults for missing keys. frmMain_Load calls it
            // before Listen, which is why the configured port takes effect.
            try
            {
                int iTmp;
                string sSettingsFilePath = Application.StartupPath + @"\" + gcFILENAME_PROGCFG;
                // The Ini object is created before the existence check; File.Exists then decides
                // whether the defaults are written first.
                AMS.Profile.Profile cSettingsFile = new AMS.Profile.Ini(sSettingsFilePath);

                if (!File.Exists(sSettingsFilePath))
                {
                    // Create new file
                    cSettingsFile.SetValue("Operation", "Keypad Enabled", true);
                    // The seeded defaults are: keypad enabled, duration 2 half-second steps,
                    // volume 5, no character echo and the default port.
                    cSettingsFile.SetValue("Playback", "Keypad Duration", gcDFLT_DURATION);
                    cSettingsFile.SetValue("Playback", "Keypad Volume", gcDFLT_VOLUME);
                    cSettingsFile.SetValue("Communication", "Echo IP Chars", false);
                    cSettingsFile.SetValue("Communication", "Server Port", gcDEFAULT_SERVERPORT);
                }
                // Read File Values
                tsmiEnableKeypad.Checked = cSettingsFile.GetValue("Operation", "Keypad Enabled", true);

                iTmp = cSettingsFile.GetValue("Playback", "Keypad Duration", gcDFLT_DURATION);
                // When the text actually changes, assigning Text raises tbDuration_TextChanged,
                // which clamps the value to 1–60 and writes it back to the INI, so an out-of-range
                // stored duration is corrected on load.
                tbDuration.Text = iTmp.ToString();

                iTmp = cSettingsFile.GetValue("Playback", "Keypad Volume", gcDFLT_VOLUME);
                // The same applies to volume through tbVolume_TextChanged, which caps the stored
                // value at 10.
                tbVolume.Text = iTmp.ToString();

                bEchoIPchars = cSettingsFile.GetValue("Communication", "Echo IP Chars", false);
                // Read only here; a changed Server Port takes effect after a restart, because
                // Listen is called once in frmMain_Load.
                iServerListenPort = cSettingsFile.GetValue("Communication", "Server Port", gcDEFAULT_SERVERPORT);

            }
            catch (Exception ex)
            {
                // Values read before a failure keep their new settings, and the rest keep their
                // designer or field defaults; the error is logged without a message box.
                RecordError("ReadProgConfig", ex.Message, gcNO);
            }
        }

    }
}
