namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// How long (milliseconds, the member's value) an integration thread waits between database
    /// reads: short while integrations are flowing, longer after 30 seconds without one.
    /// </summary>
    public enum WaitModeEnum
    {
        Integrated = 100,
        Slow = 3000
    }
}
