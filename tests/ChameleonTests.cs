/*
 * Checks the static RTC and RadioConfig parsers, the channel and frequency mapping of a loaded
 * Receiver, and the derived values on DataProcessor and GpsData. SettingsBlock builds a 26-byte
 * block, and each RadioConfig test loads its own block before reading, because the receivers are
 * shared state.
 */
using System;
using System.Collections.Generic;
using Coyote_Chameleon;
using Xunit;

namespace Tests
{
    // One class, since RTC and RadioConfig are static and xunit runs classes in parallel.
    public class ChameleonTests
    {
        // Receiver 0 steps 25000 Hz from 150 to 175 MHz; receiver 1 from 400 to 480 MHz.
        static byte[] SettingsBlock(byte fitted)
        {
            var block = new List<byte> { 0, fitted };
            block.AddRange(BitConverter.GetBytes(6000u));
            block.AddRange(BitConverter.GetBytes(7000u));
            block.AddRange(BitConverter.GetBytes((ushort)6400));
            // Flag words 0x11 and 0x22 differ between the two receivers, so the assertions can
            // tell which twelve bytes filled which receiver.
            block.AddRange(BitConverter.GetBytes((ushort)0x11));
            block.AddRange(BitConverter.GetBytes(16000u));
            block.AddRange(BitConverter.GetBytes(19200u));
            block.AddRange(BitConverter.GetBytes((ushort)6400));
            block.AddRange(BitConverter.GetBytes((ushort)0x22));
            return block.ToArray();
        }

        [Fact]
        public void RtcLoadReadsSevenFieldsInOrder()
        {
            // Distinct values 1 to 7 show which byte lands in which field.
            RTC.Load(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, 7);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 },
                new[] { RTC.Second, RTC.Minute, RTC.Hour, RTC.Day, RTC.Month, RTC.Year, RTC.Marker });
        }

        [Fact]
        public void RadioConfigLoadsBothReceivers()
        {
            // 26 bytes is the full block: 2 header bytes plus 12 for each of two receivers.
            RadioConfig.Load(SettingsBlock(0x03), 26);
            Receiver rx0 = RadioConfig.Receivers[0];
            Receiver rx1 = RadioConfig.Receivers[1];
            Assert.True(rx0.installed);
            Assert.True(rx1.installed);
            Assert.Equal(new uint[] { 6000, 7000, 6400, 0x11 }, new uint[] { rx0.MinCounts, rx0.MaxCounts, rx0.Step, rx0.Flags });
            Assert.Equal(new uint[] { 16000, 19200, 6400, 0x22 }, new uint[] { rx1.MinCounts, rx1.MaxCounts, rx1.Step, rx1.Flags });
            // The expected values put each count at 25000 Hz: 6000 counts is 150000000 Hz and 7000
            // counts is 175000000 Hz, and a Step of 6400 gives a StepHz of 25000.
            Assert.Equal(new uint[] { 25000, 150000000, 175000000 }, new[] { rx0.StepHz, rx0.MinHz, rx0.MaxHz });
            Assert.Equal(150.0, rx0.MinMHz);
            Assert.Equal(175.0, rx0.MaxMHz);
            Assert.Equal(480.0, rx1.MaxMHz);
        }

        [Fact]
        public void RadioConfigClearBitAndShortBlock()
        {
            RadioConfig.Load(SettingsBlock(0x02), 26);
            // Fitted byte 0x02 has bit 0 clear and bit 1 set.
            Assert.False(RadioConfig.Receivers[0].installed);
            Assert.True(RadioConfig.Receivers[1].installed);

            // Only receiver 0's two counts: parsing stops before its Step.
            RadioConfig.Load(SettingsBlock(0x03), 10);
            Receiver rx0 = RadioConfig.Receivers[0];
            Receiver rx1 = RadioConfig.Receivers[1];
            // Step, Flags and StepHz read 0 even though the previous Load in this test set them,
            // so Load is expected to clear both receivers before parsing. Receiver 1 also reads as
            // not installed although fitted bit 1 is set.
            Assert.Equal(new uint[] { 6000, 7000, 0, 0, 0 }, new uint[] { rx0.MinCounts, rx0.MaxCounts, rx0.Step, rx0.Flags, rx0.StepHz });
            Assert.False(rx1.installed);
            Assert.Equal(new uint[] { 0, 0, 0, 0 }, new uint[] { rx1.MinCounts, rx1.MaxCounts, rx1.Step, rx1.Flags });
        }

        [Fact]
        public void ChannelAndFrequencyInvert()
        {
            RadioConfig.Load(SettingsBlock(0x03), 26);
            Receiver rx = RadioConfig.Receivers[0];
            rx.Frequency = 150.1;
            // The channel is (150.1 - 150) / 0.025 = 4 steps above MinMHz, and CountToFrequency(4)
            // maps back, so the two calls invert each other.
            Assert.Equal(4u, rx.GetChannel());
            Assert.Equal(150.1, rx.CountToFrequency(4));
            rx.Frequency = 150.7;
            // 150.7 is 0.7 / 0.025 = 28 steps up.
            Assert.Equal(28u, rx.GetChannel());
            Assert.Equal(150.7, rx.CountToFrequency(28));
            rx.ListFrequency[2] = 151.325;
            // GetListChannel applies the same mapping to a ListFrequency entry: (151.325 - 150) /
            // 0.025 = 53.
            Assert.Equal(53u, rx.GetListChannel(2));
        }

        [Fact]
        public void DataProcessorMHzSetsHz()
        {
            var p = new DataProcessor();
            p.MHz = 146.52;
            // Setting MHz is expected to set Hz to MHz times 1000000, so 146.52 gives 146520000.
            Assert.Equal(146520000, p.Hz);
        }

        [Fact]
        public void GpsFixSetsLocks()
        {
            var gps = new GpsData();
            gps.Fix = 0x02;
            // Fix 0x02 is expected to mean a 3D lock and 0x01 a 2D lock, and each value clears the
            // other flag.
            Assert.True(gps.Lock3D);
            Assert.False(gps.Lock2D);
            gps.Fix = 0x01;
            Assert.False(gps.Lock3D);
            Assert.True(gps.Lock2D);
        }
    }
}
