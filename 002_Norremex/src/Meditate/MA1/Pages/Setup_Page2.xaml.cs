/*
 * Links eight channel selectors, from pan to status, to their slider displays, gimbal parameters,
 * deadband values and optional flag labels. Four dictionaries share the same combo box keys to do
 * this. The constructor builds the maps, registers each control with Global helpers and, when the
 * config is locked, binds two panels' enabled state to the connection state. Each handler parses
 * the sending control's Name into a GimbalParam and sends to the device only when connected and
 * when the control's value equals that parameter's stored UIValue. Channel changes also run a
 * duplicate check, which marks combo boxes sharing a channel value and stops the send while any
 * duplicate remains.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Norremex.Controls;
using Norremex.Meditate.MA1;
using Norremex.Meditate.MA1.Struct;

using ComboBox = Norremex.Controls.ComboBox;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// Interaction logic for Setup_Page2.xaml
    /// </summary>
    public partial class Setup_Page2 : Page
    {
        /// <summary>
        /// Maps each channel combo box to the slider that shows its value; its key set drives the
        /// registration loops in the constructor.
        /// </summary>
        Dictionary<ComboBox, SliderShow> sldChNumberB = null;
        /// <summary>
        /// Maps each channel combo box to the parameter whose UIValue holds its channel number;
        /// hasRepeated walks this map to find conflicts.
        /// </summary>
        Dictionary<ComboBox, GimbalParam> paramChNumberB = null;
        /// <summary>
        /// Deadband passed to setRadioSlider for each channel: 10 for pan, tilt and roll, and 0 for
        /// the rest.
        /// </summary>
        Dictionary<ComboBox, short> DeadBandChNumberB = null;
        /// <summary>
        /// Flag labels for each channel, or null where a channel has none; every reader checks for
        /// null before iterating.
        /// </summary>
        Dictionary<ComboBox, FlagLabel[]> FlagChNumberB = null;

        public Setup_Page2()
        {
            InitializeComponent();

            // The maps are built after InitializeComponent because the named controls are null
            // until it has run.
            sldChNumberB = new Dictionary<ComboBox, SliderShow>()
            {
                { PanChannel, Pan },
                { TiltChannel, Tilt },
                { RollChannel, Roll },
                { ZoomChannel, Zoom },
                { FocusChannel, Focus },
                { ModeChannel, Mode },
                { ShutterChannel, Shutter },
                { StatusChannel, Status }
            };
            paramChNumberB = new Dictionary<ComboBox, GimbalParam>()
            {
                { PanChannel, GimbalParam.PanChannel },
                { TiltChannel, GimbalParam.TiltChannel },
                { RollChannel, GimbalParam.RollChannel },
                { ZoomChannel, GimbalParam.ZoomChannel },
                { FocusChannel, GimbalParam.FocusChannel },
                { ModeChannel, GimbalParam.ModeChannel },
                { ShutterChannel, GimbalParam.ShutterChannel },
                { StatusChannel, GimbalParam.StatusChannel }
            };
            DeadBandChNumberB = new Dictionary<ComboBox, short>()
            {
                { PanChannel, 10 },
                { TiltChannel, 10 },
                { RollChannel, 10 },
                { ZoomChannel, 0 },
                { FocusChannel, 0 },
                { ModeChannel, 0 },
                { ShutterChannel, 0 },
                { StatusChannel, 0 },
            };
            FlagChNumberB = new Dictionary<ComboBox, FlagLabel[]>()
            {
                { PanChannel, null },
                { TiltChannel, null },
                { RollChannel, null },
                { ZoomChannel, null },
                { FocusChannel, null },
                { ModeChannel, new FlagLabel[] { Mode1, Mode2, Mode3 } },
                { ShutterChannel, new FlagLabel[] { Shutter0, Shutter1 } },
                { StatusChannel, new FlagLabel[] { Status0, Status1, Status2 } }
            };

            Global.setParamCheckBox(PanDir);
            Global.setParamCheckBox(TiltDir);
            Global.setParamCheckBox(RollDir);
            Global.setParamCheckBox(ZoomDir);
            Global.setParamCheckBox(FocusDir);
            Global.setParamCheckBox(ModeDir);
            Global.setParamCheckBox(ShutterDir);
            Global.setParamCheckBox(StatusDir);
            // Registers each of the eight channel combo boxes through the slider map's keys.
            foreach (ComboBox cb in sldChNumberB.Keys) {
                Global.setParamComboBox(cb);
            }
            Global.setParamComboBox(PanChannel);

            foreach (KeyValuePair<ComboBox, SliderShow> pair in sldChNumberB)
            {
                // The slider, parameter, deadband and flags are all looked up by the same combo
                // box key, so all four maps must hold identical keys or a KeyNotFoundException
                // follows.
                Global.setRadioSlider(pair.Value, paramChNumberB[pair.Key], DeadBandChNumberB[pair.Key]);
                if (FlagChNumberB[pair.Key] != null)
                {
                    foreach (FlagLabel cb in FlagChNumberB[pair.Key])
                    {
                        Global.setRadioFlagLabel(cb);
                    }
                }
            }
            // When locked, both panels are enabled only while OnConnected is true, through one-way
            // bindings; when unlocked they keep their default state.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel1, UIElement.IsEnabledProperty, Global.Config, "OnConnected", System.Windows.Data.BindingMode.OneWay);
                Global.setBinding(LockPanel2, UIElement.IsEnabledProperty, Global.Config, "OnConnected", System.Windows.Data.BindingMode.OneWay);
            }
        }

        #region Page Events

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page2 Loaded");
            // Records in the shared informations object that page 2 is showing.
            Global.Informations.Page = 2;
        }

        void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page2 Unloaded");
        }

        #endregion

        #region Control Events

        void Channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox senderT = (ComboBox)sender;
            // The combo box's Name must match a GimbalParam member exactly; for example, a box
            // named PanChannel parses to GimbalParam.PanChannel, and any other name makes
            // Enum.Parse throw.
            GimbalParam senderP = (GimbalParam)Enum.Parse(typeof(GimbalParam), senderT.Name);
            Global.setRadioSlider(sldChNumberB[senderT], senderP, DeadBandChNumberB[senderT]);
            if (FlagChNumberB[senderT] != null)
            {
                foreach (FlagLabel cb in FlagChNumberB[senderT])
                {
                    Global.setRadioFlagLabel(cb);
                }
            }
            // A duplicate channel assignment stops the handler before anything is sent, but the
            // warning flags have already been refreshed.
            if (hasRepeated()) return;

            if (Global.commProcess == null || !Global.Config.OnConnected) return;

            // Sending goes ahead only when the selected value already equals the parameter's
            // UIValue: SelectedValue 3 with UIValue 3 proceeds, while 3 against 4 returns.
            // SelectedValue must unbox as a double or the cast throws.
            if (
                (double)senderT.SelectedValue
                !=
                Global.Informations.GetParamDataProperty(paramChNumberB[senderT]).UIValue
                ) return;

            // Pushes all gimbal parameter data first, then requests all of it back.
            Global.commProcess.UpdateAllGimbalParamData();
            Global.commProcess.AskAllGimbalParamData();
            return;
        }

        /// <summary>
        /// Groups the eight channels by their current UIValue, sets OnWarning on every combo box in
        /// a conflicting group and clears it on all others; returns true if any group was marked.
        /// </summary>
        bool hasRepeated()
        {

            bool isWarning = false;

            Dictionary<double, List<ComboBox>> Chs = new Dictionary<double, List<ComboBox>>();
            double key;

            foreach (KeyValuePair<ComboBox, GimbalParam> pair in paramChNumberB)
            {
                key = Global.Informations.GetParamDataProperty(pair.Value).UIValue;
                if (!Chs.ContainsKey(key)) Chs.Add(key, new List<ComboBox>());
                Chs[key].Add(pair.Key);
            }

            foreach (KeyValuePair<double, List<ComboBox>> pair in Chs)
            {
                // Values 0 and 9 never count as conflicts, so several channels may share them; pan
                // and tilt both at 3 warn, but both at 0 do not.
                if (pair.Key != 0 && pair.Key != 9 && RepeatedFiliter(pair.Value))
                {
                    isWarning = true;
                    foreach (ComboBox cb in pair.Value)
                    {
                        cb.OnWarning = true;
                    }
                }
                else
                {
                    foreach (ComboBox cb in pair.Value)
                    {
                        cb.OnWarning = false;
                    }
                }
            }

            return isWarning;
        }

        /// <summary>
        /// Returns true whenever the list holds more than one combo box; a list is never empty
        /// here, since a group is created only when a box is added.
        /// </summary>
        bool RepeatedFiliter(List<ComboBox> ComboBoxList)
        {
            if (ComboBoxList.Count == 1) return false;

            return true;
        }

        void Frequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox senderT = (ComboBox)sender;
            GimbalParam senderP = (GimbalParam)Enum.Parse(typeof(GimbalParam), senderT.Name);

            // Frequency changes skip the duplicate check and send only this one parameter.
            if (Global.commProcess == null || !Global.Config.OnConnected) return;

            if (
                (double)senderT.SelectedValue
                !=
                Global.Informations.GetParamDataProperty(senderP).UIValue
                ) return;

            Global.commProcess.UpdateParamData(senderP);
            return;
        }

        void Direction_Changed(object sender, RoutedEventArgs e)
        {
            ToggleButton senderT = (ToggleButton)sender;
            GimbalParam senderP = (GimbalParam)Enum.Parse(typeof(GimbalParam), senderT.Name);

            Log.ToConsole(LogMsgType.Incoming, "*********************>>>>>>>>>>>>>>>>>>" + senderT.IsChecked + " " + Global.Informations.GetParamDataValue(senderP));

            if (Global.commProcess == null || !Global.Config.OnConnected) return;

            // Checked maps to -1 and unchecked to 1, and the parameter is sent only when that
            // value equals its UIValue. IsChecked.Value throws if the toggle's state is null.
            if (
                (senderT.IsChecked.Value ? -1 : 1)
                !=
                Global.Informations.GetParamDataProperty(senderP).UIValue
                ) return;

            Global.commProcess.UpdateParamData(senderP);
            return;
        }

        #endregion
    }
}
