using System;
using System.Threading;
using SocketTools;

namespace TesTone
{
	/// <summary>
	/// One instance per accepted connection. ThreadMain runs it on its own thread, so Main and
	/// Handle must be set before the thread starts.
	/// </summary>
	public class SessionClass
	{
		public frmMain Main;
		public SocketWrench Socket;
		public int Handle;

		private bool Terminated;
		private char[] caDecodeBuf = new char[frmMain.gcDECODEBUF_SIZE];
		/// <summary>
		/// The decode buffer and count live between reads, so a command split across several socket
		/// reads is still joined into one.
		/// </summary>
		private int iDecodeCount;



		// -- MAIN CLIENT THREAD RUNNING PER ACCEPTED CLIENT - CANNOT PASS PARAMETERS --
		public void ThreadMain()
		{
			try
			{
				int iThreadId = 0;
				string strThreadMsg = null;
				string sStringRcvd = null;
				int iBytesRead = 0;

				// -- ID THIS THREAD --
				iThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
				strThreadMsg = "Thread " + iThreadId.ToString("X") + " (" + System.Threading.Thread.CurrentThread.Name + ")";

				// -- ACCEPT THE CONNECTION --
				Socket = new SocketWrench();
				Socket.Initialize();
				// -- ACCEPT HANDLE VIA -- bool Accept (intHandle)
				if (!Socket.Accept(this.Handle))
				{
					// -- UNABLE TO ACCEPT CONNECTION --
					Main.RecordError("ThreadMain", strThreadMsg + " unable to accept connection, error " + Socket.LastError.ToString(), frmMain.gcNO);
					return;
				}

				// -- REGISTER THAT WE HAVE ONE (ADD TO LIST IN MAIN FORM OBJ) --
				if (!Main.RegisterClient(this, System.Threading.Thread.CurrentThread))
				{
					// The socket was already accepted, so it has to be disconnected before
					// returning when the client limit refuses it.
					Socket.Disconnect();
					Main.RecordError("ThreadMain", strThreadMsg + " unable to accept connection, too many active clients", frmMain.gcNO);
					return;
				}

				// -- RECORD ACCEPTED CONNECTION --
				Main.RecordSysLogItem("ThreadMain", strThreadMsg + " accepted connection from " + Socket.PeerAddress, frmMain.gcNO);

				// -- SIT HERE FOR CONNECTION PROCESSING UNTIL TERMINATED BY APP CLOSE --
				while (!Terminated)
				{
					// -- Have data to read that was received from IP address --
					if (Socket.IsReadable ==  true)
					{
						// -- Read up to 1024 bytes --
						iBytesRead = Socket.Read(ref sStringRcvd, frmMain.gcDECODEBUF_SIZE); 
						// A read of 0 means the peer closed the connection. Breaking out still
						// runs the disconnect and unregister steps below.
						if (iBytesRead == 0)
						{
							// -- Connection Closed --
							Main.RecordSysLogItem("ThreadMain", strThreadMsg + " connection closed by client", frmMain.gcNO);
							break;
						}
						else if (iBytesRead == -1)
						{
							Main.RecordError("ThreadMain", strThreadMsg + " socket read failed, error " + Socket.LastError.ToString(), frmMain.gcNO);
							break;
						}

						if (Main.bEchoIPchars == true)
						{
							// -- Echo back received bytes --
							iBytesRead = Socket.Write(sStringRcvd, iBytesRead);
							if (iBytesRead == -1)
							{
								Main.RecordError("ThreadMain", strThreadMsg + " socket write failed, error " + Socket.LastError.ToString(), frmMain.gcNO);
								break;
							}
						}

						CheckRcvd(sStringRcvd);
					}
				}

				// -- DISCONNECT FROM CLIENT AND UNREGISTER --
				Socket.Disconnect();
				Main.UnregisterClient(this);
			}
			catch (Exception ex)
			{
				Main.RecordError("ThreadMain", ex.Message, frmMain.gcNO);			
				if (Socket != null) { Socket.Disconnect(); }
				Main.UnregisterClient(this);
			}
		}


		/// <summary>
		/// Only sets a flag. The loop sees it on its next pass, and the thread then disconnects and
		/// unregisters itself.
		/// </summary>
		public void Terminate()
		{
			// -- STOP PROCESSING --
			Terminated = true;
		}



		// -- CHECK PACKET FROM IP ADDRESS --
		private void CheckRcvd(string strRcvdData)
		{
			try
			{
				char cRcvdChar;
				char[] caRcvdData;
				int i, iDataLen;

				iDataLen = strRcvdData.Length;
				if (iDataLen <= 0)
				{			
					return;
				}
				// A read is at most 1024 characters; a longer string is dropped whole, so no command
				// inside it is decoded.
				if (iDataLen > frmMain.gcDECODEBUF_SIZE)
				{
					//  -- PROBLEM --
					Main.RecordError("CheckRcvd", "Decode buffer too small for recvd string", frmMain.gcNO);
					return;
				}
				else
				{
					caRcvdData = strRcvdData.ToCharArray();
				}

				// -- NOW FILTER FOR COMMANDS - [xx,yy,z] --
				for (i = 0; i < iDataLen; i++)
				{
					cRcvdChar = caRcvdData[i];

					// -- FIRST GRAB PACKET IN DECODE BUFFER --
					if (cRcvdChar == '[')
					{
						// -- START OF COMMAND --
						iDecodeCount = 1;
						caDecodeBuf[0] = cRcvdChar;
					}
					else if (cRcvdChar == ']')
					{
						// -- END OF COMMMAND --
						if (iDecodeCount < frmMain.gcDECODEBUF_SIZE)
						{
							caDecodeBuf[iDecodeCount] = cRcvdChar;
							iDecodeCount++;
						}
						DecodeMsg();
						iDecodeCount = 0;
					}
					else
					{
						// Characters are kept only after a '['. Text outside brackets is ignored.
						if ((iDecodeCount > 0) &&
							(caDecodeBuf[0] == '['))
						{
							if (iDecodeCount < frmMain.gcDECODEBUF_SIZE)
							{
								caDecodeBuf[iDecodeCount] = cRcvdChar;
								iDecodeCount++;
							}
							else
							{							
								// -- PROBLEM --
								Main.RecordError("CheckRcvd", "Decode buffer overflow", frmMain.gcNO);
							}
						}
					}
				}

			}
			catch (Exception ex)
			{
				Main.RecordError("CheckRcvd", ex.Message, frmMain.gcNO);
			}
		}



		private void DecodeMsg()
		{
			try
			{
				char cTemp;
				ushort ushLengthVal;
				ushort ushVolVal;
				char cCmnd;

				// -- DECODE RECEIVED MSG --
				if (iDecodeCount != 9)
				{
					// -- MESSAGE LENGTH WRONG --
					Main.RecordError("DecodeMsg", "Incorrect msg length[" + iDecodeCount.ToString() + "]", frmMain.gcNO);
					return;
				}

				// -- CHECK MESSAGE START CHAR --
				if (caDecodeBuf[0] != '[')
				{
					// -- FOUND BAD MSG START CHAR --
					Main.RecordError("DecodeMsg", "Incorrect msg start char[" + caDecodeBuf[0].ToString() + "]", frmMain.gcNO);
					return;
				}

				// -- CHECK lENGTH VALUE --
				cTemp = (char)(caDecodeBuf[1] - 0x30);
				if (cTemp > 9)
				{
					// -- FOUND BAD MSG BYTE(1) char --
					Main.RecordError("DecodeMsg", "Byte(2) invalid[" + caDecodeBuf[1].ToString() + "]", frmMain.gcNO);
					return;
				}
				// The first digit is the tens. "45" gives 4*10 + 5 = 45.
				ushLengthVal = (ushort)(cTemp * 10);
				cTemp = (char)(caDecodeBuf[2] - 0x30);
				if (cTemp > 9)
				{
					// -- FOUND BAD MSG BYTE(2) char --
					Main.RecordError("DecodeMsg", "Byte(3) invalid[" + caDecodeBuf[2].ToString() + "]", frmMain.gcNO);
					return;
				}
				ushLengthVal += cTemp;

				// -- CHECK COMMA --
				if (caDecodeBuf[3] != ',')
				{
					// -- FOUND BAD MSG BYTE(3) char --
					Main.RecordError("DecodeMsg", "Comma byte(4) invalid[" + caDecodeBuf[3].ToString() + "]", frmMain.gcNO);
					return;
				}

				// -- CHECK VOLUME VALUE --
				cTemp = (char)(caDecodeBuf[4] - 0x30);
				if (cTemp > 9)
				{
					// -- FOUND BAD MSG BYTE(4) char --
					Main.RecordError("DecodeMsg", "Byte(5) invalid[" + caDecodeBuf[4].ToString() + "]", frmMain.gcNO);
					return;
				}
				ushVolVal = (ushort)(cTemp * 10);
				cTemp = (char)(caDecodeBuf[5] - 0x30);
				if (cTemp > 9)
				{
					// -- FOUND BAD MSG BYTE(5) char --
					Main.RecordError("DecodeMsg", "Byte(6) invalid[" + caDecodeBuf[5].ToString() + "]", frmMain.gcNO);
					return;
				}
				ushVolVal += cTemp;
				
				// -- CHECK COMMA --
				if (caDecodeBuf[6] != ',')
				{
					// -- FOUND BAD MSG BYTE(7) char --
					Main.RecordError("DecodeMsg", "Comma byte(7) invalid[" + caDecodeBuf[6].ToString() + "]", frmMain.gcNO);
					return;
				}

				// -- OK TO GO , RECORD AND POST MSG --
				cCmnd = caDecodeBuf[7];
				
				string strDataMsg = "Service IP cmnd tone[";
				strDataMsg += cCmnd.ToString();
				strDataMsg += "], length[";
				strDataMsg += ushLengthVal.ToString();
				strDataMsg += "], vol[";
				strDataMsg += ushVolVal.ToString();
				strDataMsg += "]";

				Main.RecordSysLogItem("DecodeMsg", strDataMsg, frmMain.gcNO);
				Main.SoundTone(ushLengthVal, ushVolVal, caDecodeBuf[7]);
				return;
			}
			catch (Exception ex)
			{
				Main.RecordError("DecodeMsg", ex.Message, frmMain.gcNO);
			}
		}

	}
}
