namespace Norremex.Meditate.MA1.Struct
{
    /// <summary>
    /// A value read from the device (radio, calibration, flight data); the same map as Property.
    /// </summary>
    public class RadioProperty : Property
    {
        public RadioProperty(short minValue, short maxValue, short defaultValue, double zoom, double offset) :
                base(minValue, maxValue, defaultValue, zoom, (short)offset)
        {
        }
    }
}
