/*
 * Checks that FortyLambda turns readings spread evenly along a track into averaged points, grouped
 * by sample count or by distance, and that Save and Restore round trip typed values by key. Each
 * averaging test calls InitRun at 150 MHz, a wavelength of about 2 m, then NewData with the shared
 * Start, Stop and 100 readings, and reads the points from OutputQ.
 */
using System.Collections.Generic;
using System.Linq;
using Evrafen;
using Evrafen.Averaging;
using Evrafen.Mapping;
using Xunit;

namespace Tests
{
    public class EvrafenTests
    {
        // About 111.2 m due north.
        static readonly Location Start = new Location { latitude = 45.0, longitude = -75.0 };
        static readonly Location Stop = new Location { latitude = 45.001, longitude = -75.0 };

        [Fact]
        public void UniformModeAveragesThreeSamplesAPoint()
        {
            var averager = new FortyLambda();
            averager.InitRun(150.0, 3);
            // 55 samples are kept, one each 2 m wavelength, the first at index 1.
            averager.NewData(Start, Stop, Enumerable.Range(0, 100).Select(i => -50.0 - i).ToList());
            AveragedSample[] points = averager.OutputQ.Cast<AveragedSample>().ToArray();
            // 55 kept samples at three a point make 18 full groups; the 55th sample is left over
            // and makes no point.
            Assert.Equal(18, points.Length);
            // The first group holds samples 1, 3 and 5.
            AveragedSample p = points[0];
            // Sample 3 of 100 lies 0.001 * 3 / 100 degree north of Start, which gives latitude
            // 45.00003.
            Assert.Equal(45.00003, p.Latitude, 9);
            Assert.Equal(-75.0, p.Longitude, 9);
            // Samples 1, 3 and 5 hold -51, -53 and -55 dB. DbMean averages the dB values to -53,
            // while Mean averages in power: 10^-5.1, 10^-5.3 and 10^-5.5 average to 5.372e-6,
            // which is -52.698 dB.
            Assert.Equal(-53.0, p.DbMean, 9);
            Assert.Equal(-52.698254, p.Mean, 5);
            Assert.Equal(new[] { -53.0, -55.0, -51.0 }, new[] { p.Median, p.Min, p.Max });
            // StdDev divides by the count: deviations 2, 0 and -2 give sqrt(8 / 3) = 1.633.
            Assert.Equal(1.632993, p.StdDev, 5);
            Assert.Equal(3, p.Samples);

            // Calling InitRun again starts a new run, so an empty reading list leaves OutputQ
            // empty instead of keeping the earlier points.
            averager.InitRun(150.0, 3);
            averager.NewData(Start, Stop, new List<double>());
            Assert.Empty(averager.OutputQ);
        }

        [Fact]
        public void UncorrelatedModeAveragesTenWavelengthsAPoint()
        {
            var averager = new FortyLambda();
            // A double as the second argument selects ten wavelengths a point, about 20 m, so the
            // 111 m track yields five points.
            averager.InitRun(150.0, 10.0);
            averager.NewData(Start, Stop, Enumerable.Range(0, 100).Select(i => i % 2 == 0 ? -60.0 : -80.0).ToList());
            AveragedSample[] points = averager.OutputQ.Cast<AveragedSample>().ToArray();
            Assert.Equal(5, points.Length);
            foreach (AveragedSample p in points)
            {
                Assert.Equal(10, p.Samples);
                Assert.Equal(-70.0, p.DbMean, 9);
                // Each point holds five -60 and five -80 readings. The power mean (1e-6 + 1e-8) /
                // 2 = 5.05e-7 is -62.967 dB. The median is -60, the upper of the two middle values
                // rather than their average.
                Assert.Equal(-62.967086, p.Mean, 5);
                Assert.Equal(new[] { -60.0, -80.0, -60.0 }, new[] { p.Median, p.Min, p.Max });
                Assert.Equal(10.0, p.StdDev, 9);
            }
        }

        [Fact]
        public void SaveAndRestoreRoundTrip()
        {
            // Write is expected to return 0 on success.
            Assert.Equal(0, Save.Write("TestShort", (short)-12));
            Save.Write("TestUShort", (ushort)65000);
            Save.Write("TestUInt", 4000000000u);
            Save.Write("TestInt", -123456);
            Save.Write("TestString", "route 7");
            Save.Write("TestBool", true);
            Assert.Equal((short)-12, Restore.Read("TestShort", (short)0));
            Assert.Equal((ushort)65000, Restore.Read("TestUShort", (ushort)0));
            Assert.Equal(4000000000u, Restore.Read("TestUInt", 0u));
            Assert.Equal(-123456, Restore.Read("TestInt", 0));
            Assert.Equal("route 7", Restore.Read("TestString", ""));
            Assert.True(Restore.Read("TestBool", false));

            // A key that was never written returns the default passed in.
            Assert.Equal(42, Restore.Read("TestNeverWritten", 42));
        }
    }
}
