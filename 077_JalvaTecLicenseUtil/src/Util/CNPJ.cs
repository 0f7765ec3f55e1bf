using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.License.Util.Util;

/// <summary>
/// Value Object CNPJ Alfanumérico.
/// 
/// - Normaliza e valida automaticamente.
/// - Conversão implícita para String e Int64.
/// - Conversão explícita em sentido contrário.
/// - Imutável.
/// </summary>
public sealed class Cnpj : IEquatable<Cnpj>
{
    private const int Modulo11 = 11;

    private readonly string _cnpj;

    public string CNPJ
    {
        get { return _cnpj;  }
    }

    public Cnpj(string cnpjAlfanumerico)
    {
        cnpjAlfanumerico =  PadCnpjSomenteNumerico(cnpjAlfanumerico);

        _cnpj = cnpjAlfanumerico;
    }

    public Cnpj(long cnpjLong) : this(cnpjLong.ToString("D14", CultureInfo.InvariantCulture)) { }

    // Usado internamente quando já sabemos que é válido
    private Cnpj(string normalizedCnpj, bool alreadyValidated)
    {
        if (!alreadyValidated && !ValidarStringCnpj(normalizedCnpj))
            throw new ArgumentException("CNPJ inválido no construtor privado.", nameof(normalizedCnpj));

        _cnpj = normalizedCnpj;
    }

    /// <summary>
    /// Conversão implícita para string.
    /// </summary>
    public static implicit operator string(Cnpj cnpj)
    {
        if (cnpj is null) return null;
        return cnpj._cnpj;
    }

    /// <summary>
    /// Conversão explícita de string para Cnpj.
    /// </summary>
    public static explicit operator Cnpj(string value)
    {
        return Parse(value);
    }

    /// <summary>
    /// Conversão implícita para Int64.
    /// </summary>
    public static implicit operator long(Cnpj cnpj)
    {
        if (cnpj is null) return 0;
        long.TryParse(cnpj._cnpj, out var value);
        return value;
    }

    /// <summary>
    /// Conversão explícita de Int64 para Cnpj.
    /// </summary>
    public static explicit operator Cnpj(long value)
        => new Cnpj(value);

    // --------------------------------------------------------------------
    // Propriedades
    // --------------------------------------------------------------------

    /// <summary>
    /// Retorna os 8 primeiros caracteres do CNPJ.
    /// </summary>
    public string Raiz => _cnpj.Substring(0, 8);
    /// <summary>
    /// Retorna os 8 primeiros caracteres convertidos para número.
    /// </summary>
    public long Base => AlfanumericoParaLong(_cnpj.Substring(0, 8));

    /// <summary>
    /// Retorna os 4 caracteres seguintes convertidos para número.
    /// </summary>
    public int Ordem => AlfanumericoParaInt(_cnpj.Substring(8, 4));

    /// <summary>
    /// Retorna os 2 caracteres de DV convertidos para número.
    /// </summary>
    public byte DV => byte.Parse(_cnpj.Substring(12, 2), CultureInfo.InvariantCulture);

    /// <summary>
    /// Retorna true se este CNPJ for válido.
    /// </summary>
    public bool Valido => ValidarStringCnpj(_cnpj);

    /// <summary>
    /// Retorna o CNPJ no formato tradicional com pontos, barra e traço.
    /// </summary>
    public string ValorFormatado
    {
        get
        {
            string c = _cnpj;
            var sb = new StringBuilder(18);

            sb.Append(c.Substring(0, 2)).Append('.')
              .Append(c.Substring(2, 3)).Append('.')
              .Append(c.Substring(5, 3)).Append('/')
              .Append(c.Substring(8, 4)).Append('-')
              .Append(c.Substring(12, 2));

            return sb.ToString();
        }
    }

    /// <summary>
    /// Retorna a representação em string (igual a CNPJ).
    /// </summary>
    public override string ToString() => _cnpj;

    /// <summary>
    /// Compara dois objetos Cnpj (sem diferenciar maiúsculas e minúsculas).
    /// </summary>
    public bool Equals(Cnpj other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        return string.Equals(_cnpj, other._cnpj, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Compara este objeto com outro (sem diferenciar maiúsculas e minúsculas).
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as Cnpj);

    public override int GetHashCode()
        => StringComparer.OrdinalIgnoreCase.GetHashCode(_cnpj);

    public static bool operator ==(Cnpj left, Cnpj right)
    {
        if (ReferenceEquals(left, right)) return true;
        if (left is null || right is null) return false;
        return left.Equals(right);
    }

    public static bool operator !=(Cnpj left, Cnpj right) => !(left == right);

    // --------------------------------------------------------------------
    // Normalização e Validação
    // --------------------------------------------------------------------
    private static string Normalize(string input)
    {
        return new string(
            input.Where(c => char.IsLetterOrDigit(c))
                 .Select(c => char.ToUpperInvariant(c))
                 .ToArray());
    }

    private static string PadCnpjSomenteNumerico(string cnpj)
    {
        if (string.IsNullOrWhiteSpace(cnpj)) return cnpj;

        // Se tiver letras, deixar como está
        if (cnpj.Any(char.IsLetter))
            return cnpj;

        // Se só número, filtrar dígitos e completar pra 14 se necessário
        var digitsOnly = new string(cnpj.Where(char.IsDigit).ToArray());
        return digitsOnly.PadLeft(14, '0');
    }

    /// <summary>
    /// Validação do formato e dos dígitos verificadores.
    /// </summary>
    public static bool ValidarStringCnpj(string candidate)
    {
        if (string.IsNullOrEmpty(candidate) || candidate.Length != 14)
            return false;

        // Rejeita repetidos
        if (candidate.All(c => c == candidate[0]))
            return false;

        // Se inválido, retorna falso
        if (!char.IsDigit(candidate[12]) || !char.IsDigit(candidate[13]))
            return false;

        // Base sem DV (12 primeiros)
        string baseSemDV = candidate.Substring(0, 12);

        int dv1 = CalculateDigit(baseSemDV, PesosPrimeiroDV);
        int dv2 = CalculateDigit(baseSemDV + dv1.ToString(CultureInfo.InvariantCulture), PesosSegundoDV);

        return (candidate[12] - '0') == dv1 && (candidate[13] - '0') == dv2;
    }

    private static int CalculateDigit(string input, int[] weights)
    {
        if (input == null) throw new ArgumentNullException(nameof(input));
        if (weights == null) throw new ArgumentNullException(nameof(weights));
        if (input.Length != weights.Length)
            throw new ArgumentException("Tamanho da entrada deve ser igual ao tamanho dos pesos.");

        long sum = 0;
        for (int i = 0; i < input.Length; i++)
        {
            sum += CharToValue(input[i]) * weights[i];
        }

        int mod = (int)(sum % Modulo11);
        if (mod == 0 || mod == 1)
            return 0;

        return Modulo11 - mod;
    }

    private static int CharToValue(char c)
    {
        int val = c - '0';
        if (val < 0)
            throw new ArgumentException($"Caractere inválido para cálculo: {c}");

        return val;
    }

    private static char ValueToChar(int value)
    {
        // 0–9 → '0'–'9'
        if (value >= 0 && value <= 9)
            return (char)('0' + value);

        // 17-42 → 'A'-'Z'
        if (value >= 17 && value <= 42)
            return (char)('A' + (value - 17));

        throw new ArgumentException($"Valor inválido na conversão reversa: {value}");
    }

    private static long AlfanumericoParaLong(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor))
            throw new ArgumentException("Valor inválido");

        long resultado = 0;
        foreach (char c in valor)
        {
            int val = CharToValue(c);
            resultado = checked((resultado * 43) + val); // 43 base
        }
        return resultado;
    }

    private  static int AlfanumericoParaInt(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor))
            throw new ArgumentException("Valor inválido");

        int resultado = 0;
        foreach (char c in valor)
        {
            int val = CharToValue(c);
            resultado = checked((resultado * 43) + val); // 43 = base alfanumérica
        }
        return resultado;
    }

    // Conversão inversa: de número para alfanumérico, com tamanho fixo
    public string LongParaAlfanumerico(long numero, int tamanho)
    {
        if (numero < 0)
            throw new ArgumentException("Número inválido");

        char[] resultado = new char[tamanho];

        for (int i = tamanho - 1; i >= 0; i--)
        {
            int resto = (int)(numero % 43);
            numero /= 43;
            resultado[i] = ValueToChar(resto);
        }

        if (numero != 0)
            throw new InvalidOperationException("Número excede o tamanho esperado");

        return new string(resultado);
    }

    /// <summary>
    /// Tenta interpretar uma string como CNPJ válido. Retorna true se válido, false caso contrário.
    /// </summary>
    public static bool TryParse(string input, out Cnpj result)
    {
        result = null;
        if (string.IsNullOrWhiteSpace(input))
            return false;

        try
        {
            var normalized = Normalize(input);
            normalized = PadCnpjSomenteNumerico(normalized);
            if (!ValidarStringCnpj(normalized))
                return false;

            result = new Cnpj(normalized, alreadyValidated: true);
            return true;
        }
        catch
        {
            result = null;
            return false;
        }
    }

    /// <summary>
    /// Interpreta uma string como CNPJ e lança exceção se inválida.
    /// </summary>
    public static Cnpj Parse(string input)
    {
        if (!TryParse(input, out var result))
            throw new ArgumentException("CNPJ inválido");
        return result;
    }

    // Pesos fixos para cálculo dos DVs
    private static readonly int[] PesosPrimeiroDV = new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

    private static readonly int[] PesosSegundoDV = new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

}
