using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace LMView.Class
{
    /// <summary>Statistics of one channel of a batch: over the whole batch, its F0 rows or its hold period.</summary>
    class ChannelStatistics
    {
        internal int channelIndex;
        internal double minVal = double.NaN, maxVal = double.NaN, average = double.NaN, stdDev = double.NaN, mkt = double.NaN;
        internal long minValueTime, maxValueTime, holdStartTime, holdStopTime;
        internal double[] f0Values = new double[0];

        public double getMinVal() { return minVal; }
        public double getMaxVal() { return maxVal; }
        public double getAverage() { return average; }
        public double getStdDev() { return stdDev; }
        public long getMinValueTime() { return minValueTime; }
        public long getMaxValueTime() { return maxValueTime; }

        /// <summary>The channel's column in the batch table, from 1.</summary>
        public int getChannelIndex() { return channelIndex; }

        /// <summary>The accumulated F0 after each row, from the row F0 accumulation starts.</summary>
        public double[] getF0Values() { return f0Values; }
        public double getF0Value() { return f0Values.Length == 0 ? 0 : f0Values[f0Values.Length - 1]; }
        public long getHoldStartTime() { return holdStartTime; }
        public long getHoldStopTime() { return holdStopTime; }
        public long getHoldDuration() { return holdStopTime - holdStartTime; }

        public double getParameterValue(ReportConstants.ChannelStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE: return minVal;
                case ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME: return minValueTime;
                case ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE: return maxVal;
                case ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME: return maxValueTime;
                case ReportConstants.ChannelStatisticsParameter.AVERAGE: return average;
                default: return mkt;
            }
        }

        public double getParameterValue(ReportConstants.HoldTimeStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME: return holdStartTime;
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME: return holdStopTime;
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION: return getHoldDuration();
                default: return getF0Value();
            }
        }
    }

    /// <summary>
    /// Per-channel statistics of a batch table (time text in column 0, a channel in each other
    /// column; text that is not a number is left out): minimum, maximum, average, standard
    /// deviation, their times and the MKT; F0 (z-value, base and calculation temperatures); and the
    /// hold period at or above the base temperature.
    /// </summary>
    class BatchChannelStatistics
    {
        /// <summary>Activation energy (kJ/mol) and gas constant (kJ/(mol K)) of the MKT.</summary>
        private const double ACTIVATION_ENERGY = 83.144, GAS_CONSTANT = 0.0083144;

        private readonly long[] times;
        private readonly double[][] values;
        private double zValue = 10, baseTemperature, calculationTemperature;
        private bool individual, wholeBatch;

        public BatchChannelStatistics(DataTable batchDataTable, BitArray selectedChannels)
        {
            times = batchDataTable.Rows.Cast<DataRow>()
                .Select(row => DateTime.ParseExact(row[0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks).ToArray();
            values = new double[batchDataTable.Columns.Count - 1][];
            for (int channel = 0; channel < values.Length; channel++)
                values[channel] = batchDataTable.Rows.Cast<DataRow>().Select(row => Number(row[channel + 1])).ToArray();
        }

        public BatchChannelStatistics(DataTable batchDataTable, DataTable alarmDataTable, BitArray selectedChannels)
            : this(batchDataTable, selectedChannels)
        {
        }

        private static double Number(object cell)
        {
            double value;
            return double.TryParse(Convert.ToString(cell, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
        }

        public void setZValue(double zValue) { this.zValue = zValue; }

        /// <summary>One base temperature for all channels; with wholeBatch F0 accumulates from the first row.</summary>
        public void setBaseTemperature(double temperature, bool wholeBatch)
        {
            baseTemperature = temperature;
            this.wholeBatch = wholeBatch;
        }

        public void setF0CalculationTemperature(double temperature, bool wholeBatch)
        {
            calculationTemperature = temperature;
            this.wholeBatch = wholeBatch;
        }

        /// <summary>Each channel's F0 accumulates from its own first row above the calculation temperature.</summary>
        public void setIndividualBaseTemperature(double temperature)
        {
            baseTemperature = temperature;
            individual = true;
        }

        public void setIndividualF0CalculationTemperature(double temperature)
        {
            calculationTemperature = temperature;
            individual = true;
        }

        public ChannelStatistics[] getFullBatchChannelStatistics()
        {
            return Enumerable.Range(0, values.Length).Select(channel => Summary(channel, 0, times.Length - 1)).ToArray();
        }

        /// <summary>The row F0 accumulation starts at: the first above the calculation temperature (0 for the whole batch).</summary>
        public int getF0DataStartIndex()
        {
            int[] starts = Enumerable.Range(0, values.Length).Select(channel => FirstAbove(channel, calculationTemperature, false)).Where(row => row >= 0).ToArray();
            return wholeBatch || starts.Length == 0 ? 0 : starts.Min();
        }

        /// <summary>Each channel's F0 after every row from the start row; null when no reading is above the calculation temperature.</summary>
        public ChannelStatistics[] getF0DataChannelStatistics()
        {
            if (!wholeBatch && Enumerable.Range(0, values.Length).All(channel => FirstAbove(channel, calculationTemperature, false) < 0))
                return null;
            int common = getF0DataStartIndex();
            return Enumerable.Range(0, values.Length).Select(channel =>
            {
                int start = individual ? Math.Max(FirstAbove(channel, calculationTemperature, false), 0) : common;
                ChannelStatistics statistics = Summary(channel, start, times.Length - 1);
                statistics.f0Values = F0(channel, start, times.Length - 1, calculationTemperature, false);
                return statistics;
            }).ToArray();
        }

        /// <summary>
        /// Each channel's hold period, from its first to its last reading at or above the base
        /// temperature, with the statistics and F0 of that period; null when no channel reaches it.
        /// </summary>
        public ChannelStatistics[] getHoldTimeChannelStatistics()
        {
            if (Enumerable.Range(0, values.Length).All(channel => FirstAbove(channel, baseTemperature, true) < 0))
                return null;
            return Enumerable.Range(0, values.Length).Select(channel =>
            {
                int first = FirstAbove(channel, baseTemperature, true);
                if (first < 0)
                    return new ChannelStatistics { channelIndex = channel + 1 };
                int last = Enumerable.Range(first, times.Length - first).Last(row => values[channel][row] >= baseTemperature);
                ChannelStatistics statistics = Summary(channel, first, last);
                statistics.holdStartTime = times[first];
                statistics.holdStopTime = times[last];
                statistics.f0Values = F0(channel, first, last, baseTemperature, true);
                return statistics;
            }).ToArray();
        }

        private int FirstAbove(int channel, double temperature, bool orEqual)
        {
            for (int row = 0; row < times.Length; row++)
                if (values[channel][row] > temperature || (orEqual && values[channel][row] == temperature))
                    return row;
            return -1;
        }

        /// <summary>F0 += interval (min) x 10^((T - base) / z) for each reading above the threshold.</summary>
        private double[] F0(int channel, int first, int last, double threshold, bool orEqual)
        {
            double minutes = times.Length > 1 ? TimeSpan.FromTicks(times[1] - times[0]).TotalMinutes : 0;
            double f0 = 0;
            List<double> f0Values = new List<double>();
            for (int row = first; row <= last; row++)
            {
                double t = values[channel][row];
                if (t > threshold || (orEqual && t == threshold))
                    f0 += minutes * Math.Pow(10, (t - baseTemperature) / zValue);
                f0Values.Add(f0);
            }
            return f0Values.ToArray();
        }

        private ChannelStatistics Summary(int channel, int first, int last)
        {
            ChannelStatistics statistics = new ChannelStatistics { channelIndex = channel + 1 };
            List<int> rows = Enumerable.Range(first, Math.Max(last - first + 1, 0)).Where(row => !double.IsNaN(values[channel][row])).ToList();
            if (rows.Count == 0)
                return statistics;
            double[] v = rows.Select(row => values[channel][row]).ToArray();
            int min = rows.First(row => values[channel][row] == v.Min()), max = rows.First(row => values[channel][row] == v.Max());
            statistics.minVal = values[channel][min];
            statistics.maxVal = values[channel][max];
            statistics.minValueTime = times[min];
            statistics.maxValueTime = times[max];
            statistics.average = v.Average();
            statistics.stdDev = Math.Sqrt(v.Select(x => (x - statistics.average) * (x - statistics.average)).Average());
            statistics.mkt = ACTIVATION_ENERGY / GAS_CONSTANT / -Math.Log(v.Select(x => Math.Exp(-ACTIVATION_ENERGY / (GAS_CONSTANT * (x + 273.15)))).Average()) - 273.15;
            return statistics;
        }
    }

    /// <summary>
    /// Statistics across the channels of one record of a batch table: minimum, maximum, average,
    /// standard deviation and the channels at the minimum and maximum.
    /// </summary>
    class BatchRecordStatistics
    {
        private readonly DataTable batchDataTable, channelDataTable;
        private double minVal, maxVal, average, stdDev;
        private string minChannels, maxChannels;

        public BatchRecordStatistics(DataTable batchDataTable, DataTable channelDataTable, BitArray selectedChannels)
        {
            this.batchDataTable = batchDataTable;
            this.channelDataTable = channelDataTable;
        }

        public void compute(int record)
        {
            DataRow row = batchDataTable.Rows[record];
            List<KeyValuePair<string, double>> readings = new List<KeyValuePair<string, double>>();
            for (int column = 1; column < batchDataTable.Columns.Count; column++)
            {
                double value;
                if (double.TryParse(Convert.ToString(row[column], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    readings.Add(new KeyValuePair<string, double>(channelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][column - 1].ToString(), value));
            }
            if (readings.Count == 0)
            {
                minVal = maxVal = average = stdDev = double.NaN;
                minChannels = maxChannels = "--";
                return;
            }
            minVal = readings.Min(r => r.Value);
            maxVal = readings.Max(r => r.Value);
            average = readings.Average(r => r.Value);
            stdDev = Math.Sqrt(readings.Average(r => (r.Value - average) * (r.Value - average)));
            minChannels = string.Join(", ", readings.Where(r => r.Value == minVal).Select(r => r.Key));
            maxChannels = string.Join(", ", readings.Where(r => r.Value == maxVal).Select(r => r.Key));
        }

        public double getMinVal() { return minVal; }
        public double getMaxVal() { return maxVal; }
        public double getAverage() { return average; }
        public double getStdDev() { return stdDev; }
        public string getMinChannelsString() { return minChannels; }
        public string getMaxChannelsString() { return maxChannels; }
    }
}
