/*
 * In-memory model of one connected device: identity data, version numbers, and five fixed-length
 * tables of OSD, gimbal, radio, radio-calibration and flight-info values. Every table is filled
 * once in the constructor as an array whose position equals the ordinal of the matching enum, so
 * GetX(enum) is a plain array index. Bulk setters take an Int16[] of exactly the table's length
 * and copy it in slot by slot, skipping null slots. Bulk getters produce a fresh Int16[] with zero
 * in null slots. Only the identity properties raise PropertyChanged; table values are reached
 * through the Property/RadioProperty objects handed out by the Get...Property methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Norremex.Meditate.MA1.Struct
{
    /// <summary>
    /// Each table is a readonly field built in the constructor, so entries can change value but the
    /// arrays themselves are never replaced. The enum-to-index contract means reordering an enum or
    /// a constructor table silently mismatches every getter and bulk transfer.
    /// </summary>
    public class Informations : INotifyPropertyChanged
    {
        //====================
        //顯示資訊
        //====================
        #region 顯示資訊

        /// <summary>
        /// 設備的VendorID,ProductID
        /// </summary>
        private string[] usbID = new string[1] { "USB\\\\VID_2A74&PID_4715" };

        /// <summary>
        /// 設備識別碼
        /// </summary>
        private byte deviceID = 0x15;

        /// <summary>
        /// 來源識別碼 Default:PC
        /// </summary>
        public byte SourceID = 0x01;

        /// <summary>
        /// 無線模塊Config.IniMAC位址0~5
        /// </summary>
        private byte[] macAddress = new byte[6];

        /// <summary>
        /// 序號0~7
        /// </summary>
        private byte[] serialNumber = new byte[8];

        /// <summary>
        /// 軟體版本0~2
        /// </summary>
        private int[] _SwVersion = new int[3] { 1, 0, 74 };

        /// <summary>
        /// 韌體版本0~2
        /// </summary>
        private int[] _FwVersion = new int[3] { 0, 0, 0 };

        /// <summary>
        /// 使用頁數
        /// </summary>
        public Byte Page = 0x00;
        
        /// <summary>
        /// 產生事件通知感應器其屬性值已變更
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;
        /// <summary>
        /// Custom accessors that subscribe and unsubscribe without a lock. Each call reads the
        /// current delegate, builds the combined or reduced delegate, and publishes it with
        /// CompareExchange only if nobody else changed the field in between.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged {
            add {
                PropertyChangedEventHandler HandlerOld, HandlerCurrent = _PropertyChanged;
                do {
                    HandlerOld = HandlerCurrent;
                    PropertyChangedEventHandler HandlerNew = (PropertyChangedEventHandler)Delegate.Combine(HandlerOld, value);
                    // If another thread swapped _PropertyChanged after it was read,
                    // CompareExchange returns that newer delegate, which differs from HandlerOld,
                    // so the loop retries against it. Without the retry one of two concurrent
                    // subscriptions could be lost.
                    HandlerCurrent = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _PropertyChanged, HandlerNew, HandlerOld);
                } while (HandlerCurrent != HandlerOld);
            }
            remove {
                PropertyChangedEventHandler HandlerOld, HandlerCurrent = _PropertyChanged;
                do {
                    HandlerOld = HandlerCurrent;
                    PropertyChangedEventHandler HandlerNew = (PropertyChangedEventHandler)Delegate.Remove(HandlerOld, value);
                    HandlerCurrent = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _PropertyChanged, HandlerNew, HandlerOld);
                } while (HandlerCurrent != HandlerOld);
            }
        }

        /// <summary>
        /// 設備的VendorID,ProductID
        /// </summary>
        public string[] UsbID { get { return usbID; } }

        /// <summary>
        /// 設備識別碼
        /// </summary>
        public byte DeviceID { get { return deviceID; } }

        /// <summary>
        /// 無線模塊MAC位址0~5
        /// </summary>
        public byte[] MacAddress
        {
            get { return macAddress; }
            set
            {
                macAddress = value;
                // The whole array reference is replaced and then announced; changing a byte inside
                // the existing array raises no notification.
                _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MacAddress"));
            }
        }

        /// <summary>
        /// 序號0~7
        /// </summary>
        public byte[] SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SerialNumber"));
            }
        }

        /// <summary>
        /// 軟體版本0~2
        /// </summary>
        public int[] SwVersion
        {
            get { return _SwVersion; }
            set { _SwVersion = value; }
        }

        /// <summary>
        /// 韌體版本0~2
        /// </summary>
        public int[] FwVersion
        {
            get { return _FwVersion; }
            set
            {
                _FwVersion = value;
                _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FwVersion"));
            }
        }

        #endregion

        //========================
        //OSD控制
        //========================
        #region OSD控制
        
        readonly Property[] OSDParamData;                                   //OSD控制資料屬性
        /// <summary>
        /// Fixed at 18 to match the 18 entries built in the constructor; both bulk OSD methods rely
        /// on this length.
        /// </summary>
        public int OSDParamLength { get { return 18; } }                    //OSD控制資料長度

        /// <summary>
        /// 取得設定值
        /// </summary>
        /// <param name="set">代碼OSDParam</param>
        /// <returns>數值</returns>
        public Int16 GetParamDataValue(OSDParam set)
        {
            // A direct index with no null check; the slot built as null in the constructor (index
            // 12) throws NullReferenceException here. GetParamDataProperty returns null for it
            // instead.
            return OSDParamData[(int)set].Value;
        }

        /// <summary>
        /// 設定設定值
        /// </summary>
        /// <param name="set">代碼OSDParam</param>
        /// <param name="value">數值</param>
        public void SetParamDataValue(OSDParam set, Int16 value)
        {
            OSDParamData[(int)set].Value = value;
        }

        /// <summary>
        /// 取得屬性
        /// </summary>
        /// <param name="set"></param>
        /// <returns>屬性</returns>
        public Property GetParamDataProperty(OSDParam set)
        {
            return OSDParamData[(int)set];
        }        

        /// <summary>
        /// 轉換為short[]
        /// </summary>
        /// <returns></returns>
        public Int16[] GetAllOSDParamDataValue()
        {
            // Always allocates a new array, so callers can modify the result without touching the
            // stored values.
            Int16[] param = new Int16[OSDParamLength];
            for (int i = 0; i < this.OSDParamLength; i++)
            {
                // A null slot reads as 0. For example, index 12 of the result is always 0 whatever
                // was last sent.
                if (this.OSDParamData[i] == null)
                    param[i] = 0;
                else
                    param[i] = this.OSDParamData[i].Value;
            }
            return param;
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="values">資料,需要18筆</param>
        /// <returns></returns>
        public bool SetAllOSDParamDataValue(Int16[] values)
        {
            // Length is checked before any copy, so a wrong-sized array, e.g. 17 values, logs an
            // error and returns false with every stored value unchanged. A null array throws on
            // values.Length.
            if (values.Length != OSDParamLength)
            {
                Log.ToConsole(LogMsgType.Error, "Norremex.Meditate.MA1.Struct.Information.SetAllOSDParamDataValue：資料長度錯誤。");
                return false;
            }
            for (int i = 0; i < OSDParamLength; i++)
            {
                if (this.OSDParamData[i] != null)
                    OSDParamData[i].Value = values[i];
            }
            return true;
        }

        #endregion

        //======================
        //Gimbal控制
        //======================
        #region Gimbal控制

        readonly Property[] gimbalParamData;                                        //Gimbal控制資料屬性
        /// <summary>
        /// Fixed at 34 to match the 34 entries built in the constructor. The last three of those
        /// entries carry no enum name in their trailing comments, but they still occupy indices 31
        /// to 33.
        /// </summary>
        public int GimbalParamLength { get { return 34; } }                         //Gimbal控制資料長度

        /// <summary>
        /// 取得設定值
        /// </summary>
        /// <param name="set">代碼GimbalParam</param>
        /// <returns>數值</returns>
        public Int16 GetParamDataValue(GimbalParam set)
        {
            // The gimbal table has no null slots, so any GimbalParam below 34 indexes a real
            // Property.
            return gimbalParamData[(int)set].Value;
        }

        /// <summary>
        /// 設定設定值
        /// </summary>
        /// <param name="set">代碼GimbalParam</param>
        /// <param name="value">數值</param>
        public void SetParamDataValue(GimbalParam set, Int16 value)
        {
            gimbalParamData[(int)set].Value = value;
        }

        /// <summary>
        /// 設定使用者設定值
        /// </summary>
        /// <param name="set">代碼GimbalParam</param>
        /// <param name="value">數值</param>
        public void SetParamDataUIValue(GimbalParam set, double value)
        {
            // Writes the UI-side value rather than Value. Setup_Page3's list and combo handlers
            // compare against this UIValue to decide whether to send.
            gimbalParamData[(int)set].UIValue = value;            
        }

        /// <summary>
        /// 取得屬性
        /// </summary>
        /// <param name="set"></param>
        /// <returns>屬性</returns>
        public Property GetParamDataProperty(GimbalParam set)
        {
            // Returns the live Property object, not a copy, so callers that change it change this
            // model.
            return gimbalParamData[(int)set];
        }


        /// <summary>
        /// 轉換為short[]
        /// </summary>
        /// <returns></returns>
        public Int16[] GetAllGimbalParamDataValue()
        {
            // A fresh 34-element snapshot of the raw values; Equals compares two of these
            // snapshots.
            Int16[] param = new Int16[this.GimbalParamLength];
            for (int i = 0; i < this.GimbalParamLength; i++)
            {
                if (gimbalParamData[i] == null)
                    param[i] = 0;
                else
                    param[i] = gimbalParamData[i].Value;
            }
            return param;
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="values">資料,需要34筆</param>
        /// <returns></returns>
        public bool SetAllGimbalParamDataValue(Int16[] values)
        {
            // Same all-or-nothing length rule as the OSD bulk setter. A frame of the wrong size
            // leaves the table untouched and returns false.
            if (values.Length != this.GimbalParamLength)
            {
                Log.ToConsole(LogMsgType.Error, "Norremex.Meditate.MA1.Struct.Information.SetAllGimbalParamDataValue：資料長度錯誤。");
                return false;
            }
            for (int i = 0; i < this.GimbalParamLength; i++)
            {
                if (this.gimbalParamData[i] != null)
                    gimbalParamData[i].Value = values[i];
            }
            return true;
        }

        #endregion

        //=========================
        //Radio
        //=========================
        #region Radio

        Radio[] radioMapping;                                               //Radio Mapping
        /// <summary>
        /// Sixteen RadioProperty entries indexed by the Radio enum. radioMapping is a separate
        /// ten-entry list of Radio values and is not indexed by the same positions.
        /// </summary>
        readonly RadioProperty[] radios;                                    //Radio資料屬性
        public int RadioLength { get { return 16; } }                       //Radio資料長度
        /// <summary>
        /// Exposes the mapping array itself, so a caller can overwrite its entries in place.
        /// </summary>
        public Radio[] RadioMapping { get { return radioMapping; } }

        /// <summary>
        /// 取得設定值
        /// </summary>
        /// <param name="radio">代碼Radio</param>
        /// <returns>數值</returns>
        public Int16 GetRadioValue(Radio radio)
        {
            // Indexed by the Radio ordinal; with only sixteen slots, any Radio value at 16 or
            // above throws IndexOutOfRangeException.
            return radios[(int)radio].Value;
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="values">資料,需要16筆</param>
        public bool SetAllRadioValue(Int16[] values)
        {
            // Expects all sixteen radio values in one array; any other length logs, returns false
            // and leaves the radios unchanged.
            if (values.Length != this.RadioLength)
            {
                Log.ToConsole(LogMsgType.Error, "Norremex.Meditate.MA1.Struct.Information.SetAllRadioValue：資料長度錯誤。");
                return false;
            }
            for (int i = 0; i < this.RadioLength; i++)
            {
                if (this.radios[i] != null)
                    radios[i].Value = values[i];
            }
            Log.ToConsole(LogMsgType.Error, values[0] + " " +
                                            values[1] + " " +
                                            values[2] + " " +
                                            values[3] + " " +
                                            values[4] + " " +
                                            values[5] + " " +
                                            values[6] + " " +
                                            values[7]
                );
            return true;
        }

        /// <summary>
        /// 取得屬性
        /// </summary>
        /// <param name="radio"></param>
        /// <returns></returns>
        public RadioProperty GetRadioProperty(Radio radio)
        {
            return radios[(int)radio];
        }

        #endregion

        //=========================
        //RadioCalibrate
        //=========================
        #region RadioCalibrate

        readonly RadioProperty[] radioCalibrates;                           //RadioCalibrate資料屬性
        /// <summary>
        /// Fixed at 8, one slot per calibration entry built in the constructor.
        /// </summary>
        public int RadioCalibrateLength { get { return 8; } }               //RadioCalibrate資料長度

        /// <summary>
        /// 取得設定值
        /// </summary>
        /// <param name="radioCalibrate">代碼RadioCalibrate</param>
        /// <returns>數值</returns>
        public Int16 GetCalibrateValue(RadioCalibrate radioCalibrate)
        {
            // Reads the raw value of one calibration slot by RadioCalibrate ordinal.
            return radioCalibrates[(int)radioCalibrate].Value;
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="values">資料,需要8筆</param>
        public bool SetAllCalibrateValue(Int16[] values)
        {
            // Accepts exactly eight values. Clear and ClearParamDatas never reset this table, so
            // calibration values survive those calls until the next bulk set.
            if (values.Length != this.RadioCalibrateLength)
            {
                Log.ToConsole(LogMsgType.Error, "Norremex.Meditate.MA1.Struct.Information.SetAllCalibrateValue：資料長度錯誤。");
                return false;
            }
            for (int i = 0; i < this.RadioCalibrateLength; i++)
            {
                if (this.radioCalibrates[i] != null)
                    radioCalibrates[i].Value = values[i];
            }
            Log.ToConsole(LogMsgType.Error, values[0] + " " +
                                            values[1] + " " +
                                            values[2] + " " +
                                            values[3] + " " +
                                            values[4] + " " +
                                            values[5]
                );
            return true;
        }

        /// <summary>
        /// 取得屬性
        /// </summary>
        /// <param name="radioCalibrate"></param>
        /// <returns></returns>
        public RadioProperty GetCalibrateValueProperty(RadioCalibrate radioCalibrate)
        {
            // Returns the live calibration RadioProperty so bindings can observe or change it
            // directly.
            return radioCalibrates[(int)radioCalibrate];
        }

        #endregion

        //=========================
        //FlightInfo
        //=========================
        #region FlightInfo

        readonly RadioProperty[] flightInfo;                                //FlightInfo資料屬性
        /// <summary>
        /// Fixed at 10 to match the ten flight-info entries; like the calibration table, it is not
        /// reset by Clear.
        /// </summary>
        public int FlightInfoLength { get { return 10; } }                  //FlightInfo資料長度

        /// <summary>
        /// 取得設定值
        /// </summary>
        /// <param name="fi">代碼FlightInfo</param>
        /// <returns>數值</returns>
        public Int16 GetFlightInfoValue(FlightInfo fi)
        {
            // Reads one flight-info raw value by the FlightInfo ordinal.
            return flightInfo[(int)fi].Value;
        }

        /// <summary>
        /// 設定資料
        /// </summary>
        /// <param name="values">資料,需要10筆</param>
        public bool SetAllFlightInfoValue(Int16[] values)
        {
            // A ten-value frame is required; any other size logs, returns false and skips the
            // copy.
            if (values.Length != this.FlightInfoLength)
            {
                Log.ToConsole(LogMsgType.Error, "Norremex.Meditate.MA1.Struct.Information.SetAllFlightInfoValue：資料長度錯誤。");
                return false;
            }
            for (int i = 0; i < this.FlightInfoLength; i++)
            {
                if (this.flightInfo[i] != null)
                    flightInfo[i].Value = values[i];
            }
            Log.ToConsole(LogMsgType.Error, values[0] + " " +
                                            values[1] + " " +
                                            values[2] + " " +
                                            values[3] + " " +
                                            values[4] + " " +
                                            values[5] + " " +
                                            values[6] + " " +
                                            values[7] + " " +
                                            values[8] + " " +
                                            values[9]
                );
            return true;
        }

        /// <summary>
        /// 取得屬性
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public RadioProperty GetFlightInfoProperty(FlightInfo fi)
        {
            // Returns the live flight-info RadioProperty for the given FlightInfo ordinal.
            return flightInfo[(int)fi];
        }

        #endregion        

        //=======================
        //其他
        //=======================
        #region 其他

        /// <summary>
        /// 建構
        /// </summary>
        public Informations()
        {
            //OSD控制資料屬性
            OSDParamData = new Property[] {
                new Property(0, 1, 0, 1.000, 0),             //OSDParam.PicSaveResolution
                new Property(0, 1, 1, 1.000, 0),             //OSDParam.VideoOutputType
                new Property(0, 1, 0, 1.000, 0),             //OSDParam.PreAlarmType
                new Property(-32, 31, 0, 1.000, 0),          //OSDParam.HorOffset
                new Property(-16, 15, 0, -1.000, 0),         //OSDParam.VerOffset
                new Property(0, 1, 0, 1.000, 0),             //OSDParam.IsMotorPowerOn

                new Property(0, 8, 0, 1.000, 0),             //OSDParam.CameraType
                new Property(1, 2, 1, 1.000, 0),             //OSDParam.VideoType

                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved10

                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved11

                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved12
                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved13

                null,                                        //OSDParam.Reserved14
                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved15
                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved16
                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved17
                new Property(0, 0, 0, 1.000, 0),             //OSDParam.Reserved18
                new Property(0, 0, 0, 1.000, 0)              //OSDParam.Reserved19
            };

            //Gimbal控制資料屬性
            gimbalParamData = new Property[] {
                new Property(10, 200, 100, 1.000, 0),        //GimbalParam.PanGain
                new Property(-100, 100, 0, 10.0, 0),         //GimbalParam.PanGainPercent
                new Property(10, 200, 100, 1.000, 0),        //GimbalParam.TiltGain
                new Property(-100, 100, 0, 10.0, 0),         //GimbalParam.TiltGainPercent
                new Property(10, 200, 100, 1.000, 0),        //GimbalParam.RollGain
                new Property(-100, 100, 0, 10.0, 0),         //GimbalParam.RollGainPercent
                new Property(0, 1, 0, 1.000, 0),             //GimbalParam.PanEnable
                new Property(0, 1, 0, 1.000, 0),             //GimbalParam.TiltEnable
                new Property(0, 1, 0, 1.000, 0),             //GimbalParam.RollEnable
                new Property(30, 120, 60, 1.000, 0),         //GimbalParam.PanMaxSpeed
                new Property(30, 120, 60, 1.000, 0),         //GimbalParam.TiltMaxSpeed
                new Property(30, 120, 60, 1.000, 0),         //GimbalParam.RollMaxSpeed
                new Property(0, 2, 0, 1.000, 0),             //GimbalParam.PanMode
                new Property(0, 2, 0, 1.000, 0),             //GimbalParam.TiltMode
                new Property(0, 30, 0, 1.000, 0),            //GimbalParam.PanTimeConst
                new Property(-120, 0, -90, -1.000, 0),       //GimbalParam.RollMaxAngel
                new Property(0, 1, 0, 1.000, 0),             //GimbalParam.RollCameraIs
                new Property(0, 8, 4, 1.000, 0),             //GimbalParam.CameraMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.CameraMountSignAxis
                new Property(0, 8, 2, 1.000, 0),             //GimbalParam.MotorMountAxis
                new Property(-1, 1, -1, -1.000, 0),          //GimbalParam.MotorMountSignAxis
                new Property(0, 8, 1, 1.000, 0),             //GimbalParam.StabMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.StabMountSignAxis
                new Property(0, 8, 5, 1.000, 0),             //GimbalParam.InputMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.InputMountSignAxis
                new Property(0, 8, 6, 1.000, 0),             //GimbalParam.ImpartialMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.ImpartialMountSignAxis
                new Property(0, 8, 7, 1.000, 0),             //GimbalParam.AuxiliaryMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.AuxiliaryMountSignAxis
                new Property(0, 8, 3, 1.000, 0),             //GimbalParam.IMUMountAxis
                new Property(-1, 1, 1, 1.000, 0),            //GimbalParam.IMUMountSignAxis
                new Property(0, 8, 8, 1.000, 0),
                new Property(-1, 1, 1, 1.000, 0),
                new Property(0, 1, 0, 1.000, 0)
            };

            //Radio資料屬性
            radios = new RadioProperty[] { 
                new RadioProperty(-500, 500, 0, 1.0, 0.0),          //Radio.Roll
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.Pitch
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.Yaw
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.Zoom
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.Focus
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.OSDPitch
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.OSDYaw
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.OSDRightLeft
                new RadioProperty(-500, 500, 0, 5.0, 0.0),          //Radio.OSDCenter
                new RadioProperty(-500, 500, -500, 5.0, 0.0),       //Radio.Min
                new RadioProperty(0, 200, 0, 1.0, 0.0),             //Radio.SequencialSpeed
                new RadioProperty(0, 1, 1, 1.0, 0.0),               //Radio.IsMotorPowerOn
                new RadioProperty(0, 1, 0, 1.0, 0.0),               //Radio.PanEnable
                new RadioProperty(0, 1, 0, 1.0, 0.0),               //Radio.TiltEnable
                new RadioProperty(0, 1, 0, 1.0, 0.0),               //Radio.RollEnable
                new RadioProperty(0, 10, 0, 1.0, 0.0)               //Radio.FollowSpeed
            };

            //RadioCalibrate資料屬性
            radioCalibrates = new RadioProperty[] 
            {
                new RadioProperty(64, 1984, 1984, 6.4f, 1024),      //Radio.Max1
                new RadioProperty(64, 1984, 64, 6.4f, 1024),        //Radio.Min1
                new RadioProperty(64, 1984, 1984, 6.4f, 1024),      //Radio.Max2
                new RadioProperty(64, 1984, 64, 6.4f, 1024),        //Radio.Min2
                new RadioProperty(64, 1984, 1984, 6.4f, 1024),      //Radio.Max3
                new RadioProperty(64, 1984, 64, 6.4f, 1024),        //Radio.Min3
                new RadioProperty(64, 1984, 64, 6.4f, 1024),        //Radio.Min4
                new RadioProperty(64, 1984, 1984, 6.4f, 1024)       //Radio.Max4
            };

            //FlightInfo資料屬性
            flightInfo = new RadioProperty[] 
            {
                new RadioProperty(0, 400, 0, 1.0, 0),               //FlightInfo.Roll
                new RadioProperty(0, 1, 0, 1.0, 0),                 //FlightInfo.IsArmed
                new RadioProperty(1, 5, 2, 1.0, 0),                 //FlightInfo.FlightMode
                new RadioProperty(-400, 400, 0, 10.0, 0),           //FlightInfo.Pitch
                new RadioProperty(-400, 400, 0, 10.0, 0),           //FlightInfo.ScaleYaw1
                new RadioProperty(-400, 400, 0, 10.0, 0),           //FlightInfo.ScaleYaw2
                new RadioProperty(-400, 600, 0, 10.0, 0),           //FlightInfo.Velocity
                new RadioProperty(-400, 600, 0, 10.0, 0),           //FlightInfo.VelocityPitch
                new RadioProperty(-32768, 32767, 0, 1e7, 0),        //FlightInfo.Latitude
                new RadioProperty(-32768, 32767, 0, 1e7, 0)         //FlightInfo.Longitude
            };

            //Radio Mapping
            radioMapping = new Radio[10] {
                Radio.None,
                Radio.R1,
                Radio.R2,
                Radio.R3,
                Radio.R4,
                Radio.R5,
                Radio.R6,
                Radio.R7,
                Radio.R8,
                Radio.Min
            };
        }

        /// <summary>
        /// 清除ParamDatas
        /// </summary>
        public void ClearParamDatas()
        {
            // Resets only the OSD and gimbal tables and skips the null OSD slot. Radio,
            // calibration and flight-info values and the identity fields are kept.
            foreach (Property p in OSDParamData)
                if (p != null) p.Clear();

            foreach (Property p in gimbalParamData)
                if (p != null) p.Clear();
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            // Resets the OSD, gimbal and radio tables. Calibration, flight-info, MAC address,
            // serial number and versions are not touched.
            foreach (Property p in OSDParamData)
                if (p != null) p.Clear();

            foreach (Property p in gimbalParamData)
                if (p != null) p.Clear();

            // The radio table has no null entries, so the null check here only guards against
            // later changes to the table.
            foreach (RadioProperty p in radios)
                if (p != null) p.Clear();

        }

        /// <summary>
        /// 是否相等
        /// </summary>
        /// <returns>是否相等</returns>
        public bool Equals(Informations p)
        {
            //========================
            //比較類別是否null
            //========================
            if (p == null)
            {
                // A null argument is never equal.
                return false;
            }
            // Compares only the 34 gimbal raw values in order. Two instances that differ only in
            // OSD, radio, identity or version data compare equal.
            return this.GetAllGimbalParamDataValue().SequenceEqual(p.GetAllGimbalParamDataValue());
        }

        #endregion
    }
}
