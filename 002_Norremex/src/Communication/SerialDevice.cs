namespace Norremex.Communication
{
    /// <summary>
    /// A serial port found by Communicator.findSerialDevices.
    /// </summary>
    public class SerialDevice
    {
        public string PortName { get; set; }
    }
}
