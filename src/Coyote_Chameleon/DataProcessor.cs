/*
 * Holds one receiver channel's tuning, processing settings and a 4096-entry RSSI buffer, kept in
 * both short and double form.
 */
namespace Coyote_Chameleon
{
    public class DataProcessor
    {
        public byte Rx;
        public byte Channel;
        public long Hz;
        private double _MHz;
        public double MHz
        {
            get { return _MHz; }
            // Setting MHz keeps Hz in step, e.g. 150.5 becomes 150500000, with any fraction of a
            // hertz dropped by the cast; assigning Hz directly leaves MHz unchanged.
            set { _MHz = value; Hz = (long)(MHz * 1000000.0); }
        }

        public byte ProcessingType;
        public double ResDist;
        public short Samples;

        public short[] Rssi = new short[4096];
        public double[] RssiDouble = new double[4096];
    }
}
