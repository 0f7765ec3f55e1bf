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
        FSDA = 5
    }
}
