/*
 * A bindable parameter that holds a raw short value and a scaled double view of it for the UI.
 * UIValue is (Value - offset) / zoom. Setting UIValue stores value * zoom + offset, cast to short.
 * Both setters raise PropertyChanged for Value and UIValue, so bindings to either name refresh
 * together. Clear restores one of several defaults, chosen by an index.
 */
using System;
using System.ComponentModel;

namespace Norremex.Meditate.MA1.Struct
{
    public class Property : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private short value;
        /// <summary>
        /// The array is kept as passed, not copied. defaultIdx starts at 0 and must stay within it.
        /// </summary>
        public readonly short[] defaultValue; 
        private int defaultIdx;

        public readonly short minValue;
        public readonly short maxValue;
        public readonly double zoom;
        public readonly short offset;

        public Property(short minValue, short maxValue, short defaultValue, double zoom, short offset) :
                this(minValue, maxValue, new short[] { defaultValue }, zoom, offset)
        {
        }

        public Property(short minValue, short maxValue, short[] defaultValue, double zoom, short offset)
        {
            // An empty defaultValue array throws here.
            this.value = defaultValue[0];
            this.defaultValue = defaultValue;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.zoom = zoom;
            this.offset = offset;
        }

        public short Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                    PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));
                }
            }
        }

        public double UIValue
        {
            get
            {
                // Example: value 1500, offset 1000, zoom 10 gives 50.0.
                return (this.value - this.offset) / this.zoom;
            }
            set
            {
                // Example: 50.57 * 10 + 1000 = 1505.7, which the cast truncates to 1505. No
                // clamping to minValue or maxValue is done.
                this.value = (short)(value * zoom + offset);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                    PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));
                }
            }
        }

        public double UIMaxValue
        {
            get
            {
                // With a negative zoom the raw bounds swap ends. Example: min -100, max 100,
                // offset 0, zoom -1 gives a UIMaxValue of 100, taken from minValue.
                return ((zoom >= 0 ? maxValue : minValue) - offset) / zoom;
            }
        }

        public double UIMinValue
        {
            get
            {
                return ((zoom >= 0 ? minValue : maxValue) - offset) / zoom;
            }
        }

        public void SetDefaultIdx(int defaultIdx)
        {
            this.defaultIdx = defaultIdx;
        }

        public void Clear()
        {
            // Goes through the Value setter, so change notifications fire. A defaultIdx outside
            // the array throws.
            this.Value = defaultValue[defaultIdx];
        }

        public bool Equals(Property p)
        {
            if (p == null)
            {
                return false;
            }
            // Compares only the raw Value, ignoring range, zoom and offset. This is an overload,
            // not an override of Object.Equals.
            return this.Value.Equals(p.Value);
        }
    }
}
