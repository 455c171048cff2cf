/*
 * Sample is one RSSI reading at an interpolated position; AveragedSample is the summary
 * FortyLambda builds from a group of them, with its position taken from the group's middle
 * reading.
 */
namespace Evrafen.Averaging
{
    public class Sample
    {
        public double rssi;
        public Evrafen.Mapping.Location location = new Evrafen.Mapping.Location();
    }
    public class AveragedSample
    {
        public double Latitude;
        public double Longitude;
        /// <summary>
        /// Averaged in linear power and converted back to dB, so it is at or above DbMean when
        /// readings spread out.
        /// </summary>
        public double Mean;
        public double DbMean;
        public double Median;
        public double Min;
        public double Max;
        public double StdDev;
        /// <summary>
        /// How many samples the point averages.
        /// </summary>
        public int Samples;
    }
}
