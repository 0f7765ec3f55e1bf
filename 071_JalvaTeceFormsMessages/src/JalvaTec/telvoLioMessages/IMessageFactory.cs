namespace JalvaTec.eFormsMessages
{
    public enum MessageType
    {
        Geral = 0,
        Evento = 1,
    }

    public enum MessageFactoryType
    {
        NFe = 0,
        CTe = 1,
        DPEC = 2,

        Geral = 3,

        ADe = 4,
        MDFe = 5,

        /// <summary>
        /// Values are explicit and 6 is skipped; renumbering changes what stored integers map to.
        /// </summary>
        CTe200 = 7,

        // Messages the eMonitor reads as CSTAT messages (no CSTAT URL for them); the stored value is not known from the code.
        Cstat = 8
    }

    public interface IMessageFactory
    {
        string GetMessage(int messageID);
    }
}
