using System;

namespace Example
{
    /// <summary>
    /// Does the phone's part in starting the app: hands SpeedUp.App and its first page to the device.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            PhoneStandIn.Device.Run(() => new SpeedUp.App(), "/MainPage.xaml", Console.In, Console.Out);
        }
    }
}
