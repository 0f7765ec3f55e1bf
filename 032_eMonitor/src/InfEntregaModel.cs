/// <summary>
/// Holds one NFe access key string, shown with the label "Chave NFe".
/// </summary>
public class InfEntregaModel
{
    [System.ComponentModel.DataAnnotations.Display(Name = "Chave NFe")]
    public string chNFe { get; set; }
}
