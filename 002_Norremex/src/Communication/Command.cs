/*
 * Byte values for the frame's command field and for the small payload codes that go with it.
 * Command values are grouped by their high nibble, in blocks 0x0_ to 0x4_.
 */
using System;

namespace Norremex.Communication
{
    /// <summary>
    /// 通訊指令: the command byte of a frame.
    /// </summary>
    public enum Command : byte
    {
        BootState = 0x01,
        Version = 0x02,
        Reset = 0x03,
        SerialNumber = 0x04,
        BluetoothMAC = 0x05,
        SetPassword = 0x06,
        CheckPassword = 0x07,
        Parameters = 0x10,
        UpdateParameters = 0x11,
        UpdateParameter = 0x12,
        FactoryReset = 0x13,
        Radios = 0x20,
        RadioCalibrate = 0x21,
        RadioCalibrateValue = 0x22,
        Binding = 0x23,
        CustomFailsafe = 0x24,
        MotorPowerOn = 0x30,
        MotorPowerOff = 0x31,
        MotorTest = 0x32,
        GyroCalibrate = 0x33,
        MagCalibrate = 0x34,
        LevelCalibrate = 0x35,
        AutoTune = 0x36,
        VoltageCalibration = 0x37,
        BinarySize = 0x40,
        PacketSize = 0x41,
        Binary = 0x42
    }

    /// <summary>
    /// The values 0, 1 and 2 follow the declaration order, and the byte base lets a payload byte be
    /// cast to this type directly.
    /// </summary>
    public enum BootState : byte { NULL, BootLoader, Application }

    public enum Calibrate : byte { Start }

    public enum MotorTest : byte { Start, Stop }

    public enum DataType : byte { ParamData }

    /// <summary>
    /// UnSupportedDevice and DataTypeFailed carry the FileFormatFailed bit; UnSupportedVersion does not.
    /// </summary>
    [Flags]
    public enum FileRecoveryState
    {
        /// <summary>
        /// As flags, UnSupportedDevice is 5 and DataTypeFailed is 9, so testing either one for
        /// FileFormatFailed gives true.
        /// </summary>
        RecoverySuccess = 0,
        FileFormatFailed = 1,
        UnSupportedVersion = 2,
        UnSupportedDevice = 4 | FileFormatFailed,
        DataTypeFailed = 8 | FileFormatFailed
    }
}
