using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace TORRELIO.Space.Base.Domain.TiposDados;

/// <summary>
/// Representa um CNPJ ou CPF e possui apenas um CNPJ ou CPF.
/// </summary>
/// <remarks>        
/// The <see cref="CnpjCpf"/> type is immutable and can be safely shared between threads.
/// </remarks>                
public struct CnpjCpf : IEquatable<CnpjCpf>
{
    [JsonIgnore]
    public Cnpj Cnpj { get; private set; }

    [JsonIgnore]
    public Cpf Cpf { get; private set; }

    [JsonIgnore]
    public bool IsCnpj => this.Cnpj != null;

    [JsonIgnore]
    public bool IsCpf => this.Cpf != null;

    [JsonProperty("valor")]
    public string Valor => this.ToString();

    /// <summary>
    /// Inicializa uma nova instância da estrutura <see cref="CnpjCpf"/>
    /// com base no valor da <paramref name="cnpjCpf"/> que contenha dígitos.
    /// </summary>
    /// <param name="cnpjCpf">
    /// Informa o CNPJ ou o CPF <see cref="string"/>, com valor incompleto, para ser definida como sendo o valor de <see cref="CnpjCpf"/>.
    /// </param>    
    /// <exception cref="ArgumentException">
    /// Lançada quando <paramref name="cnpjCpf"/> for inválido segundo os dígitos verificadores.
    /// </exception>    
    [JsonConstructor]
    public CnpjCpf([JsonProperty("valor")] string cnpjCpf)
    {
        // A CPF that is padded to 14 can also pass as a CNPJ, so CNPJ takes priority for ambiguous
        // values. A null string throws NullReferenceException.
        if (Cnpj.TryParse(cnpjCpf.PadLeft(14, '0'), out var cnpj))
        {
            this.Cnpj = cnpj;
            this.Cpf = null;
        }
        else
        {
            this.Cnpj = null;
            if (Cpf.TryParse(cnpjCpf, out var cpf))
                this.Cpf = cpf;
            else
                throw new ArgumentException("Texto não é um CNPJ ou CPF válido.", nameof(cnpjCpf));
        }
    }

    /// <summary>
    /// Inicializa uma nova instância da estrutura <see cref="CnpjCpf"/>
    /// com base no valor da <paramref name="cnpjCpf"/> que contenha dígitos
    /// representado em Int64.
    /// </summary>
    /// <param name="cnpjCpf">
    /// Informa o CNPJ ou o CPF <see cref="long"/>, com valor incompleto, para ser definida como sendo o valor de <see cref="CnpjCpf"/>.
    /// </param>    
    /// <exception cref="ArgumentException">
    /// Lançada quando <paramref name="cnpjCpf"/> for inválido segundo os dígitos verificadores.
    /// </exception>
    public CnpjCpf(long cnpjCpf)
        : this(cnpjCpf.ToString())
    {
    }

    /// <summary>
    /// Used by TryParse to wrap an instance that has already been validated. Null is rejected, so
    /// only default(CnpjCpf) can hold neither value.
    /// </summary>
    private CnpjCpf(Cnpj cnpj)
    {
        this.Cnpj = cnpj ?? throw new ArgumentNullException(nameof(cnpj));
        this.Cpf = null;
    }

    private CnpjCpf(Cpf cpf)
    {
        this.Cnpj = null;
        this.Cpf = cpf ?? throw new ArgumentNullException(nameof(cpf));
    }

    public static CnpjCpf Parse(string value)
    {
        return new CnpjCpf(value);
    }

    public static CnpjCpf Parse(long value)
    {
        return new CnpjCpf(value);
    }

    public static bool TryParse(string value, out CnpjCpf resultado)
    {
        // Unlike the constructor, this does not pad to 14 first, and Cpf.TryParse does not strip
        // punctuation.
        if (Cnpj.TryParse(value, out var cnpj))
        {
            resultado = new CnpjCpf(cnpj);
            return true;
        }
        if (Cpf.TryParse(value, out var cpf))
        {
            resultado = new CnpjCpf(cpf);
            return true;
        }
        resultado = default;
        return false;
    }

    public static bool TryParse(long value, out CnpjCpf resultado)
    {
        try
        {
            resultado = new CnpjCpf(value);
            return true;
        }
        catch
        {
            resultado = default;
            return false;
        }
    }

    /// <summary>
    /// Realiza a conversão (cast) da instância <see cref="CnpjCpf"/> para <see cref="string"/>.
    /// </summary>
    /// <param name="cnpjCpf">A instância <see cref="CnpjCpf"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="CnpjCpf"/> em <see cref="string"/>.</returns>
    public static implicit operator string(CnpjCpf cnpjCpf)
    {
        return cnpjCpf.ToString();
    }

    /// <summary>
    /// Realiza a conversão (cast) da <see cref="string"/> para o tipo <see cref="CnpjCpf"/>.
    /// </summary>
    /// <param name="value">A instância <see cref="string"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="string"/> em <see cref="CnpjCpf"/>.</returns>
    public static explicit operator CnpjCpf(string value)
    {
        return new CnpjCpf(value);
    }

    /// <summary>
    /// Realiza a conversão (cast) da instância <see cref="CnpjCpf"/> para <see cref="long"/>.
    /// </summary>
    /// <param name="cnpjCpf">A instância <see cref="CnpjCpf"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="CnpjCpf"/> em <see cref="long"/>.</returns>
    public static implicit operator long(CnpjCpf cnpjCpf)
    {
        if (cnpjCpf.IsCpf) return cnpjCpf.Cpf;
        // A CNPJ containing letters converts to 0, as it does in Cnpj.
        if (cnpjCpf.IsCnpj) return cnpjCpf.Cnpj;
        // Reached only by default(CnpjCpf).
        return 0;
    }

    /// <summary>
    /// Realiza a conversão (cast) da <see cref="long"/> para o tipo <see cref="CnpjCpf"/>.
    /// </summary>
    /// <param name="value">A instância <see cref="long"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="long"/> em <see cref="CnpjCpf"/>.</returns>
    public static explicit operator CnpjCpf(long value)
    {
        return new CnpjCpf(value);
    }

    /// <summary>
    /// Equality is by text, so two default instances are equal, both being "".
    /// </summary>
    public bool Equals(CnpjCpf other)
    {
        // sempre compara com o toString
        var valorCnpjCpf = this.ToString();

        var outroValor = other.ToString();

        return string.Equals(valorCnpjCpf, outroValor, StringComparison.OrdinalIgnoreCase);
    }

    public override bool Equals(object obj)
    {
        if (obj is CnpjCpf other)
            return Equals(other);

        Cpf cpf = obj as Cpf;
        if (cpf != null)
            return this.IsCpf && this.Cpf.Equals(cpf);

        Cnpj cnpj = obj as Cnpj;
        if (cnpj != null)
            return this.IsCnpj && this.Cnpj.Equals(cnpj);

        return false;
    }

    public override int GetHashCode()
    {
        var valorCnpjCpf = this.ToString();

        return StringComparer.OrdinalIgnoreCase.GetHashCode(valorCnpjCpf);
    }

    public static bool operator ==(CnpjCpf left, CnpjCpf right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CnpjCpf left, CnpjCpf right)
    {
        return !left.Equals(right);
    }

    public string LongParaAlfanumerico(long numero, int tamanho)
    {
        if (!this.IsCnpj)
            throw new InvalidOperationException("Operação disponível apenas para CNPJ.");

        return Cnpj.LongParaAlfanumerico(numero, tamanho);
    }

    public override string ToString()
    {
        if (this.IsCnpj) return this.Cnpj.ToString();
        if (this.IsCpf) return this.Cpf.ToString();
        // default(CnpjCpf) has no document and prints as an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Busca a validade do valor da string se o documento for CNPJ ou CPF.
    /// </summary>
    /// <param name="valor">Documento CNPJ ou CPF.</param>
    /// <returns>Retorna true ou false.</returns>
    public bool ValidarString(string valor)
    {
        return Cnpj.ValidarStringCnpj(valor) || Cpf.ValidarStringCpf(valor);
    }

    /// <summary>
    /// Busca a validade do valor do long se o documento for CNPJ ou CPF.
    /// </summary>
    /// <param name="valor">Documento CNPJ ou CPF.</param>
    /// <returns>Retorna true ou false.</returns>
    public bool ValidarLong(long valor)
    {
        // A CPF value can pass the CNPJ check once padded, which is the same ambiguity the
        // constructor has.
        return Cnpj.ValidarStringCnpj(valor.ToString().PadLeft(14, '0')) || Cpf.ValidarLongCpf(valor);
    }
}
