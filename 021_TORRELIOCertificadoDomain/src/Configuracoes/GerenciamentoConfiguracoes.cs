namespace TORRELIO.Certificado.Base.Configuracoes;

/// <summary>
/// The certificate API's settings, bound from the whole configuration (appsettings.json) by key
/// name.
/// </summary>
public class GerenciamentoConfiguracoes
{
    /// <summary>sqlserver, oracle, informix or mariadb (a blank value falls back to SqlServer).</summary>
    public string DataBaseProvider { get; set; }
    public string ConnectionStringBancoCertificado { get; set; }
    public string CaminhoArquivoLog { get; set; }
    public string CaminhoTemporarioCertificado { get; set; }
    /// <summary>Key of the AES that encrypts the PFX and its password between the SDKs and the API.</summary>
    public string ChaveCriptografiaAES { get; set; }
    public ConfiguracoesHsm ConfiguracoesHsm { get; set; }
}

/// <summary>HSM settings, the same fields as the older stack's HSM configuration.</summary>
public class ConfiguracoesHsm
{
    public bool UtilizarHsm { get; set; }
    public string Endereco { get; set; }
    public string UsuarioLeitura { get; set; }
    public string SenhaLeitura { get; set; }
    public string UsuarioPersistencia { get; set; }
    public string SenhaPersistencia { get; set; }
    public string DiretorioTemporario { get; set; }
}

/// <summary>Marks a property that the API's Swagger schema leaves out.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class SwaggerIgnoreAttribute : Attribute
{
}
