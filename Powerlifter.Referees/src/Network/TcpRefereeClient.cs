/*
 * Connects a referee device to a remote host over TCP, exchanges a line-based handshake, and then
 * leaves the socket to a background worker that passes each incoming command to ProcessCommand.
 * The handshake sends the device name, device info, instance ID, an optional license key and the
 * device status, ending with a blank line. It then reads key:value lines until a blank line,
 * filling the function, number, settings and competition values. After connecting, TIMER commands
 * become propagator messages raised through NewMessage, and InitializeData blocks its caller until
 * the worker hands over an Initialize reply. Changes in Competition and Settings are re-raised as
 * prefixed property changes on the client.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Powerlifter.Binding;
using Powerlifter.Licensing;
using Powerlifter.Results;
using Powerlifter.Results.Propagators;

namespace Powerlifter.Referees.Network {
    /// <summary>
    /// Derives from TcpReferee and exposes ITcpClientPropagator and IPropagator. Most of their
    /// members are implemented explicitly, so they are reachable only through the interface.
    /// </summary>
    public class TcpRefereeClient : TcpReferee, ITcpClientPropagator, IPropagator {

        #region Constructors / Initialization

        /// <summary>
        /// Each instance starts with a new 32-digit hex ID, because the "N" format has no dashes;
        /// the handshake may replace it. Both child objects are subscribed here so that their
        /// changes surface on this object.
        /// </summary>
        public TcpRefereeClient() {
            m_ID = Guid.NewGuid().ToString("N");
            m_DeviceName = NetUtils.GetMachineName().WhitespacesToSpaces();
            m_DeviceInfo = (global::Android.OS.Build.Model + " [" + global::Android.OS.Build.VERSION.Release + " " + global::Android.OS.Build.VERSION.Codename + "]").WhitespacesToSpaces(true);
            m_Competition = new TcpCompetitionInfo(this);
            m_Competition.PropertyChanged += Competition_Changed;
            m_Settings = new TcpSettings(this);
            m_Settings.PropertyChanged += Settings_Changed;
        }

        /// <summary>
        /// A null property name stands for a change of the whole object, so only "Competition" is
        /// raised. Otherwise a flattened name is raised as well, made of the prefix plus the child
        /// property name.
        /// </summary>
        private void Competition_Changed(Object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == null) {
                OnPropertyChanged("Competition");
                return;
            }
            OnPropertyChanged("Competition", "Competition" + e.PropertyName);
        }

        /// <summary>
        /// Example: a ColorCards change in TcpSettings raises both "Settings" and
        /// "SettingsColorCards".
        /// </summary>
        private void Settings_Changed(Object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == null) {
                OnPropertyChanged("Settings");
                return;
            }
            OnPropertyChanged("Settings", "Settings" + e.PropertyName);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Ime naprave. Alias za MachineName.
        /// </summary>
        public override String DeviceName {
            get { return base.DeviceName; }
            // An empty name falls back to the machine name. A value equal to the current name
            // returns early, so an unchanged name is never re-sent to the peer.
            set {
                if (value.IsEmpty()) value = NetUtils.GetMachineName();
                if (value == m_DeviceName)
                    return;
                base.DeviceName = value;
                if (IsActive) Send("CHANGE MACHINE, " + m_DeviceName);
            }
        }

        /// <summary>
        /// Podatki o tekmovanju.
        /// </summary>
        public TcpCompetitionInfo Competition { get { return m_Competition; } }

        /// <summary>
        /// Nastavitve od upravljalca.
        /// </summary>
        public TcpSettings Settings { get { return m_Settings; } }

        /// <summary>
        /// Ali je obnovitev povezave dovoljena.
        /// </summary>
        [ObjectViewSettings(ObjectViewUsage.ReadOnly)]
        public Boolean IsReconnectAllowed { get { return !m_IsConnecting && m_RemoteHost != null; } }

        /// <summary>
        /// Ali je povezovanje v teku.
        /// </summary>
        [ObjectViewSettings(ObjectViewUsage.ReadOnly)]
        public Boolean IsConnecting { get { return m_IsConnecting; } }

        #endregion


        #region Public Methods

        /// <summary>
        /// Connect to a given host or IP address.
        /// </summary>
        /// <param name="hostOrIp">Host or IP to connect to.</param>
        /// <param name="port">Port to connect to.</param>
        /// <param name="licenseKey">Optional external license key.</param>
        public void Connect(String hostOrIp, Int32 port, String licenseKey) {
            // Resolves the host or IP to an address, pairs it with the port and passes the
            // endpoint to the overload below.
            Connect(new IPEndPoint(NetUtils.GetIPAddress(hostOrIp, false), port), licenseKey);
        }

        /// <summary>
        /// Connect to a given remote endpoint.
        /// </summary>
        /// <param name="remoteHost">Remote host to connect to.</param>
        /// <param name="licenseKey">Optional external license key.</param>
        public void Connect(IPEndPoint remoteHost, String licenseKey) {
            // Rejects a second concurrent attempt. The finally block clears the flag again even
            // when the connect fails.
            if (m_IsConnecting) throw new InvalidOperationException("Connecting is in progress!");
            m_IsConnecting = true;

            try {
                // Any previous connection is torn down first, with fromWorker false, before a new
                // socket replaces it.
                if (m_Socket != null) Disconnect(false);
                m_Buffer.Clear();

                // Creates an IPv4 stream socket only. It stays blocking during the handshake so
                // the synchronous reads wait for data, and it is switched to non-blocking before
                // the worker starts.
                m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_Socket.NoDelay = false;
                m_Socket.SendBufferSize = 16384;
                m_Socket.ReceiveBufferSize = 16384;
                m_Socket.Blocking = true;

                try {
                    // BeginConnect followed by a bounded wait gives the connect a 1500 ms limit.
                    // If it is still incomplete, a TimeoutException is thrown and the catch below
                    // closes the socket.
                    var ares = m_Socket.BeginConnect(remoteHost, null, null);
                    if (!ares.IsCompleted)
                        ares.AsyncWaitHandle.WaitOne(1500);

                    if (!ares.IsCompleted)
                        throw new System.TimeoutException("Connecting to " + remoteHost + " timed out!");

                    m_Socket.EndConnect(ares);

                    // Send referee's info: name, information and instance ID.

                    using (var stream = new System.IO.StreamWriter(new NetworkStream(m_Socket, false), System.Text.Encoding.UTF8, m_Socket.SendBufferSize)) {
                        // The NetworkStream is created without owning the socket, so disposing the
                        // writer leaves the socket open. With AutoFlush off, the whole header goes
                        // out in the single Flush at the end.
                        stream.NewLine = "\r\n";
                        stream.AutoFlush = false;
                        stream.WriteLine("MACHINE:" + m_DeviceName);

                        if (!m_DeviceInfo.IsEmpty())
                            stream.WriteLine("INFO:" + m_DeviceInfo);

                        stream.WriteLine("INSTANCE:" + m_ID);

                        if (!licenseKey.IsEmpty())
                            stream.WriteLine("LICENSE:" + licenseKey);

                        // Asks RequestingDeviceStatus subscribers for battery and lock state; the
                        // values are also cached on the base.
                        var status = EnsureDeviceStatus();
                        if (status != null) {
                            var args = status.FormatAsArgument();
                            if (!args.IsEmpty()) stream.WriteLine("STATUS:" + args);
                        }

                        // The blank line marks the end of the header block for the peer.
                        stream.WriteLine();
                        stream.Flush();
                    }

                    // Receive info back from upravljalec and process it.
                    
                    m_Function = null;
                    // Together with the line above, this clears the values of any earlier
                    // connection, so they stay null when the reply omits FUNCTION or NUMBER.
                    m_Number = null;

                    // This stream also leaves the socket open, because the worker keeps using it
                    // after the handshake.
                    using (var stream = new NetworkStream(m_Socket, false)) {
                        String line = null;

                        // Each line is split at its first colon, so "SETTINGS.ColorCards:true"
                        // gives cmd "SETTINGS.ColorCards" and arg "true". A line with no colon, or
                        // with the colon at position 0, is taken whole as cmd with a null arg.
                        // Reading stops at a blank line or at end of stream.
                        while ((line = ReadHandshakeLine(stream)) != null) {
                            if (line.Length == 0)
                                break;

                            var index = line.IndexOf(':');
                            var cmd = index > 0 ? line.Substring(0, index) : line;
                            var arg = index > 0 ? line.Substring(index + 1).ValueOrNull() : null;

                            if (String.Compare(cmd, "INSTANCE", true) == 0) { // gets changed only if another instance is already connected
                                m_ID = arg;
                            } else if (String.Compare(cmd, "FUNCTION", true) == 0) {
                                // A value of "0" or "None" (case-insensitive) leaves the function
                                // null; any other value is converted to PersonFunction.
                                if (arg != "0" && String.Compare(arg, "None", true) != 0)
                                    m_Function = arg.ChangeType<PersonFunction>();
                            } else if (String.Compare(cmd, "NUMBER", true) == 0) {
                                if (arg != "0" && String.Compare(arg, "None", true) != 0)
                                    m_Number = arg.ChangeType<Int32>();
                            } else if (cmd.StartsWith("SETTINGS.", StringComparison.OrdinalIgnoreCase)) {
                                // Removes the 9-character "SETTINGS." prefix, leaving only the
                                // property name for UpdateProperty.
                                cmd = cmd.Substring(9);
                                m_Settings.UpdateProperty(cmd, arg);
                            } else if (cmd.StartsWith("COMPETITION.", StringComparison.OrdinalIgnoreCase)) {
                                // Removes the 12-character "COMPETITION." prefix.
                                cmd = cmd.Substring(12);
                                m_Competition.UpdateProperty(cmd, arg);
                            } else if (String.Compare(cmd, "ERROR", true) == 0 && String.Compare(arg, "LICENSE", true) == 0) {
                                // The exception escapes through the catch below, which closes the
                                // socket before rethrowing.
                                throw new LicenseException("Insufficient license!");
                            }
                        }
                    }

                    // From here on the socket is non-blocking, for use by the worker.
                    m_Socket.Blocking = false;

                    // Endpoint and license key are stored only after a successful handshake, so
                    // Reconnect always reuses the last working pair.
                    m_IsConnected = true;
                    m_RemoteHost = remoteHost;
                    m_LicenseKey = licenseKey;
                } catch {
                    // On any failure the socket is closed and the buffer cleared, and the
                    // exception is rethrown; the connection fields keep their previous values.
                    m_Socket.Close();
                    m_Socket = null;
                    m_Buffer.Clear();
                    throw;
                }

                // Start monitoring for incomming data.

                m_InitializeEvent = new ManualResetEvent(false);

                // The initialize event exists before the worker starts, so an Initialize reply can
                // always signal it.
                m_Buffer.Clear();
                m_Worker = new Thread(DoWork);
                m_Worker.Start();
            } finally {
                m_IsConnecting = false;
            }

            // These run after the finally block, so handlers already see IsConnecting as false.
            OnPropertiesChanged();
            OnConnected();
        }

        public void Reconnect() {
            Connect(m_RemoteHost, m_LicenseKey);
        }

        /// <summary>
        /// Sends QUIT first. Teardown happens only when Send reports success.
        /// </summary>
        public override void Disconnect() {
            if (m_Socket != null && Send("QUIT"))
                base.Disconnect();
        }

        #endregion


        #region Disconnect / Dispose

        /// <summary>
        /// Does nothing when there is no socket. Otherwise it closes the initialize event after the
        /// base teardown and then notifies IsActive and Disconnected.
        /// </summary>
        protected internal override void Disconnect(bool fromWorker) {
            if (m_Socket == null) return;

            base.Disconnect(fromWorker);

            if (m_InitializeEvent != null) {
                m_InitializeEvent.Close();
                m_InitializeEvent = null;
            }

            OnPropertyChanged("IsActive");
            OnDisconnected();
        }

        #endregion


        /// <summary>
        /// Builds fresh args, lets handlers fill them, caches battery and lock state, and returns
        /// the args for the handshake STATUS line.
        /// </summary>
        protected override DeviceStatusEventArgs EnsureDeviceStatus() {
            var e = new DeviceStatusEventArgs();

            OnRequestingDeviceStatus(e);

            m_BatteryLevel = e.BatteryLevel;
            m_IsLocked = e.IsLocked;

            return e;
        }

        /// <summary>
        /// Returns true for a recognised command and false otherwise, so the caller can handle the
        /// rest. PING is simply acknowledged.
        /// </summary>
        protected override Boolean ProcessCommand(String command, String argument) {
            if (command == "PING") {
                return true;

            } else if (command == "FUNCTION") {
                // Uses the same "0"/"None" rule as the handshake. Assigned then reports the
                // current function and number together.
                if (argument == "0" || String.Compare(argument, "None", true) == 0) {
                    m_Function = null;
                } else {
                    m_Function = argument.ChangeType<PersonFunction>();
                }

                OnPropertyChanged("Function");
                OnAssigned(new RefereeEventArgs(m_ID, m_Function, m_Number));

                return true;

            } else if (command == "NUMBER") {
                if (argument == "0" || String.Compare(argument, "None", true) == 0) {
                    m_Number = null;
                } else {
                    m_Number = argument.ParseNullableInt();
                }

                OnPropertyChanged("Number");
                OnAssigned(new RefereeEventArgs(m_ID, m_Function, m_Number));

                return true;

            } else if (command == "COMPETITION") {
                // The argument must have the form key=value. For example, "ColorCards=true" gives
                // key "ColorCards" and value "true". Without '=', idx is -1 and Substring throws.
                var idx = argument.IndexOf('=');
                var key = argument.Substring(0, idx);
                var val = argument.Substring(idx + 1);

                m_Competition.UpdateProperty(key, val);

                return true;

            } else if (command == "SETTINGS") {
                var idx = argument.IndexOf('=');
                var key = argument.Substring(0, idx);
                var val = argument.Substring(idx + 1);

                m_Settings.UpdateProperty(key, val);

                return true;

            } else if (command == "TIMER") {
                // A null result means the argument did not map to a message; the command is still
                // reported as handled.
                var msg = TimerHelper.CommandToMessage(argument);

                if (msg != null) {
                    // While InitializeData is waiting, other timer messages are dropped so they
                    // cannot arrive before the snapshot.
                    if (m_InitializeCounter > 0 && msg.Type != PropagatorMessageType.Initialize) return true;

                    if (msg.Type == PropagatorMessageType.Initialize) {
                        // A waiting caller gets the message through m_InitializeMessage and raises
                        // it itself; otherwise it is raised here.
                        if (m_InitializeCounter > 0) {
                            m_InitializeMessage = msg;
                            m_InitializeEvent.Set();
                        } else {
                            OnNewMessage(msg);
                        }
                    } else if (msg.Type == PropagatorMessageType.TimeSynch) {
                        var msgdata = (TimeSynchData)msg.Data;
                        // T3 is stamped with the local clock on arrival, while SynchTime stamped
                        // T1 before sending.
                        msgdata.T3 = DateTime.Now;
                        OnNewMessage(msg);
                    } else {
                        OnNewMessage(msg);
                    }
                }

                return true;

            } else if (command == "RESET") {
                OnResetRequested();

                return true;
            }

            return false;
        }

        #region Events

        /// <summary>
        /// Event raised when the client connects successfuly to the server.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Event raised when the client disconnects.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Eveneman ko se sproži ob prejemanju dodelitve.
        /// </summary>
        public event RefereeEventHandler Assigned;

        /// <summary>
        /// Eveneman ob zahtevi po statusu naprave.
        /// </summary>
        public event DeviceStatusEventHandler RequestingDeviceStatus;

        /// <summary>
        /// Eveneman ob zahtevi po ponastavitvi.
        /// </summary>
        public event EventHandler ResetRequested;

        private void OnConnected() {
            Connected?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisconnected() {
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        private void OnAssigned(RefereeEventArgs args) {
            Assigned?.Invoke(this, args);
        }

        private void OnRequestingDeviceStatus(DeviceStatusEventArgs args) {
            RequestingDeviceStatus?.Invoke(this, args);
        }

        private void OnResetRequested() {
            ResetRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        String ITcpClientPropagator.InstanceID {
            get { return this.ID; }
            set { throw new NotSupportedException(); }
        }

        String ITcpClientPropagator.HostOrIP {
            get { return m_RemoteHost?.Address.ToString(); }
            set { throw new NotSupportedException(); }
        }

        Int32 ITcpClientPropagator.Port {
            // Reports 9125 when no endpoint has been stored yet.
            get { return m_RemoteHost?.Port ?? 9125; }
            set { throw new NotSupportedException(); }
        }

        Boolean ITcpClientPropagator.IsConnected {
            get { return this.IsActive; }
            set { throw new NotSupportedException(); }
        }

        event EventHandler ITcpClientPropagator.Connected {
            add { this.Connected += value; }
            remove { this.Connected -= value; }
        }

        event EventHandler ITcpClientPropagator.Disconnected {
            add { this.Disconnected += value; }
            remove { this.Disconnected -= value; }
        }

        event PropagatorDataEventHandler IPropagator.DataNeeed {
            add { m_DataNeeded += value; }
            remove { m_DataNeeded -= value; }
        }

        event PropagatorMessageEventHandler IPropagator.NewMessage {
            add { m_NewMessage += value; }
            remove { m_NewMessage -= value; }
        }

        /// <summary>
        /// TimeSynch messages skip marshalling so their timestamps stay close to arrival. Other
        /// messages go through SynchContext.Send, which blocks the calling thread until the handler
        /// finishes. Without a context, handlers run on the current thread.
        /// </summary>
        private void OnNewMessage(PropagatorMessage msg) {
            if (m_NewMessage == null) return;

            // Because data synch events are time critical we'll fire these directly.

            var ctx = SynchContext;

            if (ctx != null && msg.Type != PropagatorMessageType.TimeSynch) {
                ctx.Send(delegate(Object state) {
                    m_NewMessage(this, (PropagatorMessage)state);
                }, msg);
            } else {
                m_NewMessage(this, msg);
            }
        }

        /// <summary>
        /// Reconnects when an endpoint is known and no attempt is running.
        /// </summary>
        void ITcpClientPropagator.Connect() {
            if (this.IsReconnectAllowed) {
                Reconnect();
                return;
            } else if (!IsActive) {
                Connect(m_RemoteHost, m_LicenseKey);
            }
        }

        void ITcpClientPropagator.Disconnect() {
            Disconnect();
        }

        /// <summary>
        /// Needs an event created by Connect. Raising the counter makes ProcessCommand divert the
        /// Initialize reply here and drop other timer messages. The wait lasts up to 15 seconds,
        /// and the counter is lowered again in the finally block. With no reply,
        /// InvalidDataException is thrown; otherwise the message is raised from this thread.
        /// </summary>
        public void InitializeData() {
            m_InitializeEvent.Reset();
            m_InitializeMessage = null;

            m_InitializeCounter++;
            try {
                ((IPropagator)this).SendMessage(new PropagatorMessage(null, PropagatorMessageType.Initialize, null));
                m_InitializeEvent.WaitOne(15 * 1000);
            }
            finally {
                m_InitializeCounter--;
            }

            if (m_InitializeMessage == null) throw new System.IO.InvalidDataException("No initialize data!");

            OnNewMessage(m_InitializeMessage);

            m_InitializeMessage = null;
        }

        /// <summary>
        /// T1 is stamped just before sending, so it can be paired with the T3 stamp taken when the
        /// reply arrives.
        /// </summary>
        public void SynchTime() {
            var data = new TimeSynchData();

            data.T1 = DateTime.Now;

            ((IPropagator)this).SendMessage(new PropagatorMessage(PropagatorTarget.Timer, PropagatorMessageType.TimeSynch, data));
        }

        /// <summary>
        /// Messages that TimerHelper cannot turn into a command are dropped silently.
        /// </summary>
        void IPropagator.SendMessage(PropagatorMessage msg) {
            var cmd = TimerHelper.MessageToCommand(msg);
            if (cmd == null) return;

            Send(cmd);
        }

        /// <summary>
        /// Reads one byte at a time so it never consumes data past the header, which is left for
        /// the worker. For example, "NUMBER:2\r\n" returns "NUMBER:2". It returns null only at end
        /// of stream with nothing read; a partial last line is still returned.
        /// </summary>
        private static String ReadHandshakeLine(System.IO.Stream stream) {
            var bytes = new System.Collections.Generic.List<Byte>();
            Int32 b;
            while ((b = stream.ReadByte()) != -1) {
                if (b == '\n') break;
                bytes.Add((Byte)b);
            }
            if (b == -1 && bytes.Count == 0) return null;
            if (bytes.Count > 0 && bytes[bytes.Count - 1] == '\r') bytes.RemoveAt(bytes.Count - 1);
            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }

        #region Private Members

        // Connectivity parameters.
        private IPEndPoint m_RemoteHost = null; // Authority / master.
        private String m_LicenseKey = null; // Optional license key.

        // Remote state.
        private TcpCompetitionInfo m_Competition; // Competition state.
        private TcpSettings m_Settings; // Miscellaneous referee stuff from upravljalec.
        private Boolean m_IsConnecting; // Connection in progress.

        // IPropagator implementation
        private PropagatorDataEventHandler m_DataNeeded = null;
        private PropagatorMessageEventHandler m_NewMessage = null;

        // Used to synchronize data sent in PropagatorMessageType.Initialize message.
        private ManualResetEvent m_InitializeEvent;
        private PropagatorMessage m_InitializeMessage = null;
        /// <summary>
        /// Greater than zero only while InitializeData is waiting for a reply.
        /// </summary>
        private Int32 m_InitializeCounter = 0;

        #endregion
    }
}
