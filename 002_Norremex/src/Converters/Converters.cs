/*
 * WPF binding converters that map a bound value to a display value, such as a visibility, a text
 * or a number. Each one converts in one direction only, except DirToBoolConverter, and ConvertBack
 * throws NotSupportedException. The numeric converters share EqualConverter.IsNumber, so a null, a
 * string or an enum counts as "not a number". Those values are then handled per converter:
 * outOfRange, UnsetValue, null or false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Norremex.Converters
{
    #region EqualConverter

    /// <summary>
    /// The bound value equal to Value gives Equal, else NotEqual. Numbers compare as numbers, so
    /// the int 1 and the double 1.0 are equal.
    /// </summary>
    public class EqualConverter : IValueConverter
    {
        readonly object value;
        readonly object equal;
        readonly object notEqual;

        /// <summary>
        /// By default an equal value shows the target and any other value collapses it.
        /// </summary>
        public EqualConverter(object value) : this(value, Visibility.Visible, Visibility.Collapsed)
        {
        }

        public EqualConverter(object value, object equal, object notEqual)
        {
            this.value = value;
            this.equal = equal;
            this.notEqual = notEqual;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An enum is not a number here, so a bound enum compared with an int goes through
            // Equals and is unequal. A byte 3 and a double 3.0, by contrast, are equal.
            bool isEqual = IsNumber(value) && IsNumber(this.value)
                ? System.Convert.ToDouble(value) == System.Convert.ToDouble(this.value)
                : Equals(value, this.value);
            return isEqual ? equal : notEqual;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool IsNumber(object value)
        {
            return value is double || value is float || value is decimal || value is long || value is ulong
                || value is int || value is uint || value is short || value is ushort || value is byte || value is sbyte;
        }
    }

    #endregion

    #region ComparedConverter

    /// <summary>
    /// A value within [minimum, maximum] gives inRange, else outOfRange.
    /// </summary>
    public class ComparedConverter : IValueConverter
    {
        readonly double minimum;
        readonly double maximum;
        readonly object inRange;
        readonly object outOfRange;

        /// <summary>
        /// Note the parameter order: minimum, the two results, then maximum.
        /// </summary>
        public ComparedConverter(double minimum, object inRange, object outOfRange, double maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
            this.inRange = inRange;
            this.outOfRange = outOfRange;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-numeric value always counts as out of range.
            if (!EqualConverter.IsNumber(value))
                return outOfRange;
            double v = System.Convert.ToDouble(value);
            // Both ends are inclusive.
            return v >= minimum && v <= maximum ? inRange : outOfRange;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region ToVersionConverter

    /// <summary>
    /// An int[] version as the prefix and its first count fields joined with dots ("V1.0.74").
    /// </summary>
    public class ToVersionConverter : IValueConverter
    {
        readonly string prefix;
        readonly int count;

        public ToVersionConverter(string prefix, int count)
        {
            this.prefix = prefix;
            this.count = count;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int[] version = value as int[];
            if (version == null)
                return "";
            // Take stops at the array's end. For example, with prefix "V" and count 2, {1,0,74}
            // gives "V1.0", and count 5 gives "V1.0.74".
            return prefix + string.Join(".", version.Take(count));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region SwitchConverter

    /// <summary>
    /// An index to the element at that index; an index with no element gives no content.
    /// </summary>
    public class SwitchConverter : IValueConverter
    {
        readonly object[] items;

        public SwitchConverter(object[] items)
        {
            this.items = items;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int is accepted. A byte, long or double index gives null.
            if (!(value is int))
                return null;
            int index = (int)value;
            // For example, -1 or the array length gives null.
            return index >= 0 && index < items.Length ? items[index] : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region ToSNConverter

    /// <summary>
    /// The serial number bytes as text, two hex digits a byte.
    /// </summary>
    public class ToSNConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            byte[] serialNumber = value as byte[];
            if (serialNumber == null)
                return "";
            // Uppercase digits with no separator, so {0x0A, 0xFF} gives "0AFF".
            return string.Concat(serialNumber.Select(b => b.ToString("X2")));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region MULConverter

    /// <summary>
    /// The product of the bound values as numbers.
    /// </summary>
    public class MULConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With no values the product is 1.
            double product = 1;
            foreach (object value in values)
            {
                // Any non-number, such as UnsetValue while the bindings are still resolving, makes
                // the whole result UnsetValue, so the target falls back to its own value.
                if (!EqualConverter.IsNumber(value))
                    return DependencyProperty.UnsetValue;
                product *= System.Convert.ToDouble(value);
            }
            return product;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region DeadBandConverter

    /// <summary>
    /// A raw channel value inside ±deadBand gives 0; outside, its distance past the dead band
    /// divided by scale.
    /// </summary>
    public class DeadBandConverter : IValueConverter
    {
        readonly double deadBand;
        readonly double scale;

        public DeadBandConverter(double deadBand, double scale)
        {
            this.deadBand = deadBand;
            this.scale = scale;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!EqualConverter.IsNumber(value))
                return DependencyProperty.UnsetValue;
            double v = System.Convert.ToDouble(value);
            // The band is inclusive. With deadBand 10 and scale 2, a value of 5 gives 0.
            if (Math.Abs(v) <= deadBand)
                return 0.0;
            // The result starts from 0 at the band's edge, so there is no jump. For example, 30
            // gives (30 - 10) / 2 = 10, and -30 gives (-30 + 10) / 2 = -10.
            return (v - Math.Sign(v) * deadBand) / scale;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    #region DirToBoolConverter

    /// <summary>
    /// Direction -1 is checked, 1 unchecked, and back.
    /// </summary>
    public class DirToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any number other than -1, and any non-number, gives false.
            return EqualConverter.IsNumber(value) && System.Convert.ToDouble(value) == -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result is always a double, -1.0 or 1.0.
            return Equals(value, true) ? -1.0 : 1.0;
        }
    }

    #endregion
}
