using System;

namespace JalvaTec.License.VO
{
  /// <summary>
  /// Transmission log that keeps both the object and the compressed text of the emission and of the
  /// return, under one TransmissionId.
  /// </summary>
  public class LicenseTransmissionVO
  {
    public Int64 Id { get; set; }

    /// <summary>
    /// Armazena o identificador da Transmissão, Mesmo do Emissão e Retorno.
    /// </summary>
    public Guid TransmissionId { get; set; }

    /// <summary>
    /// Armazena a Emissão Não Compactada
    /// </summary>
    public CrossTalkMessage CrossTalkEmission { get; set; }

    /// <summary>
    /// Armazena a Emissão Compactada
    /// </summary>
    public String CrossTalkEmissionCompress { get; set; }

    /// <summary>
    /// Armazena o Retorno Não Compactado
    /// </summary>
    public CrossTalkMessage CrossTalkReturn { get; set; }

    /// <summary>
    /// Armazena o Retorno Compactado
    /// </summary>
    public String CrossTalkReturnCompress { get; set; }

    public DateTime TransmissionDate { get; set; }

    public Int32 Status { get; set; }
  }
}
