namespace LanroVel.Devices.COM
{
    /// <summary>
    /// The CH340 driver's plug/unplug callback: positive for a device plugged in, negative for one
    /// pulled out.
    /// </summary>
    public delegate void CH341PT_NOTIFY_ROUTINE(int iDevIndexAndEvent);
}
