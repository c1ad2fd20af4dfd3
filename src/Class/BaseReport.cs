/*
 * Accumulates F0 values per channel, either in one pass over a batch table or step by step from
 * successive readings. The Set methods store the Z value, base temperature, calculation
 * temperature and store interval in fields that both paths read, so they must be called before any
 * GetCurrentF0Values overload. The table overload passes those settings to BatchChannelStatistics
 * and returns each channel's last F0 value. The array overloads add one reading's contribution to
 * running totals that previousF0Values and currentF0Values keep between calls.
 */
using System;
using System.Collections;
using System.Data;

namespace LMView.Class
{
    public class BaseReport
    {
        #region Constructor
        /// <summary>
        /// Both running arrays are sized to maxChannels, the most readings one incremental call may
        /// carry; a longer currentDataValues array throws IndexOutOfRangeException inside
        /// computeF0Values.
        /// </summary>
        public BaseReport(int maxChannels)
        {
            previousF0Values = new double[maxChannels];
            currentF0Values = new double[maxChannels];
        }
        #endregion

        /// <summary>Method returns the  current F0 values</summary>
        public double[] GetCurrentF0Values(DataTable batchDataTable)
        {
            // The table is kept in a field for CurrentF0Values to read; each call rebuilds the
            // statistics from scratch and leaves the running arrays untouched.
            this.batchDataTable = batchDataTable;
            return CurrentF0Values();
        }

        /// <summary>Method returns the  current F0 values</summary>
        public double[] GetCurrentF0Values(double[] currentDataValues)
        {
            computeF0Values(currentDataValues);
            // The result is the internal running array itself, so later calls change the values a
            // caller already holds.
            return currentF0Values;
        }

        /// <summary>Method returns the  current F0 values</summary>
        public double[] GetCurrentF0Values(double[] currentDataValues, double []previousF0Values)
        {
            // The caller's array becomes the running previous-values store and is overwritten in
            // place, and later calls to the two-argument-free overload keep using it.
            this.previousF0Values = previousF0Values;
            computeF0Values(currentDataValues);
            return currentF0Values;
        }

        /// <summary>Method computes F0 Values</summary>
        private double[] CurrentF0Values()
        {
            // One bit per column except one, all set, so every remaining column is handed to the
            // statistics.
            BitArray bitArray = new BitArray(batchDataTable.Columns.Count - 1, true);
            BatchChannelStatistics batchChannelStatistics = new BatchChannelStatistics(batchDataTable, bitArray);
            batchChannelStatistics.setZValue(dZValue);
            batchChannelStatistics.setIndividualBaseTemperature(dBaseTemperature);
            batchChannelStatistics.setIndividualF0CalculationTemperature(dCalculationTemperature);

            ChannelStatistics[] f0DataChannelStatistics = batchChannelStatistics.getF0DataChannelStatistics();
            if (f0DataChannelStatistics == null) return null;
            int noOfDataRows = 0;
            // This is the longest F0 series, and its last index is then read from every channel,
            // so each channel needs that many values; if channels exist but all series are empty,
            // index -1 throws.
            noOfDataRows = getNoOfDataRows(f0DataChannelStatistics);

            // The array is sized from the table's columns minus one; more statistics entries than
            // that would overflow it.
            double[] currentF0Values = new double[batchDataTable.Columns.Count - 1];
            int i = 0;
            foreach (ChannelStatistics channelStatistics in f0DataChannelStatistics)
            {                
                currentF0Values[i++] = channelStatistics.getF0Values()[noOfDataRows - 1];
            }

            return currentF0Values;
        }
        
        /// <summary>Method to set ZValue</summary>
        public void SetZValue(double zValue)
        {
            dZValue = zValue;
        }

        /// <summary>Method to set BaseTemperature</summary>
        public void SetBaseTemperature(double baseTemperature)
        {
            dBaseTemperature = baseTemperature;
        }

        /// <summary>Method to set calculationTemperature</summary>
        public void SetCalculationTemperature(double calculationTemperature)
        {
            dCalculationTemperature = calculationTemperature;
        }

        /// <summary>Method to set storeInterval</summary>
        public void SetStoreInterval(double storeInterval)
        {
            dStoreInterval = storeInterval;
        }

        /// <summary>Method returns no of data rows</summary>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {  
            int noOfDataRows = 0;
            foreach (ChannelStatistics channelStatistics in selectedChannelsF0Statistics)
            {
                int rows = channelStatistics.getF0Values().Length;
                if (rows > noOfDataRows)                   
                    noOfDataRows = rows;
            }           
            
            return noOfDataRows;
        }

        /// <summary>Method compute f0 values</summary>
        private void computeF0Values(double[] tempValues)
        {
            // Each reading above dCalculationTemperature adds (dStoreInterval / 60) * 10^((T -
            // base) / Z) to the channel's total; e.g. interval 30, base 120, Z 10, T 130 adds 0.5
            // * 10 = 5. At or below the threshold the current total is kept. A zero Z gives
            // infinity or NaN, not an exception.
            for (int i = 0; i < tempValues.Length; i++)
            {
                if (tempValues[i] > dCalculationTemperature)
                    currentF0Values[i] = previousF0Values[i] + ((dStoreInterval / 60.0) * (Math.Pow(10.0, (tempValues[i] - dBaseTemperature) / dZValue)));

                // Copying the total into previousF0Values makes it the starting point for the next
                // call.
                previousF0Values[i] = currentF0Values[i];
            }
        }

        #region VARIABLES
        private double dZValue;
        private double dBaseTemperature;
        private double dCalculationTemperature;
        private double dStoreInterval;

        private double[] previousF0Values;
        private double[] currentF0Values;

        private DataTable batchDataTable = null;      
        #endregion
    }
}
