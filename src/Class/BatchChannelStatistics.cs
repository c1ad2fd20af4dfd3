using System;
using System.Collections;
using System.Data;

namespace LMView.Class
{
    // The statistics sections (average, stability, F0, hold time) are not reached by LMView's
    // default report sequence; these classes stand with the members their callers use until the
    // statistics are written.

    /// <summary>Statistics of one channel of a batch.</summary>
    class ChannelStatistics
    {
        public double getMinVal() { throw new NotImplementedException(); }
        public double getMaxVal() { throw new NotImplementedException(); }
        public double getAverage() { throw new NotImplementedException(); }
        public double getStdDev() { throw new NotImplementedException(); }
        public long getMinValueTime() { throw new NotImplementedException(); }
        public long getMaxValueTime() { throw new NotImplementedException(); }
        public int getChannelIndex() { throw new NotImplementedException(); }
        public double getF0Value() { throw new NotImplementedException(); }
        public double[] getF0Values() { throw new NotImplementedException(); }
        public long getHoldStartTime() { throw new NotImplementedException(); }
        public long getHoldStopTime() { throw new NotImplementedException(); }
        public long getHoldDuration() { throw new NotImplementedException(); }
        public double getParameterValue(ReportConstants.ChannelStatisticsParameter parameter) { throw new NotImplementedException(); }
        public double getParameterValue(ReportConstants.HoldTimeStatisticsParameter parameter) { throw new NotImplementedException(); }
    }

    /// <summary>Per-channel statistics of a batch table.</summary>
    class BatchChannelStatistics
    {
        public BatchChannelStatistics(DataTable batchDataTable, BitArray selectedChannels) { }
        public BatchChannelStatistics(DataTable batchDataTable, DataTable alarmDataTable, BitArray selectedChannels) { }
        public void setZValue(double zValue) { throw new NotImplementedException(); }
        public void setBaseTemperature(double temperature, bool isFahrenheit) { throw new NotImplementedException(); }
        public void setIndividualBaseTemperature(double temperature) { throw new NotImplementedException(); }
        public void setF0CalculationTemperature(double temperature, bool isFahrenheit) { throw new NotImplementedException(); }
        public void setIndividualF0CalculationTemperature(double temperature) { throw new NotImplementedException(); }
        public ChannelStatistics[] getFullBatchChannelStatistics() { throw new NotImplementedException(); }
        public ChannelStatistics[] getF0DataChannelStatistics() { throw new NotImplementedException(); }
        public ChannelStatistics[] getHoldTimeChannelStatistics() { throw new NotImplementedException(); }
        public int getF0DataStartIndex() { throw new NotImplementedException(); }
    }

    /// <summary>Statistics across the channels of one record of a batch table.</summary>
    class BatchRecordStatistics
    {
        public BatchRecordStatistics(DataTable batchDataTable, DataTable channelDataTable, BitArray selectedChannels) { }
        public void compute(int record) { throw new NotImplementedException(); }
        public double getMinVal() { throw new NotImplementedException(); }
        public double getMaxVal() { throw new NotImplementedException(); }
        public double getAverage() { throw new NotImplementedException(); }
        public double getStdDev() { throw new NotImplementedException(); }
        public string getMinChannelsString() { throw new NotImplementedException(); }
        public string getMaxChannelsString() { throw new NotImplementedException(); }
    }
}
