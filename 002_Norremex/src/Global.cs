/*
 * Holds application-wide shared objects and static helpers built around the shared Informations
 * parameter store. BackupDatas and RecoverDatas turn the gimbal and OSD parameter tables into a
 * header-tagged, length-prefixed blob with a SHA-1 check, and read it back, through the private
 * Encode and Decode. Most other methods attach WPF controls to parameter objects taken from
 * Informations. They find the parameter by parsing the control's Name (or a FlagLabel's Source)
 * into an enum member, so control names must match those members exactly. All single bindings go
 * through the setBinding overloads, which build one Binding from a source, path, mode and
 * converter.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Norremex.Meditate.MA1.Struct;
using Norremex.Controls;
using Norremex.Languages;
using Norremex.Communication;
using Norremex.Converters;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Slider = Norremex.Controls.Slider;
using ListBox = System.Windows.Controls.ListBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;

namespace Norremex
{
    class Global
    {
        /// <summary>
        /// These shared helpers start as null and are not assigned in this class, so callers must
        /// allow for null until they are set.
        /// </summary>
        public static CulturesHelper CulturesHelper = null;
        public static XmlDataProvider xmlDocument = null;
        public static CommunicationProcess commProcess = null;
        /// <summary>
        /// Single shared parameter store that every backup, restore and binding helper below reads
        /// from or writes to. It is created once at type initialisation.
        /// </summary>
        public static readonly Informations Informations = new Informations();
        public static readonly Configuration Config = new Configuration();

        /// <summary>
        /// Wraps a payload as a 4-byte length, then the payload, then a 20-byte SHA-1 hash. The
        /// hash covers the payload with one fixed byte appended, so Decode must append the same
        /// byte before it compares. Example: a 10-byte payload gives 4 + 10 + 20 = 34 bytes.
        /// </summary>
        private static byte[] Encode(byte[] Data)
        {
            // BitConverter uses the machine's byte order, and Decode reads the length back with
            // the matching ToInt32.
            byte[] size = BitConverter.GetBytes(Data.Length);

            // The extra slot holds the fixed trailing byte, which is hashed but never stored in
            // the output.
            byte[] tmp = new Byte[Data.Length + 1];

            Array.Copy(Data, 0, tmp, 0, Data.Length);

            tmp[tmp.Length - 1] = 0x46;

            SHA1 sha1 = new SHA1CryptoServiceProvider();

            byte[] signature = sha1.ComputeHash(tmp);

            byte[] EncodedData = new byte[size.Length + Data.Length + signature.Length];

            Array.Copy(size, 0, EncodedData, 0, 4);

            Array.Copy(Data, 0, EncodedData, 4, Data.Length);

            // The hash starts right after the payload, at offset 4 + Data.Length.
            Array.Copy(signature, 0, EncodedData, Data.Length + 4, signature.Length);

            return EncodedData;
        }

        /// <summary>
        /// Reverses Encode and returns the payload. It returns null when the input is null, shorter
        /// than the 4-byte header, claims a length outside the buffer, or carries a hash that does
        /// not match. Everything after the payload is taken as the stored hash, so extra trailing
        /// bytes change its length and the input is rejected.
        /// </summary>
        private static byte[] Decode(byte[] EncodedData)
        {
            if (EncodedData == null || EncodedData.Length < 4)
                return null;

            int size = BitConverter.ToInt32(EncodedData, 0);

            // Negative or oversized lengths are rejected before anything is allocated, so a
            // corrupt header cannot cause a copy past the end. Example: a 30-byte input allows
            // sizes 0 to 26.
            if (size < 0 || size > EncodedData.Length - 4)
                return null;

            byte[] Data = new byte[size];
            Array.Copy(EncodedData, 4, Data, 0, size);

            // For a 34-byte input with size 10, this is 34 - 10 - 4 = 20 bytes, the SHA-1 length.
            byte[] signature = new byte[EncodedData.Length - size - 4];
            Array.Copy(EncodedData, Data.Length + 4, signature, 0, signature.Length);

            byte[] tmp = new byte[Data.Length + 1];
            Array.Copy(Data, 0, tmp, 0, Data.Length);

            // This must match the byte Encode appends, or every valid blob fails the comparison.
            tmp[tmp.Length - 1] = 0x46;

            SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] sha = sha1.ComputeHash(tmp);

            // The length check comes first so the loop below never indexes past the shorter array.
            if (signature.Length != sha.Length)
                return null;

            for (int i = 0; i < signature.Length; i++)
            {
                if (signature[i] != sha[i])
                    return null;
            }

            return Data;
        }

        /// <summary>
        /// Builds a backup blob from the gimbal parameters followed by the OSD parameters, each
        /// converted from shorts to bytes. It puts a 4-byte header in front (device ID, two version
        /// bytes, data type) and passes the result through Encode. RecoverDatas checks that header
        /// field by field. Example: 100 gimbal and 50 OSD values give 300 data bytes, a 304-byte
        /// payload and a 328-byte result.
        /// </summary>
        public static byte[] BackupDatas(DataType dataType)
        {
            byte[] Gimbaldatas = Converter.ShortArrayToByteArray(Informations.GetAllGimbalParamDataValue());
            byte[] OSDdatas = Converter.ShortArrayToByteArray(Informations.GetAllOSDParamDataValue());

            // Order matters here: RecoverDatas splits at the gimbal length, so the gimbal bytes
            // must come first.
            byte[] datas = new byte[Gimbaldatas.Length + OSDdatas.Length];

            Array.Copy(Gimbaldatas, 0, datas, 0, Gimbaldatas.Length);
            Array.Copy(OSDdatas, 0, datas, Gimbaldatas.Length, OSDdatas.Length);

            byte[] data = new byte[datas.Length + 4];

            data[0] = Informations.DeviceID;
            // Only the low byte of each version element is stored, which matches the byte
            // comparison in RecoverDatas.
            data[1] = (byte)Informations.SwVersion[0];
            data[2] = (byte)Informations.SwVersion[1];
            data[3] = (byte)dataType;

            Array.Copy(datas, 0, data, 4, datas.Length);

            return Encode(data);
        }

        /// <summary>
        /// Validates a blob from BackupDatas and writes the gimbal and OSD parameters into
        /// Informations only when every check passes. Checks run in this order: format and hash,
        /// device ID, version, data type, then payload length, and the first failure is returned. A
        /// blob for another device therefore reports UnSupportedDevice even if its data type also
        /// differs. No parameter is written on any failure.
        /// </summary>
        public static FileRecoveryState RecoverDatas(DataType dataType, byte[] EncodedData)
        {
            byte[] data = Decode(EncodedData);

            if (data == null || data.Length < 4)
            {
                return FileRecoveryState.FileFormatFailed;
            }

            if (data[0] != Informations.DeviceID)
            {
                return FileRecoveryState.UnSupportedDevice;
            }

            if (data[1] != ((byte)Informations.SwVersion[0]) || data[2] != ((byte)Informations.SwVersion[1]))
            {
                return FileRecoveryState.UnSupportedVersion;
            }

            if (data[3] != ((byte)dataType))
            {
                return FileRecoveryState.DataTypeFailed;
            }

            byte[] datas = new byte[data.Length - 4];

            Array.Copy(data, 4, datas, 0, data.Length - 4);

            // Expected sizes come from the current parameter counts at two bytes per short. A blob
            // saved with different counts fails the length check even when its header matches.
            byte[] Gimbaldatas = new byte[Informations.GimbalParamLength * 2];
            byte[] OSDdatas = new byte[Informations.OSDParamLength * 2];

            if (datas.Length != (Gimbaldatas.Length + OSDdatas.Length))
            {
                return FileRecoveryState.FileFormatFailed;
            }

            Array.Copy(datas, 0, Gimbaldatas, 0, Gimbaldatas.Length);
            Array.Copy(datas, Gimbaldatas.Length, OSDdatas, 0, OSDdatas.Length);

            // Gimbal values are written before OSD values, and both happen only after all the
            // checks above.
            Informations.SetAllGimbalParamDataValue(Converter.ByteArrayToShortArray(Gimbaldatas));

            Informations.SetAllOSDParamDataValue(Converter.ByteArrayToShortArray(OSDdatas));

            return FileRecoveryState.RecoverySuccess;
        }

        /// <summary>
        /// Returns the absolute value for a boxed double, float, int or short and keeps the input
        /// type. Any other type, including null, long or decimal, yields null. Math.Abs throws
        /// OverflowException for int.MinValue and short.MinValue. ConvertBack returns the value
        /// unchanged.
        /// </summary>
        public class AbsoluteConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value is double)
                {
                    return Math.Abs((double)value);
                }
                else if (value is float)
                {
                    return Math.Abs((float)value);
                }
                else if (value is int)
                {
                    return Math.Abs((int)value);
                }
                else if (value is short)
                {
                    return Math.Abs((short)value);
                }

                return null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value;
            }
        }

        /// <summary>
        /// These overloads fill in BindingMode.Default and a null converter. Default leaves the
        /// mode to the target property's metadata.
        /// </summary>
        public static void setBinding(FrameworkElement element, DependencyProperty dp, object source, string path)
        {
            setBinding(element, dp, source, path, BindingMode.Default, null);
        }

        public static void setBinding(FrameworkElement element, DependencyProperty dp, object source, string path, IValueConverter converter)
        {
            setBinding(element, dp, source, path, BindingMode.Default, converter);
        }

        public static void setBinding(FrameworkElement element, DependencyProperty dp, object source, string path, BindingMode mode)
        {
            setBinding(element, dp, source, path, mode, null);
        }

        /// <summary>
        /// Core overload that every other setBinding call reaches. SetBinding replaces any binding
        /// already set on dp.
        /// </summary>
        public static void setBinding(FrameworkElement element, DependencyProperty dp, object source, string path, BindingMode mode, IValueConverter converter)
        {
            Binding binding = new Binding(path)
            {
                Source = source,
                Mode = mode,
                Converter = converter
            };

            element.SetBinding(dp, binding);
        }

        /// <summary>
        /// Bindings are added in array order, which is the order in which the converter receives
        /// their values.
        /// </summary>
        public static void setMultiBinding(FrameworkElement element, DependencyProperty dp, Binding[] binding, BindingMode mode, IMultiValueConverter converter)
        {
            MultiBinding multiBinding = new MultiBinding()
            {
                Mode = mode,
                Converter = converter
            };

            for (int i = 0; i < binding.Length; i++)
            {
                multiBinding.Bindings.Add(binding[i]);
            }

            element.SetBinding(dp, multiBinding);
        }

        /// <summary>
        /// Binds a slider to the radio channel whose Radio member matches the slider's Name.
        /// Enum.Parse throws ArgumentException if no member matches. Both bindings are one-way, so
        /// moving the slider never writes to the channel. The range labels join each limit with the
        /// slider's unit text, e.g. UIMinValue -100 with text "%" gives "-100%".
        /// </summary>
        public static void setRadioSlider(Slider slider)
        {
            RadioProperty prop = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), slider.Name));

            setBinding(slider, Slider.ValueProperty, prop, "UIValue", BindingMode.OneWay);
            setBinding(slider, Slider.UIValueProperty, prop, "UIValue", BindingMode.OneWay);

            slider.Minimum = prop.UIMinValue;
            slider.Maximum = prop.UIMaxValue;
            slider.BottomLeftText = Convert.ToString(prop.UIMinValue) + slider.BehindUIValueText;
            slider.BottomRightText = Convert.ToString(prop.UIMaxValue) + slider.BehindUIValueText;
        }

        /// <summary>
        /// Works like setRadioSlider but also binds the selection range to the calibration entries
        /// named by appending Minimum and Maximum to the slider's Name. Each combined name must
        /// exist in RadioCalibrate, and all four bindings are one-way.
        /// </summary>
        public static void setRadioCalibrateSlider(SliderShow slider)
        {
            RadioProperty prop = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), slider.Name));
            RadioProperty property_Min;
            RadioProperty property_Max;

            if (prop.zoom >= 0)
            {
                property_Min = Informations.GetCalibrateValueProperty((RadioCalibrate)Enum.Parse(typeof(RadioCalibrate), slider.Name + "Minimum"));
                property_Max = Informations.GetCalibrateValueProperty((RadioCalibrate)Enum.Parse(typeof(RadioCalibrate), slider.Name + "Maximum"));
            }
            else
            {
                property_Max = Informations.GetCalibrateValueProperty((RadioCalibrate)Enum.Parse(typeof(RadioCalibrate), slider.Name + "Maximum"));
                property_Min = Informations.GetCalibrateValueProperty((RadioCalibrate)Enum.Parse(typeof(RadioCalibrate), slider.Name + "Minimum"));
            }

            setBinding(slider, Slider.ValueProperty, prop, "UIValue", BindingMode.OneWay);
            setBinding(slider, Slider.UIValueProperty, prop, "UIValue", BindingMode.OneWay);

            setBinding(slider, Slider.SelectionStartProperty, property_Min, "UIValue", BindingMode.OneWay);
            setBinding(slider, Slider.SelectionEndProperty, property_Max, "UIValue", BindingMode.OneWay);

            slider.Minimum = prop.UIMinValue;
            slider.Maximum = prop.UIMaxValue;
            slider.BottomLeftText = Convert.ToString(prop.UIMinValue) + slider.BehindUIValueText;
            slider.BottomRightText = Convert.ToString(prop.UIMaxValue) + slider.BehindUIValueText;
        }

        /// <summary>
        /// Picks the radio channel from the current Value of gimbal parameter p through
        /// RadioMapping. The choice is made once here, so changing p later does not move the
        /// binding to another channel. With a direction, the channel's UIValue and the Value of the
        /// parameter named Name + "Dir" are combined by MULConverter.
        /// </summary>
        public static void setRadioSlider(SliderShow slider, GimbalParam p)
        {
            short settingValue = Informations.GetParamDataProperty(p).Value;
            Radio radio = Informations.RadioMapping[settingValue];

            RadioProperty pMap = Informations.GetRadioProperty(radio);

            BindingBase binding;

            if (slider.HasDirection)
            {
                Property direction = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), slider.Name + "Dir"));

                MultiBinding multiBinding = new MultiBinding()
                {
                    Converter = new MULConverter(),
                    Mode = BindingMode.OneWay
                };

                Binding binding1 = new Binding("UIValue")
                {
                    Source = pMap,
                    Mode = BindingMode.OneWay,
                };
                multiBinding.Bindings.Add(binding1);

                Binding binding2 = new Binding("Value")
                {
                    Source = direction,
                    Mode = BindingMode.OneWay
                };
                multiBinding.Bindings.Add(binding2);

                binding = multiBinding;
            }
            else
            {
                binding = new Binding("UIValue")
                {
                    Source = pMap,
                    Mode = BindingMode.OneWay,
                };
            }

            // One binding drives both Value and UIValue so the thumb and the shown number stay in
            // step.
            slider.SetBinding(Slider.ValueProperty, binding);
            slider.SetBinding(Slider.UIValueProperty, binding);
        }

        /// <summary>
        /// Uses the same channel selection as the overload above, but values pass through a
        /// DeadBandConverter. In the direction case it binds the channel's Value rather than its
        /// UIValue. The converter's second argument is (maxValue - deadBand) / 100.0, e.g. maxValue
        /// 1000 and deadBand 50 give 9.5.
        /// </summary>
        public static void setRadioSlider(SliderShow slider, GimbalParam p, short deadBand)
        {
            short settingValue = Informations.GetParamDataProperty(p).Value;
            Radio radio = Informations.RadioMapping[settingValue];

            RadioProperty pMap = Informations.GetRadioProperty(radio);

            BindingBase binding;

            if (slider.HasDirection)
            {
                Property direction = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), slider.Name + "Dir"));

                MultiBinding multiBinding = new MultiBinding()
                {
                    Converter = new MULConverter(),
                    Mode = BindingMode.OneWay
                };

                Binding binding1 = new Binding("Value")
                {
                    Source = pMap,
                    Mode = BindingMode.OneWay,
                    Converter = new DeadBandConverter(deadBand, (pMap.maxValue - deadBand) / 100.0)
                };
                multiBinding.Bindings.Add(binding1);

                Binding binding2 = new Binding("Value")
                {
                    Source = direction,
                    Mode = BindingMode.OneWay
                };
                multiBinding.Bindings.Add(binding2);

                binding = multiBinding;
            }
            else
            {
                binding = new Binding("UIValue")
                {
                    Source = pMap,
                    Mode = BindingMode.OneWay,
                    Converter = new DeadBandConverter(deadBand, (pMap.maxValue - deadBand) / 100.0)
                };
            }

            slider.SetBinding(Slider.ValueProperty, binding);
            slider.SetBinding(Slider.UIValueProperty, binding);
        }

        /// <summary>
        /// Looks up two gimbal parameters named by the label's Source plus "Channel" and "Dir", and
        /// the Channel value picks the radio channel once. Unlike the slider overloads, this
        /// combines the channel's Value with the direction's UIValue.
        /// </summary>
        public static void setRadioFlagLabel(FlagLabel flagLabel)
        {
            GimbalParam channelparam = (GimbalParam)Enum.Parse(typeof(GimbalParam), flagLabel.Source + "Channel");
            Radio radio = Informations.RadioMapping[Informations.GetParamDataValue(channelparam)];
            RadioProperty map = Informations.GetRadioProperty(radio);
            Property dir = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), flagLabel.Source + "Dir"));

            MultiBinding multiBinding = new MultiBinding()
            {
                Converter = new MULConverter(),
                Mode = BindingMode.OneWay
            };

            Binding binding1 = new Binding("Value")
            {
                Source = map,
                Mode = BindingMode.OneWay,
            };
            multiBinding.Bindings.Add(binding1);

            Binding binding2 = new Binding("UIValue")
            {
                Source = dir,
                Mode = BindingMode.OneWay,
            };
            multiBinding.Bindings.Add(binding2);

            flagLabel.SetBinding(FlagLabel.ValueProperty, multiBinding);
        }

        /// <summary>
        /// Shows or hides the label from param's UIValue. EqualConverter receives value along with
        /// Visible and Collapsed as its two results, and the one-way binding never writes back.
        /// </summary>
        public static void setRadioFlagLabelVisibility(FlagLabel flagLabel, GimbalParam param, double value)
        {
            Property prop = Informations.GetParamDataProperty(param);
            setBinding(flagLabel, FlagLabel.VisibilityProperty, prop, "UIValue", BindingMode.OneWay, new EqualConverter(value, Visibility.Visible, Visibility.Collapsed));
        }

        public static void setRadioFlagLabel(FlagLabel flagLabel, GimbalParam p)
        {
            // The int cast truncates UIValue toward zero before it indexes RadioMapping, e.g. 3.7
            // selects entry 3.
            double settingValue = Informations.GetParamDataProperty(p).UIValue;
            Radio radio = Informations.RadioMapping[(int)settingValue];

            RadioProperty channel = Informations.GetRadioProperty(radio);

            setBinding(flagLabel, FlagLabel.ValueProperty, channel, "UIValue", BindingMode.OneWay);
        }

        public static void setRadioListBox(ListBox listBox)
        {
            RadioProperty prop = Informations.GetRadioProperty((Radio)Enum.Parse(typeof(Radio), listBox.Name));

            setBinding(listBox, ListBox.SelectedValueProperty, prop, "UIValue", BindingMode.OneWay);
        }

        /// <summary>
        /// TwoWay on Value so moving the slider writes to the OSD parameter, while UIValue only
        /// follows it. Unlike setParamSlider, no range labels are set.
        /// </summary>
        public static void setOSDParamSlider(Slider slider)
        {
            Property prop = Informations.GetParamDataProperty((OSDParam)Enum.Parse(typeof(OSDParam), slider.Name));

            setBinding(slider, Slider.ValueProperty, prop, "UIValue", BindingMode.TwoWay);
            setBinding(slider, Slider.UIValueProperty, prop, "UIValue", BindingMode.OneWay);

            slider.Minimum = prop.UIMinValue;
            slider.Maximum = prop.UIMaxValue;
        }

        public static void setParamSlider(Slider slider)
        {
            Property prop = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), slider.Name));

            // Same pattern as setOSDParamSlider, but for a gimbal parameter; range labels are also
            // set as in setRadioSlider.
            setBinding(slider, Slider.ValueProperty, prop, "UIValue", BindingMode.TwoWay);
            setBinding(slider, Slider.UIValueProperty, prop, "UIValue", BindingMode.OneWay);

            slider.Minimum = prop.UIMinValue;
            slider.Maximum = prop.UIMaxValue;
            slider.BottomLeftText = Convert.ToString(prop.UIMinValue) + slider.BehindUIValueText;
            slider.BottomRightText = Convert.ToString(prop.UIMaxValue) + slider.BehindUIValueText;
        }

        /// <summary>
        /// The list and combo helpers use the default mode, so whether a selection writes back
        /// depends on SelectedValue's metadata. Their item values must equal UIValue for a
        /// selection to show.
        /// </summary>
        public static void setOSDParamListBox(ListBox listBox)
        {
            Property prop = Informations.GetParamDataProperty((OSDParam)Enum.Parse(typeof(OSDParam), listBox.Name));

            setBinding(listBox, ListBox.SelectedValueProperty, prop, "UIValue");
        }

        public static void setParamListBox(ListBox listBox)
        {
            Property prop = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), listBox.Name));

            setBinding(listBox, ListBox.SelectedValueProperty, prop, "UIValue");
        }

        public static void setOSDParamComboBox(ComboBox comboBox)
        {
            Property prop = Informations.GetParamDataProperty((OSDParam)Enum.Parse(typeof(OSDParam), comboBox.Name));

            setBinding(comboBox, ComboBox.SelectedValueProperty, prop, "UIValue");
        }

        public static void setParamComboBox(ComboBox comboBox)
        {
            Property prop = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), comboBox.Name));

            setBinding(comboBox, ComboBox.SelectedValueProperty, prop, "UIValue");
        }

        public static void setParamCheckBox(ToggleButton toggleButton)
        {
            Property prop = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), toggleButton.Name));

            // TwoWay through DirToBoolConverter, so toggling writes back via that converter's
            // ConvertBack.
            setBinding(toggleButton, ToggleButton.IsCheckedProperty, prop, "UIValue", BindingMode.TwoWay, new DirToBoolConverter());
        }

        public static void setParamNumericBox(NumericBox numericBox)
        {
            Property prop = Informations.GetParamDataProperty((GimbalParam)Enum.Parse(typeof(GimbalParam), numericBox.Name));

            setBinding(numericBox, TextBox.TextProperty, prop, "UIValue");
            // The range is copied once as decimals, so later changes to the limits are not picked
            // up.
            numericBox.Minimum = (decimal)prop.UIMinValue;
            numericBox.Maximum = (decimal)prop.UIMaxValue;
        }

        /// <summary>
        /// The flight info helpers are one-way displays, except setFlightInfoFlagLabel, which uses
        /// the default mode and binds Value rather than UIValue.
        /// </summary>
        public static void setFlightInfoComboBox(ComboBox comboBox)
        {
            RadioProperty prop = Informations.GetFlightInfoProperty((FlightInfo)Enum.Parse(typeof(FlightInfo), comboBox.Name));

            setBinding(comboBox, ComboBox.SelectedValueProperty, prop, "UIValue", BindingMode.OneWay);
        }

        public static void setFlightInfoNumericBox(NumericBox numericBox)
        {
            RadioProperty prop = Informations.GetFlightInfoProperty((FlightInfo)Enum.Parse(typeof(FlightInfo), numericBox.Name));

            setBinding(numericBox, TextBox.TextProperty, prop, "UIValue", BindingMode.OneWay);
        }

        public static void setFlightInfoAbsNumericBox(NumericBox numericBox)
        {
            RadioProperty prop = Informations.GetFlightInfoProperty((FlightInfo)Enum.Parse(typeof(FlightInfo), numericBox.Name));

            // AbsoluteConverter strips the sign, e.g. -12.5 shows as 12.5, as long as UIValue is
            // one of its four handled types.
            setBinding(numericBox, TextBox.TextProperty, prop, "UIValue", BindingMode.OneWay, new AbsoluteConverter());
        }

        public static void setFlightInfoFlagLabel(FlagLabel flagLabel)
        {
            RadioProperty prop = Informations.GetFlightInfoProperty((FlightInfo)Enum.Parse(typeof(FlightInfo), flagLabel.Source));

            setBinding(flagLabel, FlagLabel.ValueProperty, prop, "Value");
        }
    }
}
