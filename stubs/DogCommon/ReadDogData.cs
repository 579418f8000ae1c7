// Stand-in for the hardware dongle library dogcommon.dll (namespace OperateDog.dogcommon), an
// outside library that reads the licence dongle plugged into the server. There is no dongle on
// this machine and none is faked: reading it always fails, so the licensed client count is never
// read (the check stays in force).
using System;

namespace OperateDog.dogcommon
{
    public class ReadDogData
    {
        /// <summary>Number of client computers the dongle licenses; only set by a dongle read.</summary>
        public static int OrderSnmpNum;

        /// <summary>Reads the dongle; throws because no dongle is found.</summary>
        public ReadDogData()
        {
            throw new InvalidOperationException("No dongle found.");
        }
    }
}
