/*
 * Wraps a request–reply protocol to a device behind a Communicator. Each method builds a small
 * payload, sends it with comm.CMD under a Command code and checks the reply bytes. Most replies
 * are a single acknowledge byte where 1 means success; query replies are parsed and stored in
 * Global.Informations, and parameter writes read their values from there. Methods returning bool?
 * tell a missing or wrong-length reply (null) apart from a device refusal (false), while bool
 * methods fold both into false. The OSD variants point the shared static Communicator.DeviceID at
 * 0x9B for one call and then set it back to Global.Informations.DeviceID.
 */
using System;
using System.Text;
using System.Windows;
using System.IO;

using Norremex.Meditate.MA1.Struct;
using Norremex.Meditate.MA1;

namespace Norremex.Communication
{
    /// <summary>
    /// 지상국 장비 통신에 필요한 functional class
    /// 기존 사양의 프로토콜을 Wrapping 한 class
    /// </summary>
    internal class CommunicationProcess
    {
        /// <summary>
        /// Callback slot of type DelegateDefine, filled only by the second constructor; with the
        /// first constructor it stays null.
        /// </summary>
        public DelegateDefine DelegateObj;

        /// <summary>
        /// Transport for every request here; each method goes through its CMD call and treats a
        /// null result as no reply.
        /// </summary>
        Communicator comm;

        /// <summary>
        /// 지상국 장비 통신에 필요한 functional class
        /// 기존 사양의 프로토콜을 Wrapping 한 class
        /// </summary>
        /// <param name="comm"></param>
        public CommunicationProcess(Communicator comm)
        {
            // With this constructor DelegateObj is left null, so any code that invokes it must
            // check for null first.
            this.comm = comm;
        }

        /// <summary>
        /// 지상국 장비 통신에 필요한 functional class
        /// 기존 사양의 프로토콜을 Wrapping 한 class
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="DelegateObj"></param>
        public CommunicationProcess(Communicator comm, DelegateDefine DelegateObj)
        {
            this.comm = comm;
            this.DelegateObj = DelegateObj;
        }

        /// <summary>
        /// Parameterless, void callback signature used for DelegateObj.
        /// </summary>
        public delegate void DelegateDefine();

        /// <summary>
        /// BootState 폴링
        /// </summary>
        /// <returns></returns>
        public BootState AskBootState()
        {
            // Sends BootState with no payload. The reply must be exactly one byte, which is cast
            // straight to the enum, so a byte with no named member still comes back as a BootState
            // value.
            byte[] boundData = comm.CMD(Command.BootState);

            // A missing reply, or one of any other length, maps to BootState.NULL instead of
            // throwing.
            if (boundData == null || boundData.Length != 1)
                return BootState.NULL;

            return (BootState)boundData[0];
        }

        /// <summary>
        /// FWVersion 폴링
        /// </summary>
        /// <returns></returns>
        public bool AskVersion()
        {
            // No payload is sent. Unless the reply is exactly four bytes, FwVersion is left
            // unchanged and false is returned.
            byte[] boundData = comm.CMD(Command.Version);

            if (boundData == null || boundData.Length != 4)
                return false;
            
            // Stores the four reply bytes as three numbers: byte 3, byte 2, then bytes 0–1 read as
            // an Int16 in machine byte order. On a little-endian host the reply 05 00 02 01 gives
            // {1, 2, 5}.
            Global.Informations.FwVersion = new int[] { boundData[3], boundData[2], BitConverter.ToInt16(boundData, 0) };

            return true;
        }

        public bool? SendReset(BootState bootState)
        {
            // The target boot state is sent as a single byte.
            byte[] tData = new byte[] { (byte)bootState };

            byte[] boundData = comm.CMD(Command.Reset, tData);

            if (boundData == null || boundData.Length != 1)
                return null;
            
            if (boundData[0] == 1)
            {
                // On success the link is closed before true is returned, so callers need the
                // connection opened again before sending further commands through comm.
                comm.Close();
                // bootMode
                return true;
            }
            // Any acknowledge byte other than 1 leaves the link open and returns false.
            Log.ToConsole(LogMsgType.Error, "Failed for Reset To " + bootState + "; at Norremex.CommunicationProcess.SendReset");
            return false;
        }

        /// <summary>
        /// Bluetooth의 MAC Address Polling
        /// </summary>
        /// <returns></returns>
        public bool AskBluetoothMAC()
        {
            byte[] boundData = comm.CMD(Command.BluetoothMAC);

            // Exactly six bytes are required. For example, the reply 11 22 33 44 55 66 is stored
            // as 66 55 44 33 22 11.
            if (boundData == null || boundData.Length != 6)
                return false;

            // 값을 Reverse해서 저장
            Global.Informations.MacAddress = new byte[] { boundData[5], boundData[4], boundData[3], boundData[2], boundData[1], boundData[0] };

            return true;
        }

        /// <summary>
        /// GimbalSerial number Polling
        /// </summary>
        /// <returns></returns>
        public bool AskSerialNumber()
        {
            byte[] boundData = comm.CMD(Command.SerialNumber);

            if (boundData == null || boundData.Length != 8)
                return false;
            
            // The eight bytes are copied in received order into a new array, separate from the
            // reply buffer.
            Global.Informations.SerialNumber = new byte[] { boundData[0], boundData[1], boundData[2], boundData[3], boundData[4], boundData[5], boundData[6], boundData[7] };

            return true;
        }

        /// <summary>
        /// Set Binary Size (Firmware File Size)
        /// </summary>
        /// <param name="size">Firmware File Size</param>
        /// <returns></returns>
        public bool SetBinarySize(int size)
        {
            // The size goes out as the four bytes from BitConverter.GetBytes, in machine byte
            // order. On a little-endian host 70000 is sent as 70 11 01 00.
            byte[] boundData = comm.CMD(Command.BinarySize, BitConverter.GetBytes(size));
            
            // A null reply returns false without logging, unlike the length and acknowledge
            // failures below.
            if (boundData == null)
                return false;
            
            // A reply of the wrong length is logged and gives false. The log text names
            // AskPacketSize, not this method.
            if (boundData.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.AskPacketSize");
                return false;
            }


            // Only an acknowledge byte of 1 counts as success.
            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to set Binary Size; at Norremex.Meditate.MA1.CommunicationProcess.SetBinarySize");

            return false;
        }

        /// <summary>
        /// Firmware 업데이트 시 Packet Size 폴링
        /// </summary>
        /// <returns>Error면 -1 리턴</returns>
        public short AskPacketSize()
        {
            byte[] boundData = comm.CMD(Command.PacketSize);

            // A null reply gives -1 without a log entry.
            if (boundData == null)
                return -1;

            // A reply of the wrong length is logged and gives -1. The value is the two bytes read
            // as an Int16, so 00 02 gives 512. -1 stands for a failure, so a device value of -1
            // looks the same as one.
            if (boundData.Length != 2)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.AskPacketSize");
                return -1;
            }

            return BitConverter.ToInt16(boundData, 0);
        }

        /// <summary>
        /// Firmware Update 용 바이너리 전송
        /// </summary>
        /// <param name="tdata"></param>
        /// <returns></returns>
        public bool SendBinary(byte[] tdata, int offset, int count)
        {
            // Offset and count are passed to CMD, so the image can be sent one slice at a time
            // from a single buffer. As in SetBinarySize, a reply of the wrong length counts as a
            // failure.
            byte[] boundData = comm.CMD(Command.Binary, tdata, offset, count);
            
            // No reply gives false without logging.
            if (boundData == null)
                return false;

            if (boundData.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.SendBinary");
                return false;
            }

            // Only 1 means the device accepted this slice.
            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to send firmware birary data; at Norremex.Meditate.MA1.CommunicationProcess.SendBinary");

            return false;
        }

        /// <summary>
        /// Gimbal Parameter를 파일 또는 내부의 Factory Settings값으로 초기화 요청
        /// </summary>
        /// <returns></returns>
        public bool? SendGimbalFactoryReset()
        {
            // Sends FactoryReset to the device at the current DeviceID; SendOSDFactoryReset sends
            // the same command to 0x9B.
            byte[] boundData = comm.CMD(Command.FactoryReset);

            // null means no usable reply; false means the device answered with something other
            // than 1.
            if (boundData == null || boundData.Length != 1)
                return null;

            if (boundData[0] == 1)
                return true; // Reset 판단은 기존 Binding Data를 사용한다.
            
            Log.ToConsole(LogMsgType.Error, "Failed for Factory Reset; at Norremex.CommunicationProcess.SendReset");
            return false;
        }

        /// <summary>
        /// OSD Parameter를 파일 또는 내부의 Factory Settings값으로 초기화 요청
        /// </summary>
        /// <returns></returns>
        public bool? SendOSDFactoryReset()
        {
            // Redirects the shared static DeviceID to 0x9B for this one command. It is restored
            // right after CMD returns and before the reply is checked, so every return path below
            // leaves the usual ID in place.
            Communicator.DeviceID = 0x9B;
            byte[] boundData = comm.CMD(Command.FactoryReset);
            Communicator.DeviceID = Global.Informations.DeviceID;

            if (boundData == null || boundData.Length != 1)
                return null;

            if (boundData[0] == 1)
                return true; // Reset 판단은 기존 Binding Data를 사용한다.

            Log.ToConsole(LogMsgType.Error, "Failed for Factory Reset; at Norremex.CommunicationProcess.SendReset");
            return false;
        }

        /// <summary>
        /// Password를 지상국장비로부터 설정
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool? SetPassword(int password)
        {
            // The password goes out as its four bytes in machine byte order; on a little-endian
            // host 1234 is sent as D2 04 00 00.
            byte[] tData = BitConverter.GetBytes(password);

            byte[] boundData = comm.CMD(Command.SetPassword, tData);

            if (boundData == null || boundData.Length != 1)
                return null;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed To SetPassword; at Norremex.CommunicationProcess.SetPassword");
            return false;
        }

        /// <summary>
        /// Password의 패킷
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool? CheckPassword(int password)
        {
            // Same encoding and reply rules as SetPassword; only the Command code differs.
            byte[] tData = BitConverter.GetBytes(password);

            byte[] boundData = comm.CMD(Command.CheckPassword, tData);

            if (boundData == null || boundData.Length != 1)
                return null;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed To CheckPassword; at Norremex.CommunicationProcess.CheckPassword");
            return false;
        }

        /// <summary>
        /// 주파수별 정보 요청
        /// </summary>
        /// <returns></returns>
        public bool AskRadios()
        {
            // The request carries two bytes, SourceID then Page, read from Global.Informations at
            // call time, so both must be set before calling.
            byte[] boundData = comm.CMD(Command.Radios, new byte[] { Global.Informations.SourceID, Global.Informations.Page });

            if (boundData == null)
                return false;

            // The reply is turned into shorts, and their count must equal RadioLength. The log
            // reports the byte length, not that count.
            short[] values = Converter.ByteArrayToShortArray(boundData);

            if (values.Length != Global.Informations.RadioLength)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.CommunicationProcess.AskRadios");
                return false;
            }

            // The result of SetAllRadioValue becomes the result of this method.
            return Global.Informations.SetAllRadioValue(values);
        }

        /// <summary>
        /// Parameter Update 명령 전송
        /// </summary>
        /// <param name="tData"></param>
        /// <returns></returns>
        public bool Update(Command command, byte[] tData)
        {
            // This is the shared acknowledge path for parameter writes. A reply of the wrong
            // length is logged and gives false. Any first byte other than 1 is logged as an error
            // code and gives false.
            byte[] boundData = comm.CMD(command, tData);

            // No reply gives false without logging.
            if (boundData == null)
                return false;

            if (boundData.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.CommunicationProcess.Update , Command : " + command);
                return false;
            }

            if (boundData[0] == 1)
                return true;
            
            Log.ToConsole(LogMsgType.Error, "Error code = " + boundData[0] + ". at Norremex.CommunicationProcess.Update");

            return false;
        }

        /// <summary>
        /// OSD Parameter Data 폴링
        /// </summary>
        /// <returns></returns>
        public bool AskAllOSDParamData()
        {
            // Uses the same Parameters command as AskAllGimbalParamData. Only the 0x9B device
            // address, the expected OSDParamLength and the store it fills differ.
            Communicator.DeviceID = 0x9B;
            byte[] boundData = comm.CMD(Command.Parameters);
            Communicator.DeviceID = Global.Informations.DeviceID;

            if (boundData == null)
                return false;

            short[] values = Converter.ByteArrayToShortArray(boundData);
                        
            // A reply whose converted count differs from OSDParamLength is rejected whole, and the
            // setter below is never called.
            if (values.Length != Global.Informations.OSDParamLength)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.AskAllOSDParamData");
                return false;
            }

            return Global.Informations.SetAllOSDParamDataValue(values);
        }

        /// <summary>
        /// Gimbal Parameter Data 폴링
        /// </summary>
        /// <returns></returns>
        public bool AskAllGimbalParamData()
        {
            // Queries the device at the current DeviceID. The converted count must equal
            // GimbalParamLength before the values are stored.
            byte[] boundData = comm.CMD(Command.Parameters);

            if (boundData == null)
                return false;

            short[] values = Converter.ByteArrayToShortArray(boundData);

            if (values.Length != Global.Informations.GimbalParamLength)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.AskAllGimbalParamData");
                return false;
            }

            return Global.Informations.SetAllGimbalParamDataValue(values);
        }

        /// <summary>
        /// OSD Parameter Data 전송 (all)
        /// </summary>
        /// <returns></returns>
        public bool UpdateAllOSDParamData()
        {
            // Reads every OSD value from Global.Informations, so local edits must be stored there
            // before this call.
            short[] values = Global.Informations.GetAllOSDParamDataValue();

            byte[] tData = Converter.ShortArrayToByteArray(values);

            // Update runs while DeviceID is 0x9B, so its acknowledge check applies to the OSD
            // reply; the ID is restored afterwards.
            Communicator.DeviceID = 0x9B;
            bool rv = Update(Command.UpdateParameters, tData);
            Communicator.DeviceID = Global.Informations.DeviceID;

            return rv;
        }

        /// <summary>
        /// Gimbal Parameter Data 전송 (all)
        /// </summary>
        /// <returns></returns>
        public bool UpdateAllGimbalParamData()
        {
            // Sent to the current DeviceID with the same UpdateParameters command that the OSD
            // variant uses.
            short[] values = Global.Informations.GetAllGimbalParamDataValue();

            byte[] tData = Converter.ShortArrayToByteArray(values);

            return Update(Command.UpdateParameters, tData);
        }

        /// <summary>
        /// OSD Parameter Data 전송 (one)
        /// </summary>
        /// <returns></returns>
        public bool UpdateParamData(OSDParam param)
        {
            // The payload is two shorts: the parameter's enum value, then its stored value. For a
            // parameter whose enum value is 3 and which holds 100, values is {3, 100}.
            short[] values = new short[2];
            values[0] = (short)param;
            values[1] = Global.Informations.GetParamDataValue(param);

            byte[] tData = Converter.ShortArrayToByteArray(values);

            // Only the 0x9B address separates this from the GimbalParam overload; both send
            // UpdateParameter.
            Communicator.DeviceID = 0x9B;
            bool rv = Update(Command.UpdateParameter, tData);
            Communicator.DeviceID = Global.Informations.DeviceID;

            return rv;
        }

        /// <summary>
        /// Gimbal Parameter Data 전송 (one)
        /// </summary>
        /// <returns></returns>
        public bool UpdateParamData(GimbalParam param)
        {
            // Same two-short layout as the OSD overload, sent to the current DeviceID.
            short[] values = new short[2];
            values[0] = (short)param;
            values[1] = Global.Informations.GetParamDataValue(param);

            byte[] tData = Converter.ShortArrayToByteArray(values);

            return Update(Command.UpdateParameter, tData);
        }

        /// <summary>
        /// OSD Binding 시작 요청
        /// </summary>
        public bool? sendOSDBinding()
        {
            // Binding is sent to 0x9B, and the shared ID is restored before the reply is checked.
            // sendBinding sends the same command to the current DeviceID.
            Communicator.DeviceID = 0x9B;
            byte[] boundData = comm.CMD(Command.Binding);
            Communicator.DeviceID = Global.Informations.DeviceID;


            if (boundData == null || boundData.Length != 1)
                return null;
            
            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed To sendBinding ; at Norremex.CommunicationProcess.sendBinding");
            return false;
        }

        /// <summary>
        /// Binding 시작 요청
        /// </summary>
        public bool? sendBinding()
        {
            // No payload; the device at the current DeviceID must answer with the single byte 1.
            byte[] boundData = comm.CMD(Command.Binding);

            if (boundData == null || boundData.Length != 1)
                return null;
            
            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed To sendBinding ; at Norremex.CommunicationProcess.sendBinding");
            return false;
        }

        /// <summary>
        /// Custom Failsafe 요청
        /// </summary>
        public bool? sendCustomFailSafe()
        {
            // No payload; the reply rules match sendBinding.
            byte[] boundData = comm.CMD(Command.CustomFailsafe);

            if (boundData == null || boundData.Length != 1)
                return null;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed To sendCustomFailSafe ; at Norremex.CommunicationProcess.sendCustomFailSafe");
            return false;
        }
        
        /// <summary>
        /// 사용자 조정 Calibration 요청.
        /// </summary>
        /// <param name="CalibrateState"></param>
        /// <returns></returns>
        public bool SendRadioCalibrate(Calibrate CalibrateState)
        {
            // The calibration state is sent as one byte. Unlike the bool? methods, a missing reply
            // and a refusal both give false here.
            byte[] tData = new byte[] { (byte)CalibrateState };

            byte[] boundData = comm.CMD(Command.RadioCalibrate, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;
            
            Log.ToConsole(LogMsgType.Error, "Failed to " + CalibrateState + " Calibrate; at Norremex.Meditate.MA1.CommunicationProcess.SendRadioCalibrate");

            return false;
        }
        
        /// <summary>
        /// 사용자 조정 Calibrate 폴링
        /// 사용자 조정 값은 아래 변수가 위치한 곳을 주목.
        /// CalibrationStepOne[0], CalibrationStepTwo[0], CalibrationStepOne[1], CalibrationStepTwo[1]
        /// </summary>
        /// <returns></returns>
        public bool AskCalibrateValue()
        {
            byte[] boundData = comm.CMD(Command.RadioCalibrateValue);

            if (boundData == null)
                return false;

            // The reply shorts must number RadioCalibrateLength before SetAllCalibrateValue stores
            // them.
            short[] values = Converter.ByteArrayToShortArray(boundData);

            if (values.Length != Global.Informations.RadioCalibrateLength)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + boundData.Length + " ; at Norremex.Meditate.MA1.CommunicationProcess.AskCalibrateValue");
                return false;
            }
            Log.ToConsole(LogMsgType.Error, values[0] +"  " + values[1]);
            return Global.Informations.SetAllCalibrateValue(values);
        }

        /// <summary>
        /// MotorTest 요청
        /// </summary>
        /// <param name="motorTestState"></param>
        /// <returns></returns>
        public bool SendMotorTest(MotorTest motorTestState, byte motorNo)
        {
            // The payload is the test-state byte followed by the motor number, for example {state,
            // 2} for motor 2.
            byte[] tData = new byte[] { (byte)motorTestState, motorNo };

            byte[] boundData = comm.CMD(Command.MotorTest, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendMotorTest; at Norremex.Meditate.MA1.CommunicationProcess.SendMotorTest");

            return false;
        }

        public bool SendVoltageCalibrate(Single voltage)
        {
            // The voltage is packed through Converter.FloatArrayToByteArray as a one-element float
            // array.
            byte[] tData = Converter.FloatArrayToByteArray(new float[] { voltage });

            byte[] boundData = comm.CMD(Command.VoltageCalibration, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendVoltageCalibrate; at Norremex.Meditate.MA1.CommunicationProcess.SendVoltageCalibrate");

            return false;
        }

        public bool SendGyroCalibrate(Calibrate calibrate)
        {
            // Gyro, Mag and Level calibration and AutoTune share this pattern: one Calibrate byte
            // goes out, one acknowledge byte comes back, and 1 means success.
            byte[] tData = new byte[] { (byte)calibrate };

            byte[] boundData = comm.CMD(Command.GyroCalibrate, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendGyroCalibrate; at Norremex.Meditate.MA1.CommunicationProcess.SendGyroCalibrate");

            return false;
        }

        public bool SendMagCalibrate(Calibrate calibrate)
        {
            byte[] tData = new byte[] { (byte)calibrate };

            byte[] boundData = comm.CMD(Command.MagCalibrate, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendMagCalibrate; at Norremex.Meditate.MA1.CommunicationProcess.SendMagCalibrate");

            return false;
        }

        public bool SendLevelCalibrate(Calibrate calibrate)
        {
            byte[] tData = new byte[] { (byte)calibrate };

            byte[] boundData = comm.CMD(Command.LevelCalibrate, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendLevelCalibrate; at Norremex.Meditate.MA1.CommunicationProcess.SendLevelCalibrate");

            return false;
        }

        public bool SendAutoTune(Calibrate calibrate)
        {
            byte[] tData = new byte[] { (byte)calibrate };

            byte[] boundData = comm.CMD(Command.AutoTune, tData);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendAutoTune; at Norremex.Meditate.MA1.CommunicationProcess.SendAutoTune");

            return false;
        }

        public bool SendPowerOn()
        {
            // No payload; success needs a single reply byte of 1.
            byte[] boundData = comm.CMD(Command.MotorPowerOn);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendMotorTest; at Norremex.Meditate.MA1.CommunicationProcess.SendPowerOn");

            return false;
        }
        public bool SendPowerOff()
        {
            // Counterpart of SendPowerOn with the same reply rules.
            byte[] boundData = comm.CMD(Command.MotorPowerOff);

            if (boundData == null || boundData.Length != 1)
                return false;

            if (boundData[0] == 1)
                return true;

            Log.ToConsole(LogMsgType.Error, "Failed to SendMotorTest; at Norremex.Meditate.MA1.CommunicationProcess.SendPowerOff");

            return false;
        }

    }
}
