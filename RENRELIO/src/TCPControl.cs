/*
 * Exchanges the button configuration and control-head details with a control head over TCP port
 * 9760, one exchange per TCPFunction call, chosen by a case string. Each case builds a new
 * TcpClient, starts an asynchronous connect and polls it against a MainViewModel timer, then sends
 * a four-field command (ID 113, destination 0, a PID, a checksum) as decimal text. Between steps
 * the code spins on MainViewModel timers that it sets but does not lower, so those countdowns set
 * the pacing. Table data travels through Session.AllData, with Session.ArrayPosition as a shared
 * cursor, and TotalUploadCkSum recomputes each record's CHKSum from its function checksums.
 * Results and failures reach the user through MainViewModel status text, the progress value and
 * message boxes.
 */
using Newtonsoft.Json;
using RENRELIO;
using RENRELIO.Business;
using System;
using System.Text;
using System.Windows;
using static RENRELIO.Business.Constants;
using static RENRELIO.Business.CommonHelpers;
using static RENRELIO.Business.Enums;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows.Threading;

namespace RENRELIO
{
    public class TCPControl : LazyInstance<TCPControl>
    {
        /// <summary>
        /// State object handed, together with requestCallBack, to every BeginConnect call in this
        /// class.
        /// </summary>
        private object state;
        private AsyncCallback requestCallBack;
        /// <summary>
        /// Result of the latest BeginConnect. Each case overwrites it and polls its IsCompleted to
        /// wait for the connection.
        /// </summary>
        private IAsyncResult returnValue;
        /// <summary>
        /// Set when the device answers "Finished", which ends the reply loop of the upload and
        /// file-name cases. Each of those cases clears it before it starts waiting.
        /// </summary>
        bool closeFlag;

        /// <summary>
        /// Address of the control head: the app setting ControlHeadAddress (App.config), this
        /// machine when it is not set. A control head on the network answers at 169.254.1.1.
        /// </summary>
        private static System.Net.IPAddress ControlHeadAddress
        {
            // Parse throws FormatException when the setting is not a valid address. The cases read
            // this property before their try blocks, so that exception leaves TCPFunction
            // uncaught.
            get { return System.Net.IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["ControlHeadAddress"] ?? "127.0.0.1"); }
        }

        /// <summary>
        /// Recomputes CHKSum for records 1 to ArraySize - 1 of Session.AllData from the FunctckSum
        /// of entries 1 to ChildArraySize - 1. AllData[0] and each StrData[0] are not included. It
        /// moves the shared Session.ArrayPosition cursor as it goes. Receive_TCP calls it right
        /// after a download, so the CHKSum bytes read from the device are replaced by these
        /// computed values.
        /// </summary>
        public static void TotalUploadCkSum()
        {
            int total = 0, Position;

            // Records start at 1 because slot 0 of AllData takes no part in upload or download.
            Session.ArrayPosition = 1;
            while (Session.ArrayPosition < Session.ArraySize)
            {
                // Entry 0 is skipped. The bound is 60 for an SSP3000 and 21 otherwise, so 59 or 20
                // entries are summed per record.
                for (Position = 1; Position < Session.ChildArraySize; Position++)
                {
                    // total is declared once, outside both loops, and is not reset per record.
                    // Each record's sum therefore also includes all earlier records' entries:
                    // record 2's CHKSum covers the entries of records 1 and 2.
                    total = total + Session.AllData[Session.ArrayPosition].StrData[Position].FunctckSum;
                }

                // The low byte of (total ^ 0xFF) + 1 is 256 minus total's low byte, so total +
                // CHKSum ends in a zero byte. Example: total = 308 (0x134); 308 ^ 0xFF = 459, plus
                // 1 is 460, and 460 & 0xFF = 204, which added to total's low byte 52 gives 256. A
                // total whose low byte is 0 gives 0.
                Session.AllData[Session.ArrayPosition].CHKSum = (((total ^ 0xFF) +1) & 0xFF);
                Session.ArrayPosition++;
            }
            // Puts the shared cursor back on the first record for whatever reads it next.
            Session.ArrayPosition = 1;
        }

        /// <summary>
        /// Runs one complete exchange with the control head for the case named by tcpSelect. A
        /// string that matches no case falls through the switch and does nothing. Each case opens
        /// and closes its own connection. Failures of the connect, the writes and the reads are
        /// caught and reported through ConnectionError or message boxes. The caller is blocked for
        /// the whole exchange, because every wait below is a spin on a MainViewModel timer.
        /// </summary>
        public void TCPFunction(string tcpSelect)
        {
            System.Net.Sockets.TcpClient ClientSocket = null;
            System.Net.IPAddress DeviceIP = null;

            byte ObjectDest = 0, ObjectID = 0, ObjectPID = 0, ObjectChecksum = 0;
            string ObjectData = null;
            byte[] BufferData = null;
            System.Net.Sockets.NetworkStream Data = null;
            int x, FunctionPosition;

            // The case strings must match exactly, including the spelling "Receive_Filname".
            switch (tcpSelect)
            {
                // Upload of the button table. It sends command PID 3, pauses, streams every record
                // as raw bytes, then waits for the device to reply "Finished".
                case "Send_TCP":
                    // A fresh TcpClient per case. Nothing carries over between calls except the
                    // fields above.
                    ClientSocket = new System.Net.Sockets.TcpClient();
                    DeviceIP = ControlHeadAddress;
                    try
                    {
                        // BeginConnect returns at once. The connection is ready only when
                        // returnValue.IsCompleted turns true, which the loop below waits for.
                        // Every case uses port 9760.
                        returnValue = ClientSocket.Client.BeginConnect(DeviceIP, 9760, requestCallBack, state);
                        ClientSocket.SendBufferSize = 33;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    // timerPop is the connect deadline. The loop spins until the connect completes
                    // or timerPop, set here to 15 and not lowered in this method, drops below 3;
                    // in that case the upload ends through ConnectionError.
                    MainViewModel.Instance.timerPop = 15;
                    while (!returnValue.IsCompleted)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Updating Control Head... ";
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                            ConnectionError();
                            return;
                        }
                    }

                    // Connected is false after a failed connect. The case still goes on, and
                    // GetStream below then throws into the catch that ends the upload.
                    if (ClientSocket.Connected == true)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Updating Control Head... ";
                    }

                    ObjectDest = 0;
                    ObjectID = 0;
                    ObjectPID = 0;
                    ObjectChecksum = 0;
                    ObjectData = null;

                    ObjectID = 113;
                    ObjectDest = 0;
                    ObjectPID = 3;
                    // Command checksum: the low byte of the two's complement of ID + destination +
                    // PID. For this upload command, 113 + 0 + 3 = 116, 116 ^ 0xFF = 139, and
                    // adding 1 gives 140.
                    ObjectChecksum = (byte)(((ObjectDest + ObjectID + ObjectPID) ^ 0xFF) + 1);
                    // The four values go out as decimal text, not as bytes: 113, 0, 3 and 140 join
                    // into "11303140", eight characters with no separators.
                    ObjectData = ObjectID.ToString() + ObjectDest.ToString() + ObjectPID.ToString() + ObjectChecksum.ToString();

                    // For these digit-only strings, Encoding.Default gives one byte per character.
                    BufferData = Encoding.Default.GetBytes(ObjectData);
                    
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    // Spins until ProgressTimer, set to 10 here, falls to 3 or below. This gives
                    // the device time to act on the command before the table arrives. Nothing in
                    // this method lowers the timer.
                    MainViewModel.Instance.ProgressTimer = 10;
                    while (MainViewModel.Instance.ProgressTimer > 3)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {

                        }
                    }

                    x = 0;
                    FunctionPosition = 0;
                    // Sending starts at record 1, matching the records that Receive_TCP fills and
                    // TotalUploadCkSum covers.
                    FunctionPosition = 1;

                    // Records 1 to ArraySize - 1 are sent. Each one is 8 header fields followed by
                    // 20 function entries (StrData[0..19]) of 4 fields. Unlike the command, each
                    // value is sent as its raw byte, the layout Receive_TCP reads back.
                    List<byte> table = new List<byte>();
                    for (; FunctionPosition < Session.ArraySize; FunctionPosition++)
                    {
                        // The header goes out in this order: MIDhd, PIDBtnNum, CTRLBtn, TMRBtn,
                        // CHKSum, Reserve1, Reserve2, Reserve3. Receive_TCP reads the same order,
                        // so a change here must be made there too. The byte cast keeps only the
                        // low 8 bits of CHKSum.
                        table.AddRange(new[] { Session.AllData[FunctionPosition].MIDhd,
                                               Session.AllData[FunctionPosition].PIDBtnNum,
                                               Session.AllData[FunctionPosition].CTRLBtn,
                                               Session.AllData[FunctionPosition].TMRBtn,
                                               (byte)Session.AllData[FunctionPosition].CHKSum,
                                               Session.AllData[FunctionPosition].Reserve1,
                                               Session.AllData[FunctionPosition].Reserve2,
                                               Session.AllData[FunctionPosition].Reserve3 });

                        // The bound 19 is fixed and does not follow ChildArraySize, which is 60
                        // for an SSP3000 and 21 otherwise.
                        for (x = 0; x <= 19; x++)
                        {
                            table.AddRange(new[] { Session.AllData[FunctionPosition].StrData[x].FunctMID,
                                                   Session.AllData[FunctionPosition].StrData[x].FunctPID,
                                                   Session.AllData[FunctionPosition].StrData[x].FunctData,
                                                   (byte)Session.AllData[FunctionPosition].StrData[x].FunctckSum });
                        }
                    }

                    // The whole table is built first and then goes out in a single Write call.
                    BufferData = table.ToArray();
                    
                    // Unlike the other write failures, this catch does not return. After
                    // ConnectionError, the case still waits for "Finished" and then closes the
                    // socket.
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }

                    closeFlag = false;

                    // ProgressTimer = 200 bounds the reply wait. The loop ends on "Finished" or
                    // once ProgressTimer drops below 5; nothing in this method lowers it.
                    MainViewModel.Instance.ProgressTimer = 200;

                    try
                    {
                        while (closeFlag != true)
                        {
                            Data = ClientSocket.GetStream();
                            // Checking DataAvailable keeps Read from blocking. While nothing has
                            // arrived, the loop just spins.
                            if ((Data.DataAvailable) && (Data.CanRead == true))
                            {
                                ClientSocket.ReceiveBufferSize = 33;
                                // "Finished" is exactly 8 characters, so 8 bytes hold it. Each
                                // read is compared on its own, so a match needs all 8 bytes in one
                                // read with nothing before them.
                                BufferData = new byte[8];

                                string dataResponse = string.Empty;
                                int numBytes = Data.Read(BufferData, 0, BufferData.Length);

                                if (Encoding.Default.GetString(BufferData, 0, numBytes) == "Finished")
                                {
                                    closeFlag = true;
                                }
                            }

                            if (MainViewModel.Instance.ProgressTimer < 5)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.AutoFlush = true;
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    try
                    {
                        // The socket is closed whether the wait ended on "Finished" or on the
                        // timer, and the status text is the same either way.
                        ClientSocket.Close();
                        MainViewModel.Instance.ConnectionStatus = "Updating Control Head.....";
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }
                    break;

                // Sends command PID 7, then a text record of the file name and the current time.
                // It ends with the completion message, a reset progress bar and the menu enabled
                // again.
                case "Send_FileName":
                    ClientSocket = new System.Net.Sockets.TcpClient();
                    DeviceIP = ControlHeadAddress;
                    try
                    {
                        returnValue = ClientSocket.Client.BeginConnect(DeviceIP, 9760, requestCallBack, state);
                        ClientSocket.SendBufferSize = 33;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    MainViewModel.Instance.timerPop = 15;
                    while (!returnValue.IsCompleted)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Updating Control Head...... ";
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                            ConnectionError();
                            return;
                        }
                    }

                    if (ClientSocket.Connected == true)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Updating Control Head....... ";
                    }

                    ObjectDest = 0;
                    ObjectID = 0;
                    ObjectPID = 0;
                    ObjectChecksum = 0;
                    ObjectData = null;

                    ObjectID = 113;
                    ObjectDest = 0;
                    ObjectPID = 7;
                    // PID 7: 113 + 0 + 7 = 120, 120 ^ 0xFF = 135, and adding 1 gives 136, so the
                    // command text is "11307136".
                    ObjectChecksum = (byte)(((ObjectDest + ObjectID + ObjectPID) ^ 0xFF) + 1);
                    ObjectData = ObjectID.ToString() + ObjectDest.ToString() +
                                 ObjectPID.ToString() + ObjectChecksum.ToString();

                    // Unlike the upload, this case waits before sending the command (ProgressTimer
                    // from 20 down to 3) and again after it (from 10).
                    MainViewModel.Instance.ProgressTimer = 20;
                    MainViewModel.Instance.ConnectionStatus = " Updating Control Head........ ";
                    while (MainViewModel.Instance.ProgressTimer > 3)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                        }
                    }

                    BufferData = null;
                    Data = null;
                    // The command text is sent through Encoding.Default, as in the other cases.
                    BufferData = Encoding.Default.GetBytes(ObjectData);
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    MainViewModel.Instance.ProgressTimer = 10;
                    while (MainViewModel.Instance.ProgressTimer > 3)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                        }
                    }

                    // Concatenating DateTime.Now turns it into text in the current culture's
                    // default format, so the layout of the stamp depends on the PC's regional
                    // settings.
                    var date = DateTime.Now;
                    ObjectData = "";
                    // The record is the file name, a space, the time and a trailing "0". With
                    // FileName "Unit.json" it reads "Unit.json <time>0".
                    ObjectData = MainViewModel.Instance.FileName + " " + date + "0";

                    // DateStamp runs on the outgoing text before the device acknowledges it.
                    // FileName is cut back to end at ".json", and ControlHead2Status shows "
                    // <time>0", keeping the leading space and the trailing "0".
                    DateStamp(ObjectData);

                    // This uses ASCII rather than the command's Encoding.Default, so any non-ASCII
                    // character in the file name or time is sent as '?'.
                    BufferData = Encoding.ASCII.GetBytes(ObjectData);
                    // The progress bar is set full before the record is written.
                    MainViewModel.Instance.PBValue = 100;
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    MainViewModel.Instance.ProgressTimer = 20;
                    // This wait runs ProgressTimer from 20 all the way down to 0, not 3, and
                    // refreshes the status text while it spins.
                    while (MainViewModel.Instance.ProgressTimer > 0)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                        }
                        MainViewModel.Instance.ConnectionStatus = " Updating Control Head........ ";
                    }

                    closeFlag = false;
                    // Same reply wait as the upload: it ends on "Finished" or when ProgressTimer
                    // drops below 5.
                    MainViewModel.Instance.ProgressTimer = 200;

                    try
                    {
                        while (closeFlag != true)
                        {
                            Data = ClientSocket.GetStream();
                            if ((Data.DataAvailable) && (Data.CanRead == true))
                            {
                                ClientSocket.ReceiveBufferSize = 33;
                                BufferData = new byte[8];

                                string dataResponse = string.Empty;
                                int numBytes = Data.Read(BufferData, 0, BufferData.Length);

                                // As in the upload, the 8-byte reply must arrive in a single read
                                // to match.
                                if (Encoding.Default.GetString(BufferData, 0, numBytes) == "Finished")
                                {
                                    closeFlag = true;
                                }
                            }

                            MainViewModel.Instance.ConnectionStatus = " Updating Control Head........ ";
                            if (MainViewModel.Instance.ProgressTimer < 5)
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.AutoFlush = true;
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    try
                    {
                        // Closing, the completion message and the UI reset run whether the wait
                        // ended on "Finished" or on the timer.
                        ClientSocket.Close();
                        MainViewModel.Instance.ConnectionStatus = "Updating Control Head Complete.";
                        MessageBox.Show("Updated Control Head Configuration Complete", "Update Configuration", MessageBoxButton.OK);
                        MainViewModel.Instance.PBValue = 0;
                        MainViewModel.Instance.ConnectionStatus = "";
                        MainViewModel.Instance.MenuStripEnabled = true;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }
                    break;

                // Download of the button table with command PID 4. The reply overwrites
                // Session.AllData, the checksums are recomputed, and the Siren and SSP3000 views
                // are refreshed from the result.
                case "Receive_TCP":
                    ClientSocket = new System.Net.Sockets.TcpClient();
                    DeviceIP = ControlHeadAddress;
                    try
                    {
                        returnValue = ClientSocket.Client.BeginConnect(DeviceIP, 9760, requestCallBack, state);
                        ClientSocket.SendBufferSize = 33;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }
                    MainViewModel.Instance.timerPop = 15;
                    // If the connect does not complete before timerPop drops below 3, the case
                    // returns here without ConnectionError, leaving the status as " Downloading...
                    // " and the menu as it was.
                    while (!returnValue.IsCompleted)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Downloading... ";
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                            return;
                        }
                    }

                    ObjectDest = 0;
                    ObjectID = 0;
                    ObjectPID = 0;
                    ObjectChecksum = 0;
                    ObjectData = null;

                    ObjectID = 113;
                    ObjectDest = 0;
                    ObjectPID = 4;
                    // PID 4: 113 + 0 + 4 = 117, 117 ^ 0xFF = 138, and adding 1 gives 139, so the
                    // command text is "11304139".
                    ObjectChecksum = (byte)(((ObjectDest + ObjectID + ObjectPID) ^ 0xFF) + 1);
                    ObjectData = ObjectID.ToString() + ObjectDest.ToString() +
                                 ObjectPID.ToString() + ObjectChecksum.ToString();

                    BufferData = null;
                    Data = null;
                    BufferData = Encoding.Default.GetBytes(ObjectData);
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    MainViewModel.Instance.ProgressTimer = 10;
                    // The device gets until ProgressTimer falls from 10 to 3 to start its reply.
                    // Anything that arrives after that is not read.
                    while (MainViewModel.Instance.ProgressTimer > 3)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                        }
                    }

                    try
                    {
                        Data = ClientSocket.GetStream();
                        // The reply is read only if some of it has arrived when the wait ends. If
                        // none has, the table is left untouched and the case still closes the
                        // socket and sets the download status.
                        if ((Data.DataAvailable) && (Data.CanRead == true))
                        {
                            ClientSocket.ReceiveBufferSize = 33;
                            // ClearAllData runs only once data is waiting, not before the command
                            // is sent.
                            DataControl.ClearAllData();

                            //Response Values
                            Session.ArrayPosition = 1;
                            // The byte layout mirrors the upload: for each record 1 to ArraySize -
                            // 1, 8 header bytes then 20 x 4 function bytes. That is 88 bytes per
                            // record, or 2816 bytes for 32 records. The bytes are read as raw
                            // values, as the upload sends them.
                            while (Session.ArrayPosition < Session.ArraySize)
                            {
                                // ReadByte blocks until a byte arrives and returns -1 when the
                                // stream has ended. Cast to byte, -1 is stored as 255, so a short
                                // reply fills the rest of the table with 255 instead of failing.
                                Session.AllData[Session.ArrayPosition].MIDhd = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].PIDBtnNum = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].CTRLBtn = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].TMRBtn = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].CHKSum = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].Reserve1 = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].Reserve2 = (byte)Data.ReadByte();
                                Session.AllData[Session.ArrayPosition].Reserve3 = (byte)Data.ReadByte();

                                // The function index is MainViewModel.Instance.FunctPosition,
                                // shared state that this loop moves from 0 to 20. It is set back
                                // to 0 after the last record.
                                MainViewModel.Instance.FunctPosition = 0;
                                while (MainViewModel.Instance.FunctPosition <= 19)
                                {
                                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctMID = (byte)Data.ReadByte();
                                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctPID = (byte)Data.ReadByte();
                                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctData = (byte)Data.ReadByte();
                                    Session.AllData[Session.ArrayPosition].StrData[MainViewModel.Instance.FunctPosition].FunctckSum = (byte)Data.ReadByte();

                                    MainViewModel.Instance.FunctPosition = MainViewModel.Instance.FunctPosition + 1;
                                }
                                Session.ArrayPosition = Session.ArrayPosition + 1;
                            }
                            // Runs after every record has been read, so the CHKSum bytes just
                            // received are replaced by values computed from the received
                            // FunctckSum bytes.
                            TotalUploadCkSum();
                            MainViewModel.Instance.FunctPosition = 0;
                            // The Siren tab marks the tones the downloaded table already takes, no
                            // input stays open on the record position TotalUploadCkSum left (1), and
                            // the table is the base the inputs' picks are written over, each input
                            // keeping what its record holds as its picks.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // Dispatcher.Invoke runs these calls on the UI thread and waits
                                // for them, so the socket is closed only after the views have been
                                // updated.
                                DataTree.LoadSirenState();
                                ViewModelLocator.Instance.SirenViewModelInstance.SirenState();
                                ViewModelLocator.Instance.SSP3000ViewModelInstance.CloseInput();
                                MainViewModel.Instance.TakeDownloadedData();
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.AutoFlush = true;
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    try
                    {
                        // The status line here is the last UI change of the download. No message
                        // box or menu reset follows, unlike the file-name download.
                        ClientSocket.Close();
                        MainViewModel.Instance.ConnectionStatus = "Downloading Control Head Configuration.";
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }
                    break;

                // Reads back the stored file name and stamp with command PID 8 and passes them to
                // DateStamp. It ends with the completion message and the UI reset.
                case "Receive_Filname":
                    ClientSocket = new System.Net.Sockets.TcpClient();
                    DeviceIP = ControlHeadAddress;
                    try
                    {
                        returnValue = ClientSocket.Client.BeginConnect(DeviceIP, 9760, requestCallBack, state);
                        ClientSocket.SendBufferSize = 33;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        return;
                    }
                    // timerPop starts at 20 here, compared with 15 in the upload and
                    // table-download cases.
                    MainViewModel.Instance.timerPop = 20;
                    while (!returnValue.IsCompleted)
                    {
                        // A connect that outlasts timerPop returns silently, with no
                        // ConnectionError and no status change.
                        if (MainViewModel.Instance.timerPop < 3) return;
                    }

                    if (ClientSocket.Connected == true)
                    {
                        MainViewModel.Instance.ConnectionStatus = " Downloading... ";
                    }

                    ObjectDest = 0;
                    ObjectID = 0;
                    ObjectPID = 0;
                    ObjectChecksum = 0;
                    ObjectData = null;

                    ObjectID = 113;
                    ObjectDest = 0;
                    ObjectPID = 8;
                    // PID 8: 113 + 0 + 8 = 121, 121 ^ 0xFF = 134, and adding 1 gives 135, so the
                    // command text is "11308135".
                    ObjectChecksum = (byte)(((ObjectDest + ObjectID + ObjectPID) ^ 0xFF) + 1);
                    ObjectData = ObjectID.ToString() + ObjectDest.ToString() +
                                 ObjectPID.ToString() + ObjectChecksum.ToString();


                    BufferData = null;
                    Data = null;
                    BufferData = Encoding.Default.GetBytes(ObjectData);
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    // The longest wait before reading in these cases: ProgressTimer runs from 50
                    // down to 3.
                    MainViewModel.Instance.ProgressTimer = 50;
                    while (MainViewModel.Instance.ProgressTimer > 3)
                    {
                        if (MainViewModel.Instance.timerPop < 3)
                        {
                        }
                    }

                    try
                    {
                        Data = ClientSocket.GetStream();
                        if ((Data.DataAvailable) && (Data.CanRead == true))
                        {
                            ClientSocket.ReceiveBufferSize = 33;
                            // A single Read of at most 256 bytes. A longer reply, or one split
                            // across packets, leaves only the first part in dataResponse.
                            BufferData = new byte[256];
                            string dataResponse = string.Empty;
                            // The progress bar is set full as soon as data is known to be waiting.
                            MainViewModel.Instance.PBValue = 100;

                            int numBytes = Data.Read(BufferData, 0, BufferData.Length);
                            dataResponse = Encoding.Default.GetString(BufferData, 0, numBytes);
                            // The stored "<name>.json <date>" shows as the file name and last-programmed time.
                            DateStamp(dataResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.AutoFlush = true;
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }

                    // After the read, the case spins until ProgressTimer reaches 0 before closing.
                    // Nothing in this case lowers the timer.
                    while (MainViewModel.Instance.ProgressTimer > 0)
                    {
                    }

                    try
                    {
                        ClientSocket.Close();
                        MainViewModel.Instance.ConnectionStatus = "Downloading Configuration Completed";
                        // This message appears even when no reply was available to read.
                        MessageBox.Show("Download Control Head Configuration Complete", "Download Configuration", MessageBoxButton.OK);
                        MainViewModel.Instance.PBValue = 0;
                        MainViewModel.Instance.ConnectionStatus = "";
                        MainViewModel.Instance.MenuStripEnabled = true;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }
                    break;

                // Reads the firmware reply with command PID 9 and takes the device type from it.
                // When the device differs from ControlHeadType, the application's defaults are
                // switched. The revision is then compared with APP_VERSION.
                case "Receive_Revision":
                    ClientSocket = new System.Net.Sockets.TcpClient();
                    // ReceiveTimeout of 300 ms bounds each blocking read in this case. The other
                    // cases set no receive timeout.
                    ClientSocket.ReceiveTimeout = 300;
                    DeviceIP = ControlHeadAddress;
                    try
                    {
                        returnValue = ClientSocket.Client.BeginConnect(DeviceIP, 9760, requestCallBack, state);
                        ClientSocket.SendBufferSize = 33;
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                        return;
                    }
                    // Here a connect timeout only breaks out of the wait, and the case carries on.
                    // If the socket never connected, GetStream throws and the write catch below
                    // reports that no connection could be made.
                    MainViewModel.Instance.connectTimer = 250;
                    while (!returnValue.IsCompleted)
                    {
                        if (MainViewModel.Instance.connectTimer < 3)
                        {
                            break;
                        }
                    }

                    ObjectDest = 0;
                    ObjectID = 0;
                    ObjectPID = 0;
                    ObjectChecksum = 0;
                    ObjectData = null;

                    ObjectID = 113;
                    ObjectDest = 0;
                    ObjectPID = 9;

                    try
                    {
                        // PID 9: 113 + 0 + 9 = 122, 122 ^ 0xFF = 133, and adding 1 gives 134, so
                        // the command text is "11309134".
                        ObjectChecksum = (byte)(((ObjectDest + ObjectID + ObjectPID) ^ 0xFF) + 1);
                        ObjectData = ObjectID.ToString() + ObjectDest.ToString() +
                                     ObjectPID.ToString() + ObjectChecksum.ToString();
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }

                    BufferData = null;
                    Data = null;
                    BufferData = Encoding.Default.GetBytes(ObjectData);
                    try
                    {
                        Data = ClientSocket.GetStream();
                        Data.Write(BufferData, 0, BufferData.Length);
                    }
                    catch (Exception ex)
                    {
                        // A failed write clears chRevision, shows the connection message and sets
                        // ErrorFlag. This catch calls neither ConnectionError nor Logger.
                        MainViewModel.Instance.chRevision = "";
                        MessageBox.Show("Unable to establish connection !!!", "", MessageBoxButton.OK);
                        MainViewModel.Instance.ErrorFlag = true;
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        return;
                    }

                    // Spins until connectTimer falls from 25 to 3 before looking for the reply.
                    MainViewModel.Instance.connectTimer = 25;
                    while (MainViewModel.Instance.connectTimer > 3)
                    {
                    }

                    try
                    {
                        Data = ClientSocket.GetStream();

                        if ((Data.DataAvailable) && (Data.CanRead == true))
                        {
                            ClientSocket.ReceiveBufferSize = 33;
                            // Up to 29 bytes are read once. The parsing below needs at least 25
                            // characters for Remove(0, 25) and 18 for Substring(17, 1). A shorter
                            // reply throws ArgumentOutOfRangeException and ends in the
                            // incompatible-firmware catch.
                            BufferData = new byte[29];

                            int numByte = Data.Read(BufferData, 0, BufferData.Length);
                            MainViewModel.Instance.responseData = Encoding.Default.GetString(BufferData, 0, numByte);



                            string controlHeadSW = MainViewModel.Instance.responseData;
                            System.Diagnostics.Trace.TraceInformation("Control Head Sensed : " + controlHeadSW);
                            // "Control Head Rev " is 17 characters long, so on a reply laid out
                            // the same way, index 17 is the first character after that prefix.
                            string currentVersion = "Control Head Rev " + APP_VERSION;
                            // Everything from index 25 on is read as the device code. A
                            // 29-character reply leaves 4 characters here. Convert.ToInt32 below
                            // parses them and throws FormatException if they are not a number.
                            string controlHeadVersionData = controlHeadSW.Remove(0, 25);
                            // The single character at index 17 is parsed as the major version.
                            string controlHeadMajorVersion = controlHeadSW.Substring(17, 1);
                           

                            // A non-empty device code selects by major version below. An empty one
                            // falls to the 1.0 SSP3000 handling at the end.
                            if (!(IsEmpty(controlHeadVersionData)))
                            {
                                // Major version above 1. Codes 1, 2 and 3 set
                                // connectionControlHDType to SSP3000, PA300-CN and SSP2000; any
                                // other code leaves it unchanged.
                                if (Convert.ToInt32(controlHeadMajorVersion) > 1)
                                {
                                    if (Convert.ToInt32(controlHeadVersionData) == 1)
                                    {
                                        MainViewModel.Instance.connectionControlHDType = "SSP3000";
                                    }
                                    else if (Convert.ToInt32(controlHeadVersionData) == 2)
                                    {
                                        MainViewModel.Instance.connectionControlHDType = "PA300-CN";
                                    }
                                    else if (Convert.ToInt32(controlHeadVersionData) == 3)
                                    {
                                        MainViewModel.Instance.connectionControlHDType = "SSP2000";
                                    }

                                    // If the connected device differs from ControlHeadType, the
                                    // current configuration is offered for saving (only when
                                    // configChange is set). Then the connected device's defaults
                                    // are loaded and connectionControlHDType is set again.
                                    if (Convert.ToInt32(controlHeadVersionData) == 1)
                                    {
                                        if ((MainViewModel.Instance.ControlHeadType == "PA300-CN" || MainViewModel.Instance.ControlHeadType == "SSP2000"))
                                        {
                                            if (MainViewModel.Instance.configChange)
                                            {
                                                var result = MessageBox.Show("Please save current configuration, Connecting to SSP3000 ControlHead", "Changing Control Head Device", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                if (result == MessageBoxResult.OK)
                                                {
                                                    // The switch to SSP3000 saves through
                                                    // SaveFileCommand. The switches to PA300-CN and
                                                    // SSP2000 use SaveAsFileCommand.
                                                    ViewModelLocator.Instance.TopMenuViewModelInstance.SaveFileCommand.Execute(null);
                                                }
                                            }
                                            MainViewModel.Instance.LoadDefaults("SSP3000");
                                            MainViewModel.Instance.connectionControlHDType = "SSP3000";
                                        }
                                    }

                                    if (Convert.ToInt32(controlHeadVersionData) == 2)
                                    {
                                        if ((MainViewModel.Instance.ControlHeadType == "SSP3000" || MainViewModel.Instance.ControlHeadType == "SSP2000"))
                                        {
                                            if (MainViewModel.Instance.configChange)
                                            {
                                                var result = MessageBox.Show("Please save current configuration, Connecting to PA300-CN ControlHead", "Changing Control Head Device", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                if (result == MessageBoxResult.OK)
                                                {
                                                    ViewModelLocator.Instance.TopMenuViewModelInstance.SaveAsFileCommand.Execute(null);

                                                }
                                            }
                                                MainViewModel.Instance.LoadDefaults("PA300-CN");
                                            MainViewModel.Instance.connectionControlHDType = "PA300-CN";
                                        }
                                    }

                                    if (Convert.ToInt32(controlHeadVersionData) == 3)
                                    {
                                        if ((MainViewModel.Instance.ControlHeadType == "PA300-CN" || MainViewModel.Instance.ControlHeadType == "SSP3000"))
                                        {
                                            if (MainViewModel.Instance.configChange)
                                            {
                                                var result = MessageBox.Show("Please save current configuration, Connecting to SSP2000 ControlHead", "Changing Control Head Device", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                if (result == MessageBoxResult.OK)
                                                {
                                                    ViewModelLocator.Instance.TopMenuViewModelInstance.SaveAsFileCommand.Execute(null);
                                                }
                                            }
                                            MainViewModel.Instance.LoadDefaults("SSP2000");
                                            MainViewModel.Instance.connectionControlHDType = "SSP2000";
                                        }
                                    }

                                    // Remove(20, 4) drops characters 20 to 23 of "Control Head Rev
                                    // " + APP_VERSION. It throws if that text is shorter than 24
                                    // characters, and the catch then reports incompatible
                                    // firmware.
                                    currentVersion = currentVersion.Remove(20, 4);
                                    // chString is cut from the full reply, so it must be taken
                                    // before responseData is shortened. For a 29-character reply,
                                    // chString keeps characters 0–23 and 27–28.
                                    MainViewModel.Instance.chString = MainViewModel.Instance.responseData.Remove(24, 3);
                                    MainViewModel.Instance.responseData = MainViewModel.Instance.responseData.Remove(20, 7);

                                    string controlHeadString = MainViewModel.Instance.responseData;

                                    // currentVersion keeps characters 0–19 and 24 onward of the
                                    // expected text. responseData keeps 0–19 and 27 onward of the
                                    // reply, so a match needs the first 20 characters and these
                                    // tails to agree.
                                    if (currentVersion == MainViewModel.Instance.responseData)
                                    {
                                        MainViewModel.Instance.chRevision = MainViewModel.Instance.responseData;
                                        MainViewModel.Instance.ControlHeadStatus = "";
                                    }
                                    if (currentVersion != MainViewModel.Instance.responseData)
                                    {
                                        MainViewModel.Instance.chRevision = "";
                                        MessageBox.Show("Control Head Firmware Version Is Incompatible, Please Upgrade Firmware", "Upgrade Firmware TCP_RR002", MessageBoxButton.OK);
                                    }
                                    MainViewModel.Instance.ControlHeadStatus = "";
                                    // Every return from this case sets ErrorFlag to true,
                                    // including this one after a successful match.
                                    MainViewModel.Instance.ErrorFlag = true;
                                    ClientSocket.Close();
                                    return;
                                }
                                else
                                {
                                    // Major version exactly 1 switches the app to the 1.0 feature
                                    // set. A major version below 1 matches neither branch, so no
                                    // device or revision is set and the case falls through to the
                                    // final wait and close.
                                    if (Convert.ToInt32(controlHeadMajorVersion) == 1)
                                    {
                                        if (Convert.ToInt32(controlHeadVersionData) == 1 && Convert.ToInt32(controlHeadMajorVersion) == 1)
                                        {
                                            MainViewModel.Instance.VersionOneFlag = true;
                                            MainViewModel.Instance.VersionOneCHFlag = true;
                                            // In the 1.0 path the save prompt is shown without
                                            // checking configChange, and the save always runs
                                            // through SaveAsFileCommand.
                                            var result = MessageBox.Show("Please save current configuration, Connecting to SSP3000 ControlHead", "Changing Control Head Device", MessageBoxButton.OK);
                                            if (result == MessageBoxResult.OK)
                                            {
                                                ViewModelLocator.Instance.TopMenuViewModelInstance.SaveAsFileCommand.Execute(null);
                                            }
                                            MainViewModel.Instance.connectionControlHDType = "SSP3000";
                                            MainViewModel.Instance.CtrlHDVerSSP3000Flag = false;
                                            MainViewModel.Instance.LoadDefaults("SSP3000");
                                            MainViewModel.Instance.ControlHeadVer("SSP3000");
                                            // chRevision first takes the full reply. The trimmed
                                            // comparison below then either replaces it or clears
                                            // it.
                                            MainViewModel.Instance.chRevision = MainViewModel.Instance.responseData;
                                            MainViewModel.Instance.ControlHeadStatus = "";
                                        }

                                        if (Convert.ToInt32(controlHeadVersionData) == 2 && Convert.ToInt32(controlHeadMajorVersion) == 1)
                                        {
                                            MainViewModel.Instance.VersionOneFlag = true;
                                            MainViewModel.Instance.VersionOneCHFlag = true;
                                            var result = MessageBox.Show("Please save current configuration, Connecting to PA300-CN ControlHead", "Changing Control Head Device", MessageBoxButton.OK);
                                            if (result == MessageBoxResult.OK)
                                            {
                                                ViewModelLocator.Instance.TopMenuViewModelInstance.SaveAsFileCommand.Execute(null);
                                            }
                                            MainViewModel.Instance.connectionControlHDType = "PA300-CN";
                                            MainViewModel.Instance.CtrlHDVerPA300CNFlag = false;
                                            MainViewModel.Instance.LoadDefaults("PA300-CN");
                                            MainViewModel.Instance.ControlHeadVer("PA300-CN");
                                            MainViewModel.Instance.chRevision = MainViewModel.Instance.responseData;
                                            MainViewModel.Instance.ControlHeadStatus = "";
                                        }
                                        // The RENRELIO.Session.ArraySize setter stores 27 in
                                        // _arraySize.
                                        Session.ArraySize = 27;
                                        // This message is shown for every major-1 reply, whatever
                                        // its device code. A code of 3 switches no device here but
                                        // still gets the 1.0 limit.
                                        MessageBox.Show("Software will be limited to 1.0 features, Please Upgrade Firmware", "Upgrade Firmware TCP_RR003", MessageBoxButton.OK);

                                        // Same trimming as in the major-above-1 path, done after
                                        // chRevision has already taken the full reply.
                                        MainViewModel.Instance.chString = MainViewModel.Instance.responseData.Remove(24, 3);
                                        MainViewModel.Instance.responseData = MainViewModel.Instance.responseData.Remove(20, 7);

                                        if (currentVersion == MainViewModel.Instance.responseData)
                                        {
                                            MainViewModel.Instance.chRevision = MainViewModel.Instance.responseData;
                                            MainViewModel.Instance.ControlHeadStatus = "";
                                        }
                                        // On a mismatch chRevision is cleared, without the
                                        // incompatible-firmware message that the major-above-1
                                        // path shows.
                                        if (currentVersion != MainViewModel.Instance.responseData)
                                        {
                                            MainViewModel.Instance.chRevision = "";
                                        }
                                        MainViewModel.Instance.ControlHeadStatus = "";
                                        MainViewModel.Instance.ErrorFlag = true;
                                        ClientSocket.Close();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // An empty device code is treated as a 1.0 SSP3000. The flags,
                                // ArraySize and 1.0 message match the major-1 path, but
                                // LoadDefaults is not called and no save is offered.
                                if (IsEmpty(controlHeadVersionData))
                                {
                                    MainViewModel.Instance.connectionControlHDType = "SSP3000";
                                    MainViewModel.Instance.VersionOneFlag = true;
                                    MainViewModel.Instance.VersionOneCHFlag = true;
                                    MainViewModel.Instance.CtrlHDVerSSP3000Flag = false;
                                    MainViewModel.Instance.ControlHeadVer("SSP3000");
                                    MainViewModel.Instance.chRevision = MainViewModel.Instance.responseData;
                                    MainViewModel.Instance.ControlHeadStatus = "";
                                    Session.ArraySize = 27;
                                    MessageBox.Show("Software will be limited to 1.0 features, Please Upgrade Firmware", "Upgrade Firmware TCP_RR005", MessageBoxButton.OK);
                                    MainViewModel.Instance.ErrorFlag = true;
                                    ClientSocket.Close();
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from reading or parsing the reply ends here and is
                        // reported as incompatible firmware. This includes a short reply,
                        // non-numeric fields and an out-of-range Remove.
                        System.Diagnostics.Trace.AutoFlush = true;
                        MainViewModel.Instance.chRevision = "";
                        MessageBox.Show("Control Head Firmware Version Is Incompatible, Please Upgrade Firmware", "Upgrade Firmware TCP_RR006", MessageBoxButton.OK);
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        MainViewModel.Instance.ErrorFlag = true;
                        ClientSocket.Close();

                        Logger.Log(ex);

                        return;
                    }

                    // Reached only when no reply was waiting or its major version was below 1. The
                    // case then spins until ProgressTimer reaches 0 before closing.
                    while (MainViewModel.Instance.ProgressTimer > 0)
                    {
                    }

                    try
                    {
                        ClientSocket.Close();
                    }
                    catch (Exception ex)
                    {
                        ConnectionError();
                        // This catch both resets the UI through ConnectionError and sets
                        // ErrorFlag.
                        MainViewModel.Instance.ErrorFlag = true;
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        Logger.Log(ex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts the UI back in its idle state after a failure: failure status text, empty progress
        /// bar, menu enabled. It does not close the socket or log anything.
        /// </summary>
        public void ConnectionError()
        {
            MainViewModel.Instance.ConnectionStatus = "Unable To Download Configuration. Please Check Network Connection.";
            MainViewModel.Instance.PBValue = 0;
            MainViewModel.Instance.MenuStripEnabled = true;
        }

        /// <summary>
        /// Splits text of the form "&lt;name&gt;.json&lt;stamp&gt;" into
        /// MainViewModel.Instance.FileName and the last-programmed status line. Example: "Unit.json
        /// X" gives IndexOf 4, FileName "Unit.json" from Remove(9), and stamp " X" from Remove(0,
        /// 9). Null input throws inside the try and shows "Time Stamp Error...".
        /// </summary>
        public void DateStamp(string timeDate)
        {
            string timeDateStamp = null;
            int x = 0;

            try
            {
                x = timeDate.IndexOf(".json");
                string result = x.ToString();

                // Text that starts with ".json" has no name before it, so nothing is changed.
                if (x == 0) return;

                // -1, turned into text, is the not-found case, so text without ".json" changes
                // nothing.
                if (result != "-1")
                {
                    // Adding 5, the length of ".json", keeps the extension in FileName and starts
                    // the stamp just after it.
                    MainViewModel.Instance.FileName = timeDate.Remove(x + 5);
                    timeDateStamp = timeDate.Remove(0, x + 5);

                    // If nothing follows ".json", only FileName is updated and the previous status
                    // line stays.
                    if (!(IsEmpty(timeDateStamp)))
                    {
                        MainViewModel.Instance.ControlHead2Status = "Control Pad Was Last Programmed On: " + Environment.NewLine + timeDateStamp;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the status line is replaced. FileName keeps whatever was set before the
                // exception.
                MainViewModel.Instance.ControlHead2Status = "Time Stamp Error...";
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Logger.Log(ex);
            }
        }
    }
}
