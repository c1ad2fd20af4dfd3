/*
 * Fits a straight line y = m x + c by ordinary least squares. Each x is computed from one RH count
 * and temperature pair, and each y is the matching entry of JobCardConstants.STANDAR_HUMIDITY_Y.
 * The results are left in slope_m and intercept_c.
 */
using System;
using System.Linq;

namespace LMView
{
    class Calibration
    {
        double[] calculatedCapacitance_x = new double[JobCardConstants.CALIBRATION_DATA_COUNT];

        double ΣX = 0;
        double ΣY = 0;
        double ΣXY = 0;
        double NΣXY = 0;
        double Σ_X_squreroot = 0;
        double NΣ_X_squreroot = 0;
        public double slope_m = 0;
        public double intercept_c = 0;

        public Calibration(double[] temperature, double[] RHcount)
        {
            for (int i = 0; i < JobCardConstants.CALIBRATION_DATA_COUNT; i++)
                calculatedCapacitance_x[i] = 714285714.3 / (RHcount[i] * 100) - 0.16 * ((double)2500.00 - temperature[i] * 100);

            ΣX = calculatedCapacitance_x.Sum();
            ΣY = JobCardConstants.STANDAR_HUMIDITY_Y.Sum();

            for (int i = 0; i < temperature.Length; i++)
                ΣXY += calculatedCapacitance_x[i] * JobCardConstants.STANDAR_HUMIDITY_Y[i];

            NΣXY = JobCardConstants.CALIBRATION_DATA_COUNT * ΣXY;

            for (int i = 0; i < temperature.Length; i++)
                Σ_X_squreroot += calculatedCapacitance_x[i] * calculatedCapacitance_x[i];

            NΣ_X_squreroot = JobCardConstants.CALIBRATION_DATA_COUNT * Σ_X_squreroot;

            // With N = CALIBRATION_DATA_COUNT: m = (NΣxy − ΣxΣy) / (NΣx² − (Σx)²) and c = (Σy −
            // mΣx) / N; c is then rounded to a whole number.
            slope_m = (NΣXY - ΣX * ΣY) / (NΣ_X_squreroot - ΣX * ΣX);
            intercept_c = (ΣY - slope_m * ΣX) / JobCardConstants.CALIBRATION_DATA_COUNT;

            intercept_c = Math.Round(intercept_c);
        }
    }
}
