// Stand-in for the gimbal controller (USB VID 2A74, PID 4715). The real device is hardware and
// is not rebuilt here: this plain stand-in opens the device end of a serial link and answers the
// tool's frames from state of its own, so that the program's code can run against it.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Norremex.Communication;
using Norremex.Meditate.MA1.Struct;

namespace Norremex.Stubs
{
    internal class GimbalDevice : IDisposable
    {
        public const byte GimbalID = 21;
        public const byte OSDID = 0x9B;

        public BootState BootState = BootState.Application;
        public int[] Version = { 1, 0, 74 };
        public byte[] SerialNumber = { 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0 };
        public byte[] BluetoothMAC = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66 };
        public int Password = 1234;
        public readonly short[] GimbalParams;
        public readonly short[] OSDParams;
        public readonly short[] Radios = new short[16];
        public readonly short[] Calibration = new short[8];
        public readonly List<byte> Firmware = new List<byte>();
        public int BinarySize;
        public short PacketSize = 256;
        public int Bindings;
        public int CustomFailsafes;
        public byte RadioCalibrateState = 0xFF;
        public byte[] MotorTest;
        public float Voltage;
        public int LevelCalibrations;

        readonly short[] gimbalDefaults;
        readonly short[] osdDefaults;
        readonly SerialPort port;
        readonly Thread thread;
        volatile bool running = true;

        public GimbalDevice(string portName)
        {
            Informations factory = new Informations();
            gimbalDefaults = factory.GetAllGimbalParamDataValue();
            osdDefaults = factory.GetAllOSDParamDataValue();
            GimbalParams = (short[])gimbalDefaults.Clone();
            OSDParams = (short[])osdDefaults.Clone();

            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 50 };
            port.Open();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        void Serve()
        {
            while (running)
            {
                try
                {
                    if (ReadByte() != 0xAA)
                        continue;
                    byte id = ReadByte(), command = ReadByte();
                    int length = ReadByte() | (ReadByte() << 8);
                    byte[] payload = new byte[length];
                    for (int got = 0; got < length; )
                        got += port.Read(payload, got, length - got);
                    byte sum = (byte)(id ^ command ^ length ^ (length >> 8));
                    foreach (byte b in payload)
                        sum ^= b;
                    if (ReadByte() != sum || (id != GimbalID && id != OSDID))
                        continue;

                    byte[] reply = Answer(id, (Command)command, payload);
                    if (reply != null)
                        Send(id, command, reply);
                }
                catch (TimeoutException) { }
                catch (Exception)
                {
                    // The link is gone: the device stops answering.
                    return;
                }
            }
        }

        byte ReadByte()
        {
            int b = port.ReadByte();
            if (b < 0)
                throw new TimeoutException();
            return (byte)b;
        }

        void Send(byte id, byte command, byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 6];
            frame[0] = 0xAA;
            frame[1] = id;
            frame[2] = command;
            frame[3] = (byte)payload.Length;
            frame[4] = (byte)(payload.Length >> 8);
            payload.CopyTo(frame, 5);
            for (int i = 1; i < frame.Length - 1; i++)
                frame[frame.Length - 1] ^= frame[i];
            port.Write(frame, 0, frame.Length);
        }

        byte[] Answer(byte id, Command command, byte[] payload)
        {
            short[] table = id == OSDID ? OSDParams : GimbalParams;
            switch (command)
            {
                case Command.BootState: return new[] { (byte)BootState };
                case Command.Version:
                    return new[] { (byte)Version[2], (byte)(Version[2] >> 8), (byte)Version[1], (byte)Version[0] };
                case Command.Reset:
                    BootState = (BootState)payload[0];
                    return Ack(true);
                case Command.SerialNumber: return SerialNumber;
                case Command.BluetoothMAC: return BluetoothMAC;
                case Command.Parameters: return Converter.ShortArrayToByteArray(table);
                case Command.Radios:
                    foreach (Radio state in new[] { Radio.InAutoTune, Radio.InGyroCalibration, Radio.InMagCalibration })
                        if (Radios[(int)state] == 1 || Radios[(int)state] == 3)
                            Radios[(int)state] = (short)(Radios[(int)state] == 1 ? 3 : 0);
                    return Converter.ShortArrayToByteArray(Radios);
                case Command.RadioCalibrateValue: return Converter.ShortArrayToByteArray(Calibration);
                case Command.UpdateParameters:
                    if (payload.Length != table.Length * 2)
                        return Ack(false);
                    Converter.ByteArrayToShortArray(payload).CopyTo(table, 0);
                    return Ack(true);
                case Command.UpdateParameter:
                    short[] pair = Converter.ByteArrayToShortArray(payload);
                    if (pair.Length != 2 || pair[0] < 0 || pair[0] >= table.Length)
                        return Ack(false);
                    table[pair[0]] = pair[1];
                    return Ack(true);
                case Command.FactoryReset:
                    (id == OSDID ? osdDefaults : gimbalDefaults).CopyTo(table, 0);
                    return Ack(true);
                case Command.SetPassword:
                    Password = BitConverter.ToInt32(payload, 0);
                    return Ack(true);
                case Command.CheckPassword: return Ack(BitConverter.ToInt32(payload, 0) == Password);
                case Command.MotorPowerOn:
                case Command.MotorPowerOff:
                    Radios[(int)Radio.IsMotorPowerOn] = (short)(command == Command.MotorPowerOn ? 1 : 0);
                    return Ack(true);
                case Command.BinarySize:
                    BinarySize = BitConverter.ToInt32(payload, 0);
                    Firmware.Clear();
                    return Ack(true);
                case Command.Binary:
                    if (Firmware.Count + payload.Length > BinarySize)
                        return Ack(false);
                    Firmware.AddRange(payload);
                    return Ack(true);
                case Command.PacketSize: return BitConverter.GetBytes(PacketSize);
                case Command.Binding: Bindings++; return Ack(true);
                case Command.CustomFailsafe: CustomFailsafes++; return Ack(true);
                case Command.RadioCalibrate: RadioCalibrateState = payload[0]; return Ack(true);
                case Command.MotorTest: MotorTest = payload; return Ack(true);
                case Command.VoltageCalibration: Voltage = BitConverter.ToSingle(payload, 0); return Ack(true);
                case Command.LevelCalibrate: LevelCalibrations++; return Ack(true);
                case Command.GyroCalibrate: Radios[(int)Radio.InGyroCalibration] = 1; return Ack(true);
                case Command.MagCalibrate: Radios[(int)Radio.InMagCalibration] = 1; return Ack(true);
                case Command.AutoTune: Radios[(int)Radio.InAutoTune] = 1; return Ack(true);
                default: return null;
            }
        }

        static byte[] Ack(bool ok)
        {
            return new[] { (byte)(ok ? 1 : 0) };
        }

        public void Dispose()
        {
            running = false;
            port.Close();
            thread.Join(1000);
        }
    }
}
