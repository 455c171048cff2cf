/*
 * Holds one GPS report: date, time, position, altitude, speed and two status bytes. Assigning Fix
 * decodes two lock flags from it, so Lock3D and Lock2D only stay current when status is written
 * through Fix.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using Evrafen.Mapping;
using Evrafen.Averaging;

namespace Coyote_Chameleon
{
    public class GpsData
    {
        public int Month;
        public int Day;
        public int Year;
        public int Hour;
        public int Minute;
        public int Second;
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public double Speed;
        public bool Lock3D = false;
        public bool Lock2D = false;

        private byte _Fix;
        public byte Flags;
        public byte Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;

                // Bit 0x02 means a 3D lock and bit 0x01 a 2D lock; they are tested separately, so
                // Fix 0x03 sets both and 0x00 clears both.
                if ((_Fix & 0x02) > 0)
                {
                    Lock3D = true;
                }
                else
                {
                    Lock3D = false;
                }
                if ((_Fix & 0x01) > 0)
                {
                    Lock2D = true;
                }
                else
                {
                    Lock2D = false;
                }
            }
        }
    }
}
