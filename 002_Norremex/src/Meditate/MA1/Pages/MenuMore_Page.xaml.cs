/*
 * Runs the "more" menu page of a WPF app that talks to a gimbal device. The constructor binds
 * version text, serial number and panel visibility or enabled state to the shared
 * Global.Informations and Global.Config objects. The event handlers then drive device actions
 * through Global.commProcess: sensor calibration, Bluetooth password change, loading and saving
 * parameter files, and factory reset. Every user-facing string is read by XPath from
 * Global.xmlDocument. Confirmations use MessageBox and outcomes use Additional_Page.ShowMessage.
 * Several handlers check Global.Config.OnConnected so that device commands are only sent while a
 * link is up.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex;
using Norremex.Communication;
using Norremex.Converters;
using Norremex.Controls;
using Norremex.Meditate.MA1.Struct;
using Exception = System.Exception;
using InvalidOperationException = System.InvalidOperationException;
using ListBox = Norremex.Controls.ListBox;
using Microsoft.Win32;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Norremex.Meditate.MA1.Pages
{
	/// <summary>
	/// MenuMore_Page.xaml 的互動邏輯
	/// </summary>
	public partial class MenuMore_Page : Page
	{
		public MenuMore_Page()
		{
			this.InitializeComponent();
			Global.setBinding(this.SwVersion, TextBlock.TextProperty, Global.Informations, "SwVersion", BindingMode.OneWay, new ToVersionConverter("", 3));
			Global.setBinding(this.FwVersion, TextBlock.TextProperty, Global.Informations, "FwVersion", BindingMode.OneWay, new ToVersionConverter("", 3));
			// The firmware version and serial number panels are shown only while OnConnected is
			// true. Hidden is used rather than Collapsed, so the panels keep their layout space
			// when disconnected.
			Global.setBinding(this.FwVersionPanel, VisibilityProperty, Global.Config, "OnConnected", BindingMode.OneWay, new EqualConverter(true, Visibility.Visible, Visibility.Hidden));
			Global.setBinding(this.SerialNumber, TextBox.TextProperty, Global.Informations, "SerialNumber", BindingMode.OneWay, new ToSNConverter());
			Global.setBinding(this.SerialNumberPanel, VisibilityProperty, Global.Config, "OnConnected", BindingMode.OneWay, new EqualConverter(true, Visibility.Visible, Visibility.Hidden));

			// Locked is read once, at construction. Only in that case do the five lock panels
			// become enabled or disabled with the connection state. Changing Locked later has no
			// effect on this page instance.
			if (Global.Config.Locked)
			{
				Global.setBinding(this.LockPanel1, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
				Global.setBinding(this.LockPanel2, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
				Global.setBinding(this.LockPanel3, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
				Global.setBinding(this.LockPanel4, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
				Global.setBinding(this.LockPanel5, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
			}
		}

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			Log.ToConsole(LogMsgType.Incoming, "MenuMore_Page Loaded");
			Global.Informations.Page = GimbalPage.Home;
			// Selects the last entry of the MenuMore list each time the page loads. For example,
			// with four items this sets index 3.
			this.MenuMore.SelectedIndex = this.MenuMore.Items.Count - 1;
		}

		private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var cb = (System.Windows.Controls.ListBox)sender;
			// The sender's control name must exactly match a GimbalParam member name, or
			// Enum.Parse throws.
			var id = (GimbalParam)Enum.Parse(typeof(GimbalParam), cb.Name);
			if (Global.commProcess == null || !Global.Config.OnConnected)
			{
				return;
			}
			// The parameter update is sent only when the selected value already equals the
			// parameter's UIValue. When they differ, the handler returns without sending anything.
			if ((Double)cb.SelectedValue != Global.Informations.GetParamDataProperty(id).UIValue)
			{
				return;
			}
			Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + cb.Name + " : " + cb.SelectedValue);
			// UpdateParamData is passed only the id, so the value it sends comes from state held
			// for that id rather than from this control.
			Global.commProcess.UpdateParamData(id);
		}

		private void GyroCalibrateButton_Click(object sender, RoutedEventArgs e)
		{
			var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/GyroCalibration/Manual/Confirm/Message").InnerText;
			var result = MessageBox.Show(msg, "", MessageBoxButton.OKCancel, MessageBoxImage.Information);
			// Choosing Cancel aborts the calibration and nothing is sent. Choosing OK starts it
			// without a connection check.
			if (result == MessageBoxResult.Cancel)
			{
				return;
			}
			Global.commProcess.SendGyroCalibrate(Calibrate.Start);
		}

		private void CompassCalibrateButton_Click(object sender, RoutedEventArgs e)
		{
			var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/MagCalibration/Manual/Confirm/Message").InnerText;
			var result = MessageBox.Show(msg, "", MessageBoxButton.OKCancel, MessageBoxImage.Information);
			if (result == MessageBoxResult.Cancel)
			{
				return;
			}
			Global.commProcess.SendMagCalibrate(Calibrate.Start);
		}

		private void LevelCalibrateButton_Click(object sender, RoutedEventArgs e)
		{
			var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/LevelCalibration/Manual/Confirm/Message").InnerText;
			var result = MessageBox.Show(msg, "", MessageBoxButton.OKCancel, MessageBoxImage.Information);
			if (result == MessageBoxResult.Cancel)
			{
				return;
			}
			String buttonContent;
			// The boolean returned by SendLevelCalibrate picks either the Finish or the Failed
			// message and button strings for the result dialog.
			if (Global.commProcess.SendLevelCalibrate(Calibrate.Start))
			{
				msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/LevelCalibration/Manual/Finish/Message").InnerText;
				buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/LevelCalibration/Manual/Finish/Button").InnerText;
			}
			else
			{
				msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/LevelCalibration/Manual/Failed/Message").InnerText;
				buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/LevelCalibration/Manual/Failed/Button").InnerText;
			}
			Additional_Page.ShowMessage(msg, "", buttonContent);
		}

		private void BluetoothTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			this.BluetoothInit();
		}

		private void btnSetBTPW_Create_Click(object sender, RoutedEventArgs e)
		{
			String pw = this.pwEnterNew.Password;
			Int32 checkPW;
			// The new password must be exactly four characters, match the confirmation box, and
			// parse as an Int32. For example, "0042" passes and is sent as the number 42.
			if (pw.Length == 4 && pw.Equals(this.pwConfirm.Password) && Int32.TryParse(pw, out checkPW))
			{
				String msg = "";
				String buttonContent = "";

				var result = Global.commProcess.SetPassword(checkPW);
				if (result == true)
				{
					msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/ResetBTPW/Successed/Message").InnerText;
					buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/ResetBTPW/Successed/Button").InnerText;
				}
				else
				{
					msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/ResetBTPW/Failed/Message").InnerText;
					buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/ResetBTPW/Failed/Button").InnerText;
				}
				Additional_Page.ShowMessage(msg, "", buttonContent);
				// The password boxes are cleared after both success and failure, so the user must
				// type the password again for any retry.
				this.BluetoothInit();
			}
			else
			{
				// On invalid input, both password boxes keep their contents and only the error
				// text is shown.
				this.txtEnterFailed.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Empties both password boxes and collapses the error text. It runs when the Bluetooth tab
		/// loads and after each password attempt.
		/// </summary>
		private void BluetoothInit()
		{
			this.pwEnterNew.Password = "";
			this.pwConfirm.Password = "";
			this.txtEnterFailed.Visibility = Visibility.Collapsed;
		}

		private void LoadFileButton_Click(object sender, RoutedEventArgs e)
		{
				Log.ToConsole(LogMsgType.Normal, "btnParamLoad_Click");
				var dlg = new OpenFileDialog();
				dlg.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/ParamFilter").InnerText;
				if (dlg.ShowDialog() == true)
				{
					var fileName = dlg.FileName;
					var fs = File.OpenRead(fileName);
					var br = new BinaryReader(fs);
					// The whole file is read into memory in one call, with its length cast to int.
					var data = br.ReadBytes((int)fs.Length);
					br.Close();
					fs.Close();

					FileRecoveryState state = Global.RecoverDatas(DataType.ParamData, data);
					// FileFormatFailed is tested as a flag bit, so it wins whenever it is set.
					// UnSupportedVersion is tested by equality, so it is only reported when it is
					// the sole state.
					if ((state & FileRecoveryState.FileFormatFailed) != 0)
					{
						var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/FormatFailed/Message").InnerText;
						var buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/FormatFailed/Button").InnerText;
						Additional_Page.ShowMessage(msg, "", buttonContent);
						return;
					}
					else if (state == FileRecoveryState.UnSupportedVersion)
					{
						var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/VersionFailed/Message").InnerText;
						var buttonContent = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/VersionFailed/Button").InnerText;
						Additional_Page.ShowMessage(msg, "", buttonContent);
						return;
					}

					// By this point the file data has already been applied locally through
					// RecoverDatas. When offline, the handler stops here without a finish message.
					if (Global.commProcess == null || !Global.Config.OnConnected)
					{
						return;
					}

					// OSD parameters are pushed only if pushing the gimbal parameters reported
					// success.
					if (Global.commProcess.UpdateAllGimbalParamData())
					{
						Global.commProcess.UpdateAllOSDParamData();
					}
					// Both parameter sets are then requested back from the device, whether or not
					// the push succeeded. This refreshes local values with what the device
					// actually holds.
					Global.commProcess.AskAllGimbalParamData();
					Global.commProcess.AskAllOSDParamData();
					var message = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/Finish/Message").InnerText;
					var button = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Load/Finish/Button").InnerText;
					Additional_Page.ShowMessage(message, "", button);
				}
		}

		private void SaveFileButton_Click(object sender, RoutedEventArgs e)
		{
				Log.ToConsole(LogMsgType.Normal, "btnParamSave_Click");
				// While connected, fresh values are requested from the device before the backup is
				// built.
				if (Global.Config.OnConnected)
				{
					Global.commProcess.AskAllGimbalParamData();
					Global.commProcess.AskAllOSDParamData();
				}
				// The backup bytes are built before the dialog opens, so this work happens even if
				// the user cancels the save.
				var data = Global.BackupDatas(DataType.ParamData);
				var dlg = new SaveFileDialog();
				dlg.Filter = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/ParamFilter").InnerText;
				if (dlg.ShowDialog() == true)
				{
					var fileName = dlg.FileName;
					// File.Create truncates an existing file of the same name.
					var fs = File.Create(fileName);
					var bw = new BinaryWriter(fs);
					bw.Write(data);
					bw.Close();
					fs.Close();
					var msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Save/Finish/Message").InnerText;
					var button = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/File/Save/Finish/Button").InnerText;
					Additional_Page.ShowMessage(msg, "", button);
				}
		}

		private void DefalutButton_Click(object sender, RoutedEventArgs e)
		{
			string msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/Default/Confirm/Message").InnerText;
			var result = MessageBox.Show(msg, "", MessageBoxButton.OKCancel, MessageBoxImage.Information);
			if (result == MessageBoxResult.Cancel)
			{
				return;
			}
			// Local parameter data is cleared once the user confirms, even when no device is
			// connected.
			Global.Informations.ClearParamDatas();
			if (Global.commProcess == null || !Global.Config.OnConnected)
			{
				return;
			}
			// Both gimbal and OSD settings are factory-reset, then requested again so the local
			// copy shows the device's new defaults.
			Global.commProcess.SendGimbalFactoryReset();
			Global.commProcess.SendOSDFactoryReset();
			Global.commProcess.AskAllGimbalParamData();
			Global.commProcess.AskAllOSDParamData();
			msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/Default/Finish/Message").InnerText;
			var button = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/Default/Finish/Button").InnerText;
			Additional_Page.ShowMessage(msg, "", button);
		}
	}
}
