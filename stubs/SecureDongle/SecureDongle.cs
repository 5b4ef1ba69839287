// Stand-in for the dongle vendor's COM interop assembly: it emulates the device, so
// LicenseStore.ReadDongleSerial can run without one. The serial number of the emulated
// dongle comes from the environment variable SECUREDONGLE_SERIAL; when that variable does not
// hold a number, no dongle is attached and the call fails.
using System;

namespace SecureDongle
{
    public interface ISecureDonglecom
    {
        ulong SecureDongle(ushort function, ref ushort lpwFM, ref uint lpdwSeedCode, ref uint lpdwSN,
            ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, ref object buffer);
    }

    public class SecureDonglecomClass : ISecureDonglecom
    {
        public const string SerialVariable = "SECUREDONGLE_SERIAL";
        const ulong NotFound = 3;
        const ulong UnknownFunction = 1;

        public ulong SecureDongle(ushort function, ref ushort lpwFM, ref uint lpdwSeedCode, ref uint lpdwSN,
            ref ushort p1, ref ushort p2, ref ushort p3, ref ushort p4, ref object buffer)
        {
            if (function != 1)
            {
                return UnknownFunction;
            }
            uint serial;
            if (!UInt32.TryParse(Environment.GetEnvironmentVariable(SerialVariable), out serial))
            {
                return NotFound;
            }
            lpdwSN = serial;
            return 0;
        }
    }
}
