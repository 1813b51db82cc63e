// Stand-in for the ASCOM Platform's ASCOM.DeviceInterface: only the shutter states that the project reads.
namespace ASCOM.DeviceInterface
{
    public enum ShutterState
    {
        shutterOpen = 0,
        shutterClosed = 1,
        shutterOpening = 2,
        shutterClosing = 3,
        shutterError = 4
    }
}
