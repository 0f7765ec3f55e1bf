using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Classe enumeradora dos tipos de cargas de acordo com o modal
    /// </summary>
    public enum SubTypeModalEnum
    {
        /// <summary>
        /// Carga Fracionada
        /// </summary>
        [Description("Carga Fracionada")]
        fractionatedCargo = 0,

        /// <summary>
        /// Carga Fechada
        /// </summary>
        [Description("Carga Fechada")]
        ClosedCargo = 1,

        /// <summary>
        /// Carga Perigosa
        /// </summary>
        [Description("Carga Perigosa")]
        HazardousCargo = 2,

        /// <summary>
        /// Veiculos Novos
        /// </summary>
        [Description("Veículos Novos")]
        NewVehicles = 3,

        /// <summary>
        /// Veiculos Fracionados
        /// </summary>
        [Description("Veículos Fracionados")]
        fractionatedVehicles = 4,

        /// <summary>
        /// Carga Perigosa Fracionada
        /// </summary>
        [Description("Carga Perigosa Fracionada")]
        fractionatedHazardousCargo = 5,

        /// <summary>
        /// Complementar
        /// </summary>
        [Description("Complementar")]
        Complement = 6,

        /// <summary>
        /// Multimodal
        /// </summary>
        [Description("Multimodal")]
        Multimodal = 7,

        /// <summary>
        /// CT-e 3.00
        /// </summary>
        [Description("Carga (3.00 +)")]
        CTeCargo = 8,

        /// <summary>
        /// CT-e 3.00 Perigoso
        /// </summary>
        [Description("Perigoso (3.00 +)")]
        CTeHazardous = 9,

        /// <summary>
        /// CT-e 3.00 Veiculo Novo
        /// </summary>
        [Description("Veículos Novos (3.00 +)")]
        CTeNewVehicles = 10,

        /// <summary>
        /// 99 keeps the same "none" value used by the other Datacenter enums.
        /// </summary>
        [Description("Nenhum")]
        None = 99

    }
}
