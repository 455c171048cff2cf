using System;

namespace Coyote_Chameleon
{
    public class Receiver
    {
        public bool installed = false;
        public double MinMHz;
        public double MaxMHz;
        public UInt32 MinHz;
        public UInt32 MaxHz;
        public UInt32 StepHz;
        public UInt32 MinCounts;
        public UInt32 MaxCounts;
        public UInt16 Step;
        public UInt16 Flags;
        public double Frequency;
        public double[] ListFrequency = new double[10];
        public Receiver() { }
        public void Update()
        {
            // Step is in 1/256 kHz units; Step 6400 gives 6400000 / 256 = 25000 Hz.
            StepHz = (UInt32)(Step * 1000) / 256;
            // Counts are in step units, so 6000 counts at 25000 Hz give 150000000 Hz, 150 MHz.
            MinHz = MinCounts * StepHz;
            MaxHz = MaxCounts * StepHz;
            MinMHz = MinHz / 1000000.0;
            MaxMHz = MaxHz / 1000000.0;
        }
        public UInt32 GetChannel()
        {
            // A Frequency below MinMHz makes a negative value before the unsigned cast.
            // Rounded to the nearest Hz, since 150.1 - 150.0 in doubles is just under 0.1 and
            // would otherwise truncate one channel low.
            UInt32 offsetHz = (UInt32)Math.Round((Frequency - MinMHz) * 1000000);
            return offsetHz / StepHz;
        }
        public UInt32 GetListChannel(int index)
        {
            UInt32 offsetHz = (UInt32)Math.Round((ListFrequency[index] - MinMHz) * 1000000);
            return offsetHz / StepHz;
        }
        public double CountToFrequency(UInt16 count)
        {
            // Inverse of GetChannel: count 4 at 25000 Hz above 150 MHz gives 150.1 MHz.
            return (count * StepHz + MinHz) / 1000000.0;
        }

    }
}
