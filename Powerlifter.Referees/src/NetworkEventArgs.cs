namespace Powerlifter.Referees
{
    /// <summary>
    /// Triple-device status event handler.
    /// </summary>
    public delegate void DeviceStatusEventHandler(object sender, DeviceStatusEventArgs e);

    /// <summary>
    /// Referee event handler.
    /// </summary>
    public delegate void RefereeEventHandler(object sender, RefereeEventArgs e);
}
