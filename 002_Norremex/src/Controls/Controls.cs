/*
 * Custom WPF controls for the settings UI, mostly small subclasses that add one property or
 * behaviour. The Slider base carries display-only dependency properties and a bubbling
 * UserValueChanged event. Only SliderModify raises that event, after a drag or a step, while
 * SliderShow is a readout the user cannot move. FlagLabel dims itself outside a value band and
 * NumericBox clamps typed numbers when focus leaves. The selectors read their selected value from
 * each item's Tag or Value, and FloatingBox collapses while closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Norremex.Controls
{
    #region Slider

    /// <summary>
    /// A slider that also shows its display value (UIValue), range texts and unit.
    /// </summary>
    public class Slider : System.Windows.Controls.Slider
    {
        /// <summary>
        /// UIValue is only shown. It is separate from the inherited Value, so the displayed number
        /// can differ from the slider position.
        /// </summary>
        public static readonly DependencyProperty UIValueProperty =
            DependencyProperty.Register("UIValue", typeof(double), typeof(Slider), new PropertyMetadata(0.0));
        public static readonly DependencyProperty BottomLeftTextProperty =
            DependencyProperty.Register("BottomLeftText", typeof(string), typeof(Slider), new PropertyMetadata(""));
        public static readonly DependencyProperty BottomRightTextProperty =
            DependencyProperty.Register("BottomRightText", typeof(string), typeof(Slider), new PropertyMetadata(""));
        public static readonly DependencyProperty BehindUIValueTextProperty =
            DependencyProperty.Register("BehindUIValueText", typeof(string), typeof(Slider), new PropertyMetadata(""));

        /// <summary>
        /// Raised when the user, not a binding, has changed the value.
        /// </summary>
        public static readonly RoutedEvent UserValueChangedEvent =
            EventManager.RegisterRoutedEvent("UserValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Slider));

        public double UIValue
        {
            get { return (double)GetValue(UIValueProperty); }
            set { SetValue(UIValueProperty, value); }
        }

        public string BottomLeftText
        {
            get { return (string)GetValue(BottomLeftTextProperty); }
            set { SetValue(BottomLeftTextProperty, value); }
        }

        public string BottomRightText
        {
            get { return (string)GetValue(BottomRightTextProperty); }
            set { SetValue(BottomRightTextProperty, value); }
        }

        public string BehindUIValueText
        {
            get { return (string)GetValue(BehindUIValueTextProperty); }
            set { SetValue(BehindUIValueTextProperty, value); }
        }

        /// <summary>
        /// The event bubbles, so a parent can handle it for every slider inside it.
        /// </summary>
        public event RoutedEventHandler UserValueChanged
        {
            add { AddHandler(UserValueChangedEvent, value); }
            remove { RemoveHandler(UserValueChangedEvent, value); }
        }

        protected void RaiseUserValueChanged()
        {
            RaiseEvent(new RoutedEventArgs(UserValueChangedEvent, this));
        }
    }

    /// <summary>
    /// Read-only display of a live channel.
    /// </summary>
    public class SliderShow : Slider
    {
        public SliderShow()
        {
            // It ignores mouse hits and takes no focus, so neither mouse nor keyboard can move it.
            IsHitTestVisible = false;
            Focusable = false;
        }

        /// <summary>
        /// The function has a direction parameter ("&lt;Name&gt;Dir") that the shown value follows.
        /// </summary>
        public bool HasDirection { get; set; }
    }

    /// <summary>
    /// The user's slider: raises UserValueChanged when a drag or a step ends.
    /// </summary>
    public class SliderModify : Slider
    {
        /// <summary>
        /// Each override calls the base first, so Value has already changed when the event fires.
        /// Only the end of a drag raises the event, not each move during it, and changes made
        /// through bindings never raise it.
        /// </summary>
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            RaiseUserValueChanged();
        }

        protected override void OnIncreaseLarge()
        {
            base.OnIncreaseLarge();
            RaiseUserValueChanged();
        }

        protected override void OnDecreaseLarge()
        {
            base.OnDecreaseLarge();
            RaiseUserValueChanged();
        }

        /// <summary>
        /// The small and large steps come from arrow keys, Page Up/Down and clicks on the track.
        /// </summary>
        protected override void OnIncreaseSmall()
        {
            base.OnIncreaseSmall();
            RaiseUserValueChanged();
        }

        protected override void OnDecreaseSmall()
        {
            base.OnDecreaseSmall();
            RaiseUserValueChanged();
        }
    }

    #endregion

    #region FlagLabel

    /// <summary>
    /// Shows as lit while Value lies within [Minimum, Maximum].
    /// </summary>
    public class FlagLabel : System.Windows.Controls.Label
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(FlagLabel), new PropertyMetadata(0.0, OnBandChanged));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// The function's name, e.g. "Mode".
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Both default to 0, so the label is lit at Value 0 until a band is set.
        /// </summary>
        double minimum, maximum;

        public double Minimum
        {
            get { return minimum; }
            // Each setter recomputes the state, so it does not matter whether Minimum or Maximum
            // is set first.
            set { minimum = value; UpdateLit(); }
        }

        public double Maximum
        {
            get { return maximum; }
            set { maximum = value; UpdateLit(); }
        }

        static void OnBandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FlagLabel)d).UpdateLit();
        }

        void UpdateLit()
        {
            // Dimmed means 0.3 opacity. For example, with Minimum 2 and Maximum 4, a Value of 3
            // gives 1.0, while 5 gives 0.3.
            Opacity = Value >= minimum && Value <= maximum ? 1.0 : 0.3;
        }
    }

    #endregion

    #region NumericBox

    /// <summary>
    /// A text box for a number within [Minimum, Maximum].
    /// </summary>
    public class NumericBox : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// Both are plain properties that default to 0, so leaving both unset clamps every number
        /// to 0.
        /// </summary>
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            decimal value;
            // Clamping happens before the focus moves on. For example, with 0 to 100, "150"
            // becomes "100", while text that does not parse is left unchanged.
            if (decimal.TryParse(Text, out value))
                Text = Math.Min(Maximum, Math.Max(Minimum, value)).ToString();
            base.OnPreviewLostKeyboardFocus(e);
        }
    }

    #endregion

    #region Selectors

    /// <summary>
    /// Items are ComboBoxItems whose Tag holds the value as a double.
    /// </summary>
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        public static readonly DependencyProperty OnWarningProperty =
            DependencyProperty.Register("OnWarning", typeof(bool), typeof(ComboBox), new PropertyMetadata(false, OnWarningChanged));

        public ComboBox()
        {
            // SelectedValue becomes the chosen item's Tag.
            SelectedValuePath = "Tag";
        }

        public bool OnWarning
        {
            get { return (bool)GetValue(OnWarningProperty); }
            set { SetValue(OnWarningProperty, value); }
        }

        static void OnWarningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)d;
            // Clearing the local value brings back the border from the style or template instead
            // of fixing a colour.
            if ((bool)e.NewValue)
                comboBox.BorderBrush = Brushes.Red;
            else
                comboBox.ClearValue(BorderBrushProperty);
        }
    }

    /// <summary>
    /// Items are ListBoxItems carrying their Value.
    /// </summary>
    public class ListBox : System.Windows.Controls.ListBox
    {
        public ListBox()
        {
            // SelectedValue comes from the Value property of the chosen ListBoxItem.
            SelectedValuePath = "Value";
        }
    }

    public class ListBoxItem : System.Windows.Controls.ListBoxItem
    {
        /// <summary>
        /// This is a plain CLR property, read through SelectedValuePath.
        /// </summary>
        public double Value { get; set; }
    }

    /// <summary>
    /// A list whose items stand in one uniform row.
    /// </summary>
    public class UniformListBox : ListBox
    {
        public UniformListBox()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(UniformGrid));
            // With one row, UniformGrid gives every item an equal-width column.
            panel.SetValue(UniformGrid.RowsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    #endregion

    #region Buttons

    public class Button : System.Windows.Controls.Button
    {
    }

    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }

    #endregion

    #region FloatingBox

    /// <summary>
    /// Shows its content while open.
    /// </summary>
    public class FloatingBox : System.Windows.Controls.ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(FloatingBox), new PropertyMetadata(false, OnIsOpenChanged));

        public FloatingBox()
        {
            // It starts collapsed to match IsOpen's default of false, because the change callback
            // does not run for the default value.
            Visibility = Visibility.Collapsed;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FloatingBox)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    #endregion
}
