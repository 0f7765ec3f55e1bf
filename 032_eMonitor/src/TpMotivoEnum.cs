/// <summary>
/// Reasons numbered from 1, each with Portuguese Description attribute text; Others' description
/// says it needs a justification.
/// </summary>
public enum TpMotivoEnum {
    [System.ComponentModel.Description("Recebedor não encontrado;")]
    ReceiverNotFound = 1,
    [System.ComponentModel.Description("Recusa do recebedor")]
    ReceiversRefusal,
    [System.ComponentModel.Description("Endereço inexistente")]
    NonExistentAddress,
    [System.ComponentModel.Description("Outros (exige informar justificativa)")]
    Others
}
