using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TORRELIO.Space.Base.Domain.TiposDados;

/// <summary>
/// Representa um CNPJ (Cadastro Nacional da Pessoa Jurídica),
/// com validação dos dígitos verificadores e formatação.
/// Implementa semântica de valor (imutabilidade, igualdade, hash estáveis).
/// </summary>
/// <remarks>
/// Sequencias repetidas são inválidas.
/// The <see cref="Cnpj"/> type is immutable and can be safely shared between threads.
/// </remarks>    
public sealed class Cnpj : IEquatable<Cnpj>
{
    /// <summary>
    /// Modulus for both CNPJ check digits.
    /// </summary>
    private const int Modulo11 = 11;

    /// <summary>
    /// Representação normalizada do CNPJ (somente dígitos).
    /// Esta é a fonte de verdade para igualdade, hashing e serialização.
    /// </summary>
    private readonly string _cnpj;

    /// <summary>
    /// Valor normalizado do CNPJ.
    /// </summary>
    public string CNPJ => _cnpj;

    /// <summary>
    /// Inicializa uma nova instância do tipo <see cref="Cnpj"/> a partir
    /// de uma <see cref="string"/> que contenha dígitos.
    /// </summary>
    /// <param name="cnpjAlfanumerico">
    /// Informa o CNPJ <see cref="string"/> que será representado.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Lançada quando <paramref name="cnpjAlfanumerico"/> for nulo/vazio ou inválido segundo os dígitos verificadores.
    /// </exception>
    [JsonConstructor]
    public Cnpj([JsonProperty("CNPJ")] string cnpjAlfanumerico)
    {
        if (string.IsNullOrWhiteSpace(cnpjAlfanumerico))
            throw new ArgumentException(
                "CNPJ não pode ser nulo ou vazio.",
                nameof(cnpjAlfanumerico));

        // Padding is done before normalization, so a purely numeric input with punctuation keeps
        // only its digits and is then left-padded to 14.
        cnpjAlfanumerico = PadCnpjSomenteNumerico(cnpjAlfanumerico);

        var normalized = Normalize(cnpjAlfanumerico);

        if (!ValidarStringCnpj(normalized))
            throw new ArgumentException(
                "Dígitos verificadores inválidos.",
                nameof(cnpjAlfanumerico));

        _cnpj = normalized;
    }



    /// <summary>
    /// Inicializa uma nova instância do tipo <see cref="Cnpj"/> a partir
    /// de um <see cref="long"/> que contenha dígitos.
    /// </summary>
    /// <param name="cnpjLong">
    /// Informa o CNPJ <see cref="long"/> que será representado.
    /// O <paramref name="cnpjLong"/> pode estar sem as casas decimais à esquerda. 
    /// e. x.: 101220000035 => 00101220000035.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Lançada quando <paramref name="cnpjLong"/> for inválido segundo os dígitos verificadores.
    /// </exception>       
    public Cnpj(long cnpjLong)
        : this(cnpjLong.ToString("D14", CultureInfo.InvariantCulture))
    {
    }

    /// <summary>
    /// Construtor interno que evita revalidar um CNPJ já normalizado e validado.
    /// </summary>
    private Cnpj(string normalizedCnpj, bool alreadyValidated)
    {
        // Only TryParse passes true, after it has already checked the value with
        // ValidarStringCnpj.
        if (!alreadyValidated && !ValidarStringCnpj(normalizedCnpj))
            throw new ArgumentException(
                "CNPJ inválido no construtor privado.",
                nameof(normalizedCnpj));

        _cnpj = normalizedCnpj;
    }


    /// <summary>
    /// Realiza a conversão (cast) da instância <see cref="Cnpj"/> para <see cref="string"/>.
    /// </summary>
    /// <param name="cnpj">A instância <see cref="Cnpj"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="Cnpj"/> em <see cref="string"/>.</returns>
    public static implicit operator string(Cnpj cnpj)
    {
        if (cnpj == null)
            return null;

        return cnpj._cnpj;
    }

    /// <summary>
    /// Realiza a conversão (cast) da <see cref="string"/> para o tipo <see cref="Cnpj"/>.
    /// </summary>
    /// <param name="value">A instância <see cref="string"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="string"/> em <see cref="Cnpj"/>.</returns>
    public static explicit operator Cnpj(string value)
    {
        return Parse(value);
    }

    /// <summary>
    /// Realiza a conversão (cast) da instância <see cref="Cnpj"/> para <see cref="long"/>.
    /// </summary>
    /// <param name="cnpj">A instância <see cref="Cnpj"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="Cnpj"/> em <see cref="long"/>.</returns>
    public static implicit operator long(Cnpj cnpj)
    {
        if (cnpj == null)
            return 0;

        // Any CNPJ containing letters fails to parse, and the conversion yields 0.
        long.TryParse(cnpj._cnpj, out long cnpjLong);
        return cnpjLong;
    }

    /// <summary>
    /// Realiza a conversão (cast) da <see cref="long"/> para o tipo <see cref="Cnpj"/>.
    /// </summary>
    /// <param name="value">A instância <see cref="long"/> que será convertida.</param>
    /// <returns>Informa a conversão da instância <see cref="long"/> em <see cref="Cnpj"/>.</returns>
    public static explicit operator Cnpj(long value)
    {
        return new Cnpj(value);
    }

    /// <summary>
    /// Radical (8 primeiros dígitos).
    /// </summary>
    [JsonIgnore]
    public string Raiz => _cnpj.Substring(0, 8);
    /// <summary>
    /// Base numérica (raiz do CNPJ).
    /// </summary>
    [JsonIgnore]    
    public long Base => AlfanumericoParaLong(_cnpj.Substring(0, 8));

    /// <summary>
    /// Campo ordem (9-12) (matriz/filial). 
    /// </summary>
    [JsonIgnore]    
    public int Ordem => AlfanumericoParaInt(_cnpj.Substring(8, 4));

    /// <summary>
    /// Dígito verificador.
    /// </summary>
    [JsonIgnore]    
    public byte DV => byte.Parse(_cnpj.Substring(12, 2), CultureInfo.InvariantCulture);

    /// <summary>
    /// Valida a existência.
    /// </summary>
    [JsonIgnore]    
    public bool Valido => ValidarStringCnpj(_cnpj);

    /// <summary>
    /// Representa o valor já formatado com a máscara padrão
    /// </summary>
    [JsonIgnore]    
    public string ValorFormatado
    {
        get
        {
            var digits = _cnpj;
            var sb = new StringBuilder(18);
            sb.Append(digits.Substring(0, 2))
              .Append('.')
              .Append(digits.Substring(2, 3))
              .Append('.')
              .Append(digits.Substring(5, 3))
              .Append('/')
              .Append(digits.Substring(8, 4))
              .Append('-')
              .Append(digits.Substring(12, 2));
            return sb.ToString();
        }
    }

    /// <summary>
    /// Retorna o CNPJ formatado no padrão 14 caracteres numéricos.
    /// </summary>
    /// <returns>
    /// Informa o valor de <see cref="_cnpj"/> no tipo <see cref="string"/>.
    /// </returns>
    public override string ToString() => _cnpj;

    public bool Equals(Cnpj other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The ignore-case comparison agrees with GetHashCode; since values are upper-cased at
        // construction, it is equivalent to an exact match.
        return string.Equals(_cnpj, other._cnpj, StringComparison.OrdinalIgnoreCase);
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as Cnpj);
    }

    public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(_cnpj);

    public static bool operator ==(Cnpj left, Cnpj right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        if (left is null || right is null)
        {
            return false;
        }

        return left.Equals(right);
    }

    public static bool operator !=(Cnpj left, Cnpj right) => !(left == right);

    /// <summary>
    /// Normaliza o CNPJ mantendo apenas letras e dígitos, convertidos para maiúsculas.
    /// </summary>
    /// <param name="input">CNPJ informado.</param>
    /// <returns>CNPJ normalizado.</returns>
    private static string Normalize(string input)
    {
        // Remove qualquer caractere não alfanumérico (pontuação, '/',
        // espaços).
        return new string([.. input.Where(char.IsLetterOrDigit).Select(c => char.ToUpperInvariant(c))]);
    }
    /// <summary>
    /// Ajusta o tamanho do CNPJ com somente números sem caracteres especiais,
    /// completando com zeros à esquerda até 14 caracteres.
    /// CNPJ com letras é retornado sem alteração.
    /// </summary>
    /// <param name="cnpj">
    /// Informa o CNPJ <see cref="string"/> que será ajustado.
    /// </param>
    private static string PadCnpjSomenteNumerico(string cnpj)
    {
        if (string.IsNullOrWhiteSpace(cnpj))
            return cnpj;

        var temLetra = cnpj.Any(char.IsLetter);
        if (temLetra)
            return cnpj;

        var somenteNumeros = new string([.. cnpj.Where(char.IsDigit)]);

        return somenteNumeros.PadLeft(14, '0');
    }
    /// <summary>
    /// Verifica se a string não está nula ou vazia, se tem 14 caracteres, se os dois dígitos
    /// finais são numéricos e se conferem com os dígitos verificadores calculados.
    /// </summary>    
    /// <returns>Retorna true ou false.</returns>
    public static bool ValidarStringCnpj(string candidate)
    {
        // The value must already be normalized: exactly 14 characters, with no mask.
        if (string.IsNullOrEmpty(candidate) || candidate.Length != 14)
            return false;

        // Sequências repetidas são inválidas.
        if (candidate.All(c => c == candidate[0]))
            return false;

        // Os dois últimos caracteres devem ser numéricos.
        if (!char.IsDigit(candidate[12]) || !char.IsDigit(candidate[13]))
            return false;

        // Peso para o cálculo.
        int[] firstWeights = [5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2];
        int[] secondWeights = [6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2];

        // Primeiro dígito verificador.
        var baseDigits = candidate.Substring(0, 12);
        // The second digit is calculated over the 12 base characters plus the first digit, which
        // is why the weights have 13 entries.
        var first = CalculateDigit(baseDigits, firstWeights);

        // Segundo dígito verificador.
        var second = CalculateDigit(baseDigits + first.ToString(CultureInfo.InvariantCulture), secondWeights);

        // Checa os dois dígitos.
        return candidate[12] - '0' == first && candidate[13] - '0' == second;
    }

    /// <summary>
    /// Calcula o verificador final do CNPJ, usando a sequência informada.
    /// </summary>
    /// <param name="input">Sequencia de dígitos inteiros.</param>
    /// <param name="weights">Pesos conforme os dígitos do CNPJ. e.: "543298765432" e 
    /// no segundo dígitos, "6543298765432"</param>
    /// <returns>Dígitos verificadores.</returns>
    /// <exception cref="ArgumentNullException">
    /// Lançada quando peso estiver vazio.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Lançada quando caractere do peso e sequência estiver vazio.
    /// </exception>
    private static int CalculateDigit(string input, int[] weights)
    {
        if (input == null)
            throw new ArgumentNullException(nameof(input));
        if (weights == null)
            throw new ArgumentNullException(nameof(weights));
        if (input.Length != weights.Length)
            throw new ArgumentException("Tamanho da entrada deve ser igual ao tamanho dos pesos.");

        long sum = 0;

        for (int i = 0; i < input.Length; i++)
        {
            sum += (long)CharToValue(input[i]) * weights[i];
        }

        var mod = (int)(sum % Modulo11);
        // A remainder of 0 or 1 gives digit 0; otherwise the digit is 11 - remainder, e.g.
        // remainder 3 gives 8.
        return (mod == 0 || mod == 1) ? 0 : (Modulo11 - mod);
    }

    /// <summary>
    /// Uses the code distance from '0', so 'A' maps to 17 and 'Z' to 42. Any character below '0'
    /// throws.
    /// </summary>
    private static int CharToValue(char c)
    {
        // '0'-'9' -> 0-9
        int value = c - '0';
        // 'A'-'Z' -> 17-42
        if (value < 0) throw new ArgumentException($"Caractere inválido para cálculo: {c}");
        return value;
    }

    private static char ValueToChar(int value)
    {
        if (value >= 0 && value <= 9)
            return (char)('0' + value);

        if (value >= 17 && value <= 42)
            return (char)('A' + (value - 17));

        throw new ArgumentException($"Valor inválido na conversão reversa: {value}");
    }

    private static long AlfanumericoParaLong(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor))
            throw new ArgumentException("Valor inválido");

        long resultado = 0;

        foreach (var c in valor)
        {
            var v = CharToValue(c);

            // checked makes an overflow throw instead of wrapping around.
            resultado = checked(resultado * 43 + v);
        }

        return resultado;
    }

    private static int AlfanumericoParaInt(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor))
            throw new ArgumentException("Valor inválido");

        int resultado = 0;

        foreach (var c in valor)
        {
            var v = CharToValue(c);

            resultado = checked(resultado * 43 + v);
        }

        return resultado;
    }

    /// <summary>
    /// Inverse of the base-43 conversion: writes exactly tamanho characters, padding with '0', and
    /// throws when the number does not fit.
    /// </summary>
    public string LongParaAlfanumerico(long numero, int tamanho)
    {
        if (numero < 0)
            throw new ArgumentException("Número inválido");

        var chars = new char[tamanho];

        for (int i = tamanho - 1; i >= 0; i--)
        {
            var resto = (int)(numero % 43);
            numero /= 43;

            chars[i] = ValueToChar(resto);
        }

        if (numero != 0)
            throw new InvalidOperationException("Número excede o tamanho esperado");

        return new string(chars);
    }

    public static bool TryParse(string input, out Cnpj result)
    {
        result = null;

        if (string.IsNullOrWhiteSpace(input))
            return false;

        try
        {
            // Aqui fazemos a validação completa
            var normalized = Normalize(input);                        
            // Here normalization comes first, then padding; this order is the reverse of the
            // public constructor's.
            normalized = PadCnpjSomenteNumerico(normalized);

            if (!ValidarStringCnpj(normalized))
                return false;

            // Criamos o objeto SEM revalidar
            result = new Cnpj(normalized, alreadyValidated: true);
            return true;
        }
        catch
        {
            result = null;
            return false;
        }
    }


    public static Cnpj Parse(string input)
    {
        return new Cnpj(input);
    }
}
