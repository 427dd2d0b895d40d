/*
 * Checks the Informations model, the language lookup, the float parser and the installer launcher
 * directly, without any serial link.
 */
using System;
using Norremex.Jupiter.JM1;
using Norremex.Languages;
using Norremex.Meditate.MA1.Struct;
using Xunit;

namespace Norremex.Tests
{
    public class ModelTests
    {
        [Fact]
        public void PropertyMapsValueAndUIValueBothWays()
        {
            var offset = new Informations().GetParamDataProperty(GimbalParam.PanMotorAngleOffset);
            offset.Value = 12;
            // Value 12 shows as 1.2, and 1.27 goes back to 12, not 13, so digits past the first
            // decimal are expected to be dropped rather than rounded.
            Assert.Equal(1.2, offset.UIValue);
            offset.UIValue = 1.27;
            Assert.Equal(12, offset.Value);
            Assert.Equal(-10, offset.UIMinValue);

            var down = new Informations().GetParamDataProperty(GimbalParam.TiltEndPointDown);
            Assert.Equal(90, down.UIValue);
            Assert.Equal(0, down.UIMinValue);
            Assert.Equal(120, down.UIMaxValue);
        }

        [Fact]
        public void WrongLengthTablesAreRefusedWhole()
        {
            var info = new Informations();
            info.SetParamDataValue(GimbalParam.PanChannel, 4);

            // Each length is wrong for its table: the OSD, radio and calibration lengths are one
            // off the 18, 16 and 8 used elsewhere. The PanChannel check below expects a refused
            // table to leave the model untouched.
            Assert.False(info.SetAllGimbalParamDataValue(new short[33]));
            Assert.False(info.SetAllOSDParamDataValue(new short[19]));
            Assert.False(info.SetAllRadioValue(new short[15]));
            Assert.False(info.SetAllCalibrateValue(new short[7]));
            Assert.False(info.SetAllFlightInfoValue(new short[11]));
            Assert.Equal(4, info.GetParamDataValue(GimbalParam.PanChannel));
        }

        [Fact]
        public void ClearsResetOnlyWhatTheySay()
        {
            var info = new Informations();
            short[] radios = new short[16], calibration = new short[8];
            radios[(int)Radio.R1] = 300;
            calibration[0] = 500;
            info.SetAllRadioValue(radios);
            info.SetAllCalibrateValue(calibration);
            info.SetParamDataValue(GimbalParam.PanDir, -1);
            info.SetParamDataValue(OSDParam.Unit, 1);

            // ClearParamDatas is expected to restore both parameter tables (PanDir from -1 to 1,
            // Unit from 1 to 0) but keep the radios. Clear then zeroes the radios but keeps the
            // calibration.
            info.ClearParamDatas();
            Assert.Equal(1, info.GetParamDataValue(GimbalParam.PanDir));
            Assert.Equal(0, info.GetParamDataValue(OSDParam.Unit));
            Assert.Equal(300, info.GetRadioValue(Radio.R1));

            info.Clear();
            Assert.Equal(0, info.GetRadioValue(Radio.R1));
            Assert.Equal(500, info.GetCalibrateValue(RadioCalibrate.R1Maximum));
        }

        [Fact]
        public void NullOSDRowExportsZeroAndDropsItsValue()
        {
            var info = new Informations();
            short[] values = new short[18];
            values[(int)OSDParam.Reserved14] = 7;
            values[(int)OSDParam.VideoType] = 2;

            // Reserved14 has no row, so its 7 is dropped and exported as 0. The rest of the table
            // still loads, and reading that row by name throws.
            Assert.True(info.SetAllOSDParamDataValue(values));
            Assert.Equal(0, info.GetAllOSDParamDataValue()[(int)OSDParam.Reserved14]);
            Assert.Equal(2, info.GetParamDataValue(OSDParam.VideoType));
            Assert.Throws<NullReferenceException>(() => info.GetParamDataValue(OSDParam.Reserved14));
        }

        [Fact]
        public void LanguageLookupIsExactByCode()
        {
            Assert.Equal("English", LanguageInfo.GetLanguageInfo("en-US").ToString());
            // Codes match case-sensitively, and a miss gives null.
            Assert.Null(LanguageInfo.GetLanguageInfo("en-us"));
            Assert.Null(LanguageInfo.GetLanguageInfo("xx-XX"));
        }

        [Fact]
        public void ParserConvertsFloatsAndDropsLeftoverBytes()
        {
            byte[] bytes = Parser.parseFloatArrayToByteArray(new[] { 1.5f, -2f });
            Assert.Equal(BitConverter.GetBytes(1.5f), bytes[..4]);

            byte[] withLeftover = new byte[10];
            bytes.CopyTo(withLeftover, 0);
            // Ten bytes hold two floats plus two spare bytes, and the spare bytes are expected to
            // be ignored.
            Assert.Equal(new[] { 1.5f, -2f }, Parser.parseByteArrayToFloatArray(withLeftover));
        }

        [Fact]
        public void LauncherReturnsOneWhenTheInstallerCannotStart()
        {
            Assert.Equal(1, DIFxPrecursor.Main(new[] { "/q" }));
        }
    }
}
