/*
 * Sends one command frame over a 115200-baud 8N1 serial port and waits for the matching reply. CMD
 * builds the frame, clears stale input, writes the frame and gives ReadReply one 300 ms deadline
 * that every Read call shares. A reply with the wrong ID, command or checksum gives null. Open
 * must succeed first, or CMD only returns null. An I/O failure during a command closes the port
 * and calls the lost-connection delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Management;

namespace Norremex.Communication
{
    /// <summary>
    /// Serial link to the gimbal controller. A frame, both ways: 0xAA, device ID, command,
    /// payload length (2 bytes, little-endian), payload, checksum (XOR of the device ID through
    /// the payload).
    /// </summary>
    internal class Communicator
    {
        /// <summary>
        /// Every frame, sent or received, starts with this byte, and ReadReply skips input until it
        /// sees it.
        /// </summary>
        const byte Header = 0xAA;
        /// <summary>
        /// These milliseconds cover the whole reply, not each read: CMD turns them into one
        /// deadline that every Read shares.
        /// </summary>
        const int ReplyTimeout = 300;

        /// <summary>
        /// 21 for the gimbal; CommunicationProcess switches it to 0x9B around OSD calls.
        /// </summary>
        public static byte DeviceID = 21;

        readonly SerialPort port;
        readonly CommunicationProcess.DelegateDefine lostConnection;
        readonly EventArrivedEventHandler deviceRemoved;
        /// <summary>
        /// Only Open sets this, and only when a removal handler is given. Close stops, disposes and
        /// clears it, so a second Close skips it.
        /// </summary>
        ManagementEventWatcher removalWatcher;
        /// <summary>
        /// It is held across a whole write-and-read, so commands and replies from different threads
        /// cannot interleave on the port.
        /// </summary>
        readonly object cmdLock = new object();

        public Communicator(string portName, CommunicationProcess.DelegateDefine lostConnection, EventArrivedEventHandler deviceRemoved)
        {
            // The port is 115200 baud, 8 data bits, no parity and one stop bit, and it stays
            // closed until Open.
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            this.lostConnection = lostConnection;
            this.deviceRemoved = deviceRemoved;
        }

        /// <summary>
        /// Opens the port, and watches for its removal when a removal handler was given.
        /// </summary>
        public bool Open()
        {
            // Any failure, such as a missing or busy port, is logged and returned as false, and
            // then no watcher is started.
            try
            {
                port.Open();
            }
            catch (Exception ex)
            {
                Log.ToConsole(LogMsgType.Error, "Open " + port.PortName + " failed: " + ex.Message);
                return false;
            }

            if (deviceRemoved != null)
            {
                // WITHIN 1 makes WMI poll about once a second, so a removal can be noticed up to a
                // second late.
                removalWatcher = new ManagementEventWatcher(new WqlEventQuery(
                    "SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_SerialPort' AND TargetInstance.DeviceID = '" + port.PortName + "'"));
                removalWatcher.EventArrived += deviceRemoved;
                removalWatcher.Start();
            }
            return true;
        }

        public void Close()
        {
            // Each step checks its own state, so Close can run more than once, as CMD's error path
            // may cause.
            if (removalWatcher != null)
            {
                removalWatcher.Stop();
                removalWatcher.Dispose();
                removalWatcher = null;
            }
            try
            {
                if (port.IsOpen)
                    port.Close();
            }
            catch (IOException) { }
        }

        public byte[] CMD(Command command)
        {
            // With an empty payload the frame is six bytes long and its length field is 0.
            return CMD(command, new byte[0], 0, 0);
        }

        public byte[] CMD(Command command, byte[] tData)
        {
            return CMD(command, tData, 0, tData.Length);
        }

        /// <summary>
        /// Sends tData[offset .. offset + count) and returns the reply's payload, or null when no
        /// whole, matching reply arrives in time.
        /// </summary>
        public byte[] CMD(Command command, byte[] tData, int offset, int count)
        {
            lock (cmdLock)
            {
                // The ID is copied once, so the frame and the reply check use the same ID even if
                // DeviceID changes in the meantime.
                byte id = DeviceID;
                // The payload gets six more bytes around it: the header, the ID, the command, two
                // length bytes and the checksum.
                byte[] frame = new byte[count + 6];
                frame[0] = Header;
                frame[1] = id;
                frame[2] = (byte)command;
                // The length goes low byte first, and only the low 16 bits of count fit.
                frame[3] = (byte)count;
                frame[4] = (byte)(count >> 8);
                Array.Copy(tData, offset, frame, 5, count);
                // The checksum XORs everything from index 1 through the last payload byte. For
                // example, Version with ID 21 and no payload gives AA 15 02 00 00 17, since 0x15 ^
                // 0x02 = 0x17.
                frame[frame.Length - 1] = Checksum(frame, 1, count + 4);

                try
                {
                    // A closed port, for instance after a lost connection, gives null without an
                    // exception.
                    if (!port.IsOpen)
                        return null;
                    // This drops the bytes of an earlier, late reply, so they cannot be taken for
                    // this one.
                    port.DiscardInBuffer();
                    port.Write(frame, 0, frame.Length);
                    Log.ToConsole(LogMsgType.Outgoing, BitConverter.ToString(frame));
                    return ReadReply(id, command, DateTime.Now.AddMilliseconds(ReplyTimeout));
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
                {
                    Log.ToConsole(LogMsgType.Error, "Connection lost: " + ex.Message);
                    // Closing inside the lock makes later CMD calls stop at the IsOpen check and
                    // return null.
                    Close();
                    if (lostConnection != null)
                        lostConnection();
                    return null;
                }
            }
        }

        byte[] ReadReply(byte id, Command command, DateTime deadline)
        {
            // head first holds one byte while the header is sought. After that it is overwritten
            // with the ID, the command and the two length bytes.
            byte[] head = new byte[4];
            // Bytes before 0xAA are discarded one at a time until the header shows up or the
            // deadline passes.
            do
            {
                if (!Read(head, 1, deadline))
                    return null;
            } while (head[0] != Header);

            if (!Read(head, 4, deadline))
                return null;

            // The length is little-endian. A zero length gives an empty body, which is returned as
            // a valid reply.
            byte[] body = new byte[head[2] | (head[3] << 8)];
            byte[] sum = new byte[1];
            if (!Read(body, body.Length, deadline) || !Read(sum, 1, deadline))
                return null;

            Log.ToConsole(LogMsgType.Incoming, BitConverter.ToString(head) + " " + BitConverter.ToString(body));
            // XORing the head checksum with the body checksum gives the same XOR over the
            // ID-to-payload span that CMD computes when sending.
            if (head[0] != id || head[1] != (byte)command || (Checksum(head, 0, 4) ^ Checksum(body, 0, body.Length)) != sum[0])
                return null;

            return body;
        }

        /// <summary>
        /// Fills buffer[0 .. count) before the deadline; false when time runs out.
        /// </summary>
        bool Read(byte[] buffer, int count, DateTime deadline)
        {
            int got = 0;
            while (got < count)
            {
                // The remaining time is recomputed on each pass, so several partial reads together
                // still end at the one deadline.
                int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                    return false;
                port.ReadTimeout = left;
                try
                {
                    // SerialPort.Read can return fewer bytes than asked for, which is why this
                    // loops.
                    got += port.Read(buffer, got, count - got);
                }
                catch (TimeoutException)
                {
                    return false;
                }
            }
            return true;
        }

        static byte Checksum(byte[] data, int offset, int count)
        {
            byte sum = 0;
            for (int i = offset; i < offset + count; i++)
                sum ^= data[i];
            return sum;
        }

        /// <summary>
        /// The serial ports whose PnP device ID starts with one of usbIDs (escaped for WQL).
        /// </summary>
        public static SerialDevice[] findSerialDevices(string[] usbIDs)
        {
            List<SerialDevice> devices = new List<SerialDevice>();
            // There is one WMI query per prefix, so a port matching two prefixes is listed twice,
            // in the order of usbIDs.
            foreach (string usbID in usbIDs)
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT DeviceID FROM Win32_SerialPort WHERE PNPDeviceID LIKE '" + usbID + "%'"))
                {
                    foreach (ManagementBaseObject port in searcher.Get())
                        devices.Add(new SerialDevice { PortName = (string)port["DeviceID"] });
                }
            }
            return devices.ToArray();
        }
    }
}
