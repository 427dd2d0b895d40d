/*
 * Runs CommunicationProcess over a Link against a GimbalDevice and checks three things for each
 * request: what the call returns, what lands in Global.Informations, and what the device recorded
 * in its public fields. Disposing each Link clears Global.Informations, so reads don't carry
 * between tests. The last three tests cover a silent line, a line that dies and a path that won't
 * open.
 */
using System;
using System.Linq;
using Norremex.Communication;
using Norremex.Meditate.MA1.Struct;
using Xunit;

namespace Norremex.Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void ConnectionSequenceReadsTheDevice()
        {
            using (var link = new Link())
            {
                link.Device.GimbalParams[(int)GimbalParam.PanChannel] = 3;
                link.Device.Radios[(int)Radio.R2] = -250;
                link.Device.OSDParams[(int)OSDParam.VideoType] = 2;
                var p = link.Process;

                Assert.Equal(BootState.Application, p.AskBootState());
                // The device sends 74 low byte first, then 0 and 1, so {74, 0, 0, 1}, and
                // FwVersion is expected to come out as {1, 0, 74}.
                Assert.True(p.AskVersion());
                Assert.Equal(new[] { 1, 0, 74 }, Global.Informations.FwVersion);
                Assert.True(p.AskAllGimbalParamData());
                Assert.Equal(3, Global.Informations.GetParamDataValue(GimbalParam.PanChannel));
                Assert.True(p.AskRadios());
                Assert.Equal(-250, Global.Informations.GetRadioValue(Radio.R2));
                // GimbalDevice answers with OSDParams only for id 0x9B, so reading 2 here shows
                // the OSD request used that id, and DeviceID is then expected to be back at 21.
                Assert.True(p.AskAllOSDParamData());
                Assert.Equal(2, Global.Informations.GetParamDataValue(OSDParam.VideoType));
                Assert.Equal(21, Communicator.DeviceID);
                Assert.True(p.AskSerialNumber());
                Assert.Equal(link.Device.SerialNumber, Global.Informations.SerialNumber);
                Assert.True(p.AskBluetoothMAC());
                // The MAC is expected in reverse order, while the serial number is compared as
                // sent.
                Assert.Equal(link.Device.BluetoothMAC.Reverse(), Global.Informations.MacAddress);
            }
        }

        [Fact]
        public void BootloaderIsResetToApplicationAndThePortCloses()
        {
            using (var link = new Link())
            {
                link.Device.BootState = BootState.BootLoader;

                Assert.Equal(BootState.BootLoader, link.Process.AskBootState());
                Assert.True(link.Process.SendReset(BootState.Application));
                Assert.Equal(BootState.Application, link.Device.BootState);
                // SendReset got an ack, yet this ask is expected to get no answer, because the
                // reset to Application is expected to close the port.
                Assert.Equal(BootState.NULL, link.Process.AskBootState());
            }
        }

        [Fact]
        public void ParameterWritesLandInTheirTables()
        {
            using (var link = new Link())
            {
                var p = link.Process;
                Global.Informations.SetParamDataValue(GimbalParam.TiltDir, -1);
                Assert.True(p.UpdateParamData(GimbalParam.TiltDir));
                Assert.Equal(-1, link.Device.GimbalParams[(int)GimbalParam.TiltDir]);

                Global.Informations.SetParamDataValue(OSDParam.Unit, 1);
                Assert.True(p.UpdateParamData(OSDParam.Unit));
                Assert.Equal(1, link.Device.OSDParams[(int)OSDParam.Unit]);
                // The OSD write went only to the OSD table, so the gimbal table is expected to
                // still hold 100 here.
                Assert.Equal(100, link.Device.GimbalParams[(int)GimbalParam.TiltGainPercent]);
                Assert.Equal(21, Communicator.DeviceID);

                Global.Informations.SetParamDataUIValue(GimbalParam.PanGainPercent, 150);
                // GimbalDevice takes a whole table only when the payload has exactly two bytes per
                // entry; otherwise it acks 0.
                Assert.True(p.UpdateAllGimbalParamData());
                Assert.Equal(Global.Informations.GetAllGimbalParamDataValue(), link.Device.GimbalParams);

                Global.Informations.SetParamDataValue(OSDParam.OSDEnable, 1);
                Assert.True(p.UpdateAllOSDParamData());
                Assert.Equal(Global.Informations.GetAllOSDParamDataValue(), link.Device.OSDParams);
            }
        }

        [Fact]
        public void DeviceCommandsReturnTheirResults()
        {
            using (var link = new Link())
            {
                var p = link.Process;
                var d = link.Device;

                Assert.True(p.SetPassword(4321));
                Assert.True(p.CheckPassword(4321));
                Assert.False(p.CheckPassword(1234));

                Assert.True(p.sendBinding());
                Assert.True(p.sendOSDBinding());
                // GimbalDevice counts bindings without checking the id, so the gimbal binding and
                // the OSD binding make 2.
                Assert.Equal(2, d.Bindings);
                Assert.True(p.sendCustomFailSafe());
                Assert.Equal(1, d.CustomFailsafes);

                d.GimbalParams[0] = 42;
                d.OSDParams[0] = 1;
                Assert.True(p.SendGimbalFactoryReset());
                // The device picks both the table and its defaults by id, so the gimbal reset
                // leaves the OSD value set above.
                Assert.Equal(1, d.OSDParams[0]);
                Assert.True(p.SendOSDFactoryReset());
                Assert.Equal(new Informations().GetAllGimbalParamDataValue(), d.GimbalParams);
                Assert.Equal(0, d.OSDParams[0]);

                Assert.True(p.SendRadioCalibrate(Calibrate.Start));
                Assert.Equal((byte)Calibrate.Start, d.RadioCalibrateState);
                d.Calibration[6] = 100;
                Assert.True(p.AskCalibrateValue());
                Assert.Equal(100, Global.Informations.GetCalibrateValue(RadioCalibrate.R4Minimum));

                Assert.True(p.SendMotorTest(MotorTest.Stop, 2));
                Assert.Equal(new byte[] { (byte)MotorTest.Stop, 2 }, d.MotorTest);
                Assert.True(p.SendVoltageCalibrate(12.5f));
                Assert.Equal(12.5f, d.Voltage);
                Assert.True(p.SendLevelCalibrate(Calibrate.Start));
                Assert.Equal(1, d.LevelCalibrations);

                Assert.True(p.SendPowerOff());
                Assert.True(p.AskRadios());
                Assert.Equal(0, Global.Informations.GetRadioValue(Radio.IsMotorPowerOn));
                Assert.True(p.SendPowerOn());

                Assert.True(p.SendGyroCalibrate(Calibrate.Start));
                Assert.True(p.SendMagCalibrate(Calibrate.Start));
                Assert.True(p.SendAutoTune(Calibrate.Start));
                // Each command above set its radio to 1. This request turns each 1 into 3 before
                // the reply, and the next request turns 3 into 0, as the second AskRadios shows.
                Assert.True(p.AskRadios());
                Assert.Equal(1, Global.Informations.GetRadioValue(Radio.IsMotorPowerOn));
                foreach (var state in new[] { Radio.InGyroCalibration, Radio.InMagCalibration, Radio.InAutoTune })
                    Assert.Equal(3, Global.Informations.GetRadioValue(state));
                Assert.True(p.AskRadios());
                Assert.Equal(0, Global.Informations.GetRadioValue(Radio.InAutoTune));
            }
        }

        [Fact]
        public void FirmwareUploadIsSentInSlices()
        {
            using (var link = new Link())
            {
                var p = link.Process;
                byte[] image = Enumerable.Range(1, 600).Select(i => (byte)i).ToArray();

                Assert.True(p.SetBinarySize(image.Length));
                int packet = p.AskPacketSize();
                // With a packet size of 256, the slices are 256, 256 and 88 bytes, which fill
                // exactly the 600 bytes announced.
                for (int offset = 0; offset < image.Length; offset += packet)
                    Assert.True(p.SendBinary(image, offset, Math.Min(packet, image.Length - offset)));
                Assert.Equal(image, link.Device.Firmware);
                // Firmware already holds 600 bytes and 600 + 1 exceeds BinarySize, so the device
                // acks 0.
                Assert.False(p.SendBinary(image, 599, 1));
            }
        }

        [Fact]
        public void NoDeviceOnTheLineGivesNoResult()
        {
            using (var link = new Link(withDevice: false))
            {
                var p = link.Process;
                // The line stays open but nothing answers, so each request is expected to give its
                // empty result: NULL, false, null or -1.
                Assert.Equal(BootState.NULL, p.AskBootState());
                Assert.False(p.AskVersion());
                Assert.Null(p.SendReset(BootState.Application));
                Assert.Null(p.CheckPassword(1));
                Assert.False(p.AskAllGimbalParamData());
                Assert.False(p.UpdateAllOSDParamData());
                Assert.Equal(-1, p.AskPacketSize());
                Assert.False(p.SendGyroCalibrate(Calibrate.Start));
                // Silence does not count as a lost connection.
                Assert.Equal(0, link.LostConnections);
            }
        }

        [Fact]
        public void FailingPortCallsTheLostConnectionCallback()
        {
            using (var link = new Link())
            {
                // Killing socat removes the pseudo-terminal's other end, so the next request fails
                // on the port and the callback is expected to run once.
                link.StopSocat();

                Assert.Equal(BootState.NULL, link.Process.AskBootState());
                Assert.Equal(1, link.LostConnections);
            }
        }

        [Fact]
        public void MissingPortDoesNotOpen()
        {
            // The path doesn't exist, so Open fails, and a command on the unopened Communicator is
            // expected to give null.
            var comm = new Communicator("/nonexistent/tty", null, null);
            Assert.False(comm.Open());
            Assert.Null(comm.CMD(Command.BootState));
        }
    }
}
