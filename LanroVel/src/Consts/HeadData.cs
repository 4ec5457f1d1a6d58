namespace LanroVel.Consts
{
    /// <summary>The columns of a parameter set's RecordDT.</summary>
    public enum HeadData
    {
        Id,
        Time,
        Value1,
        Value2,
        Pause,
        Mark
    }
}
