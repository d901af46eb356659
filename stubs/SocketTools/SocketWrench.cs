// Stand-in for the commercial SocketTools SocketWrench class, which no package registry serves:
// only the members that TesTone calls, over System.Net.Sockets. Its runtime licence cannot be had
// here, so Initialize always refuses; the socket members work all the same.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SocketTools
{
  public class SocketWrench
  {
    public delegate void OnAcceptEventHandler(object sender, AcceptEventArgs e);

    public class AcceptEventArgs : EventArgs
    {
      public AcceptEventArgs(int handle)
      {
        Handle = handle;
      }

      /// <summary>
      /// Names the pending connection; a new SocketWrench takes it over with Accept.
      /// </summary>
      public int Handle { get; private set; }
    }

    public event OnAcceptEventHandler OnAccept;

    // -- PROPERTIES --
    public bool IsInitialized
    {
      get { return false; }
    }

    public bool Blocking { get; set; }

    public bool IsListening
    {
      get { return _listener != null; }
    }

    /// <summary>
    /// True when data is waiting or the peer has closed the connection.
    /// </summary>
    public bool IsReadable
    {
      get { return _socket != null && _socket.Poll(10000, SelectMode.SelectRead); }
    }

    public string PeerAddress
    {
      get { return ((IPEndPoint)_socket.RemoteEndPoint).Address.ToString(); }
    }

    public SocketError LastError { get; private set; }

    public string LastErrorString { get; private set; }

    // -- METHODS --
    /// <summary>
    /// The runtime licence check. No licence can be had, so it always refuses.
    /// </summary>
    public bool Initialize(string licenseKey)
    {
      LastError = SocketError.NotInitialized;
      LastErrorString = "The runtime license key is not valid for this product";
      return false;
    }

    public bool Initialize()
    {
      return Initialize(null);
    }

    /// <summary>
    /// Listens on the address and port; each connection is then accepted in the background and
    /// raises OnAccept.
    /// </summary>
    public bool Listen(string address, int port)
    {
      try
      {
        _listener = new TcpListener(IPAddress.Parse(address), port);
        _listener.Start();
      }
      catch (SocketException ex)
      {
        _listener = null;
        return Fail(ex);
      }
      Thread acceptThread = new Thread(AcceptLoop);
      acceptThread.IsBackground = true;
      acceptThread.Start(_listener);
      return true;
    }

    /// <summary>
    /// Takes over the pending connection of the handle that OnAccept gave.
    /// </summary>
    public bool Accept(int handle)
    {
      lock (_pending)
      {
        if (!_pending.TryGetValue(handle, out _socket))
        {
          LastError = SocketError.NotSocket;
          LastErrorString = "No pending connection has the handle " + handle;
          return false;
        }
        _pending.Remove(handle);
      }
      return true;
    }

    /// <summary>
    /// Returns the bytes read, 0 when the peer closed the connection, or -1 on error.
    /// </summary>
    public int Read(ref string buffer, int length)
    {
      try
      {
        byte[] bytes = new byte[length];
        int count = _socket.Receive(bytes);
        buffer = _encoding.GetString(bytes, 0, count);
        return count;
      }
      catch (SocketException ex)
      {
        Fail(ex);
        return -1;
      }
    }

    /// <summary>
    /// Returns the bytes written, or -1 on error.
    /// </summary>
    public int Write(string buffer, int length)
    {
      try
      {
        return _socket.Send(_encoding.GetBytes(buffer.Substring(0, length)));
      }
      catch (Exception ex)
      {
        Fail(ex as SocketException ?? new SocketException((int)SocketError.InvalidArgument));
        return -1;
      }
    }

    /// <summary>
    /// Closes the connection, or stops the listener.
    /// </summary>
    public bool Disconnect()
    {
      if (_listener != null)
      {
        _listener.Stop();
        _listener = null;
      }
      if (_socket != null)
      {
        _socket.Close();
        _socket = null;
      }
      return true;
    }

    void AcceptLoop(object listener)
    {
      try
      {
        while (true)
        {
          Socket socket = ((TcpListener)listener).AcceptSocket();
          int handle = Interlocked.Increment(ref _lastHandle);
          lock (_pending)
            _pending[handle] = socket;
          OnAcceptEventHandler handler = OnAccept;
          if (handler != null)
            handler(this, new AcceptEventArgs(handle));
        }
      }
      catch (SocketException)
      {
        // The listener was stopped.
      }
      catch (ObjectDisposedException)
      {
      }
    }

    bool Fail(SocketException ex)
    {
      LastError = ex.SocketErrorCode;
      LastErrorString = ex.Message;
      return false;
    }

    // -- DATA MEMBERS --
    static readonly Dictionary<int, Socket> _pending = new Dictionary<int, Socket>();
    static int _lastHandle;
    static readonly Encoding _encoding = Encoding.GetEncoding("iso-8859-1");
    TcpListener _listener;
    Socket _socket;
  }
}
