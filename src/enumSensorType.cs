namespace LMView
{
    /// <summary>Sensor of an LMExternal logger, as the logger numbers it (1 to 4).</summary>
    public enum enumSensorType
    {
        None = 0,
        USensor = 1,
        THSensor = 2,
        HSensor = 3,
        PSensor = 4
    }
}
