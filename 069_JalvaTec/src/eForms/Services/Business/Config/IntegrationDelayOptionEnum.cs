namespace JalvaTec.eForms.Services.Business.Config
{
    /// <summary>
    /// Explicit values 0 and 1; ByTheEndOfTheMonth, being 0, is also what an unset field holds.
    /// </summary>
    public enum IntegrationDelayOptionEnum
    {
        ByTheEndOfTheMonth = 0,
        AfterEspeficNumberOfDays = 1
    }
}
