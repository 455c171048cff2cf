/*
 * Thins an RSSI stream by distance travelled and reduces groups of readings to summary points.
 * InitRun picks uniform or uncorrelated grouping and derives the wavelength from the frequency; it
 * must run before NewData, because it sets Lambda and clears the three queues. NewData spreads one
 * segment's readings along a straight line and keeps about one per wavelength in InputQ, then
 * ProcessData moves them into LambdaQ until the chosen grouping rule fires. OutputPoint then
 * drains LambdaQ into an AveragedSample that callers take from OutputQ. CurrentDistance and the
 * partly filled LambdaQ carry over between NewData calls.
 */
using System;
using System.Collections.Generic;
using Evrafen.Mapping;
using System.Collections;

namespace Evrafen.Averaging
{
    public class FortyLambda
    {
        public const int AT_NONE = 0;
        public const int AT_UNIFORM = 1;
        public const int AT_UNCORRELATED = 2;

        private Queue InputQ = new Queue();
        private Queue LambdaQ = new Queue();
        public Queue OutputQ = new Queue();

        private double mhz;
        private double Lambda;
        public int AverageType = AT_NONE;

        private int SamplesPerOutputPoint;
        private int CurrentSamples;

        private double LambdasPerOutputPoint;
        private double MinimumDistance;
        private double CurrentDistance;

        bool FirstPosition = true;
        bool FirstPoint = true;
        bool Ready = true;

        AveragedSample AvgSample;
        double[] SortedData;

        /// <summary>
        /// Implemented AT_UNIFORM
        /// </summary>
        public void InitRun(double mhz, int samples_per_output_point)
        {
            AverageType = AT_UNIFORM;
            SamplesPerOutputPoint = samples_per_output_point;
            InitRun(mhz);
        }
        /// <summary>
        /// Implemented AT_UNCORRELATED
        /// </summary>
        public void InitRun(double mhz, double lambdas_per_output_point)
        {
            AverageType = AT_UNCORRELATED;
            LambdasPerOutputPoint = lambdas_per_output_point;
            InitRun(mhz);
        }
        private void InitRun(double mhz)
        {
            // Wavelength in metres from the frequency in MHz, e.g. 150 MHz gives 300000000 /
            // 150000000 = 2 m.
            Lambda = 300000000.0 / (mhz * 1000000.0);
            switch (AverageType)
            {
                case AT_UNCORRELATED:
                    // A threshold of, say, 40 wavelengths at 2 m is 80 m, so a point is emitted
                    // once 40 samples are queued.
                    MinimumDistance = LambdasPerOutputPoint * Lambda;
                    break;
                case AT_UNIFORM:
                    CurrentSamples = 0;
                    break;
            }
            FirstPosition = true;
            FirstPoint = true;
            Ready = true;
            CurrentDistance = 0.0;
            InputQ.Clear();
            LambdaQ.Clear();
            OutputQ.Clear();

        }

        /// <summary>
        /// Each call is a new straight line
        /// </summary>
        public void NewData(Location start, Location stop, List<double> rssi)
        {
            // Determine segment heading
            double lat = stop.latitude - start.latitude;
            double lon = stop.longitude - start.longitude;
            int count = rssi.Count;
            Distance d = new Distance(start.latitude, start.longitude, stop.latitude, stop.longitude);
            // Each reading advances the travelled distance by an equal share of the segment
            // length.
            double delta_m = d.Meters / count;
            // Assume an equal number of RSSI as Locations
            Sample s=null;
            for (int i = 0; i < rssi.Count; i++)
            {
                s = new Sample();
                s.rssi = rssi[i];
                // Position moves linearly from start, so reading 0 sits at start and the last one
                // is one step short of stop.
                s.location.latitude = start.latitude + (i * lat / count);
                s.location.longitude = start.longitude + (i * lon / count);
                CurrentDistance += delta_m;
                // Keeps one reading per wavelength crossed: with Lambda 2 m and 0.5 m per reading
                // the total reaches 2.5 at the fifth reading, which is queued, leaving 0.5, and
                // then every fourth reading after it is queued.
                if (CurrentDistance > Lambda)
                {
                    InputQ.Enqueue(s);
                    CurrentDistance -= Lambda;
                }
            }
            // Runs even when the list is empty, in which case the loop adds nothing and no point
            // is produced.
            ProcessData();
        }

        /// <summary>
        /// Enqueue the averaged data into the output Queue
        /// </summary>
        void ProcessData()
        {
            Sample s = null;
            bool do_the_output = false;
            while (InputQ.Count > 0)
            {
                s = (Sample)InputQ.Dequeue();
                // With AT_NONE neither case runs, so the dequeued samples are dropped and nothing
                // is output.
                switch (AverageType)
                {
                    case AT_UNIFORM:
                        do_the_output = ProcessUniformSample(s);
                        break;
                    case AT_UNCORRELATED:
                        do_the_output = ProcessUncorrelatedSample(s);
                        break;

                }
                if (do_the_output)
                    OutputPoint();
            }
        }
        /// <summary>
        /// Call Output after data is processed
        /// </summary>
        bool ProcessUniformSample(Sample s)
        {
            bool r = false;
            LambdaQ.Enqueue(s);
            CurrentSamples++;
            // Fires after every SamplesPerOutputPoint queued samples and restarts the count; a
            // setting of 1 or less fires on every sample.
            if (CurrentSamples >= SamplesPerOutputPoint)
            {
                CurrentSamples = 0;
                r = true;
            }
            return r;
        }
        bool ProcessUncorrelatedSample(Sample s)
        {
            LambdaQ.Enqueue(s);
            // Each queued sample stands for one wavelength travelled.
            return LambdaQ.Count * Lambda >= MinimumDistance;
        }
        void OutputPoint()
        {
            if (LambdaQ.Count == 0)
                return;

            Sample s = null;
            
            AvgSample = new AveragedSample();

            SortedData = new double[LambdaQ.Count];

            int count = LambdaQ.Count;
            for (int i = 0; i < count; i++)
            {
                s = (Sample)LambdaQ.Dequeue();
                // The point takes the position of the middle reading, index 20 when 40 are queued.
                if (i == count / 2)
                {
                    AvgSample.Latitude = s.location.latitude;
                    AvgSample.Longitude = s.location.longitude;
                }
                SortedData[i] = s.rssi;
            }
            AvgSample.Samples = count;

            // Must run after SortedData is filled and before enqueuing, since it fills the
            // remaining fields of AvgSample.
            ProcessOutputPoint();

            OutputQ.Enqueue(AvgSample);

        }
        void ProcessOutputPoint()
        {
            // Sorting puts the minimum and maximum at the ends; the median is the element at index
            // Length / 2, the upper of the two middle values when the count is even.
            System.Array.Sort(SortedData);

            Calculate(SortedData, SortedData.Length);

            AvgSample.Median = SortedData[SortedData.Length / 2];
            AvgSample.Min = SortedData[0];
            AvgSample.Max = SortedData[SortedData.Length - 1];

        }
        private void Calculate(double[] num, int length)
        {
            double Linear = 0.0;
            double sumOfSquares = 0.0;
            double sum = 0.0;
            double meanOfSquares = 0.0;

            for (int i = 0; i < length; i++)
            {
                // Each dB value is converted to linear power before averaging: 0 dB and 10 dB give
                // 1 and 10, which average to 5.5, about 7.40 dB, while DbMean is 5.
                Linear += System.Math.Pow(10.0, (num[i] / 10.0));
                sum += num[i];
                sumOfSquares += num[i] * num[i];
            }
            AvgSample.DbMean = sum / length;
            meanOfSquares = sumOfSquares / length;
            // Square root of the mean of squares minus the squared mean.
            AvgSample.StdDev = System.Math.Sqrt(meanOfSquares - (AvgSample.DbMean * AvgSample.DbMean));
            Linear /= length;
            AvgSample.Mean = 10.0 * System.Math.Log10(Linear);
        }
    }
}
