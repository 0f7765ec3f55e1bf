namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Message codes of the integration families (MessageFactoryType.NFeIntegration), as the event checks log them.
    /// </summary>
    public static class IntegrationMessageFactory
    {
        public enum NFe
        {
            // The event's own part (detEvento) failed its schema; value not known from the code.
            Schemas_Invalido = 1,
        }
    }
}
