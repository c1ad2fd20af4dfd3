namespace LMView
{
    /// <summary>Values of the factory job card.</summary>
    public static class JobCardConstants
    {
        /// <summary>Humidity calibration points: the standard humidities (%RH) of saturated LiCl, MgCl2 and NaCl at 25 C.</summary>
        public static double[] STANDAR_HUMIDITY_Y = { 11.3, 32.8, 75.3 };
        public static int CALIBRATION_DATA_COUNT = STANDAR_HUMIDITY_Y.Length;
    }
}
