/*
 * Builds a device settings block by hand and loads it into the static RadioConfig, then loads a
 * clock record into RTC and prints what both hold. It then feeds synthetic signal readings along a
 * short northward track through a FortyLambda averager and prints each averaged point. Each Load
 * must run before its static properties are read, and InitRun must come before NewData.
 */
using System;
using System.Collections.Generic;
using Coyote_Chameleon;
using Evrafen.Averaging;
using Evrafen.Mapping;

namespace Example
{
    class Program
    {
        static void Main()
        {
            // A settings block as the device sends it: a skipped byte, the fitted bits, then
            // twelve bytes a receiver.
            var block = new List<byte> { 0, 0x01 };
            // Fitted byte 0x01 sets only bit 0, so receiver 0 (150 to 175 MHz in 25000 Hz steps)
            // prints as installed and receiver 1 (400 to 480 MHz) does not.
            AddReceiver(block, 6000, 7000, 6400);
            AddReceiver(block, 16000, 19200, 6400);
            RadioConfig.Load(block.ToArray(), (uint)block.Count);
            for (int i = 0; i < RadioConfig.Receivers.Length; i++)
            {
                Receiver rx = RadioConfig.Receivers[i];
                Console.WriteLine("Receiver {0}: installed {1}, step {2} Hz, {3} to {4} MHz",
                    i, rx.installed, rx.StepHz, rx.MinMHz, rx.MaxMHz);
            }

            // The seven bytes are taken in order as second, minute, hour, day, month, year and a
            // marker, so the print below shows them in a different order from how they arrive.
            RTC.Load(new byte[] { 30, 15, 9, 14, 12, 26, 0 }, 7);
            Console.WriteLine("Clock: {0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}",
                RTC.Day, RTC.Month, RTC.Year, RTC.Hour, RTC.Minute, RTC.Second);

            // About 111 m due north at 150 MHz: one sample kept each 2 m, three to a point.
            var averager = new FortyLambda();
            averager.InitRun(150.0, 3);
            var rssi = new List<double>();
            for (int i = 0; i < 100; i++)
            {
                rssi.Add(-70.0 + 10.0 * Math.Sin(i / 5.0));
            }
            var start = new Location { latitude = 45.0, longitude = -75.0 };
            var stop = new Location { latitude = 45.001, longitude = -75.0 };
            averager.NewData(start, stop, rssi);
            foreach (AveragedSample p in averager.OutputQ)
            {
                Console.WriteLine("{0:F6}, {1:F6}: mean {2:F1} dB, median {3:F1}, min {4:F1}, max {5:F1}, {6} samples",
                    p.Latitude, p.Longitude, p.Mean, p.Median, p.Min, p.Max, p.Samples);
            }
        }

        static void AddReceiver(List<byte> block, uint minCounts, uint maxCounts, ushort step)
        {
            // BitConverter uses the machine's byte order, and these four calls add 4 + 4 + 2 + 2
            // bytes, the twelve that Load reads for each receiver.
            block.AddRange(BitConverter.GetBytes(minCounts));
            block.AddRange(BitConverter.GetBytes(maxCounts));
            block.AddRange(BitConverter.GetBytes(step));
            // No flags are set.
            block.AddRange(BitConverter.GetBytes((ushort)0));
        }
    }
}
