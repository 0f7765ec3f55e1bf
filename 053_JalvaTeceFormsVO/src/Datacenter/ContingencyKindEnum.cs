using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Classe enumeradora de tipos de contingência.
    /// </summary>
    public enum ContingencyKindEnum
    {
        /// <summary>
        /// Caso seja MDF-e então é contingência, caso seja FS está certo
        /// </summary>
        [Description("FS / Contingência MDF-e")]
        FSorContingency = 2,

        /// <summary>
        /// FSDA
        /// </summary>
        [Description("FSDA")]
        FSDA = 5,
        // FSDA together with EPEC, the NF-e job contingency type UseFSDA also accepts; its stored value is not known from the code (10 keeps it clear of the emission types 1-9 ContingencyType also holds).
        FSDAEPEC = 10
    }
}
