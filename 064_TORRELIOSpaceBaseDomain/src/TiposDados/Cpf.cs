/*
 * Holds a CPF as a long that the constructor accepts only after recomputing both mod-11 check
 * digits over the 11-digit zero-padded text. The long and string implicit conversions and both
 * Parse overloads all pass through that constructor and throw ArgumentException on bad input. The
 * TryParse overloads validate first and return false with a null result instead. ToString and Raiz
 * rebuild the padded 11-digit form on each call.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace TORRELIO.Space.Base.Domain.TiposDados;

/// <summary>
/// Representa um CPF, com validação dos dígitos verificadores
/// The <see cref="Cpf"/> type is immutable and can be safely shared between threads.
/// </summary>
public class Cpf
{
    private const int Modulo11 = 11;
    private readonly long _numeroDoCpf;
    /// <summary>
    /// The weights fall from 10 for the nine base digits and from 11 for the ten digits that
    /// include the first check digit.
    /// </summary>
    private static readonly int[] MultiplicadorPrimeiroDigito = { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
    private static readonly int[] MultiplicadorUltimoDigito = { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

    public Cpf(long cpf)
    {
        if (!ValidarLongCpf(cpf))            
            throw new ArgumentException("CPF inválido.", nameof(cpf));
        
        _numeroDoCpf = cpf;
    }

    /// <summary>
    /// Valida a existência.
    /// </summary>
    [JsonIgnore]    
    public bool Valido => ValidarLongCpf(_numeroDoCpf);

    [JsonIgnore]
    public string CpfTxt => ToString();

    public static bool ValidarLongCpf(long numeroCpf)
    {
        if (CpfMenorOuIgualQueZero(numeroCpf))
        {
            return false;
        }

        // Modulo11 also serves as the CPF length, so a number with leading zeros gets them back
        // here.
        var valorEmString = numeroCpf.ToString(CultureInfo.GetCultureInfo("pt-BR")).PadLeft(Modulo11, '0');

        // Strings with one repeated digit pass the mod-11 arithmetic, so they are rejected before
        // it.
        if (Regex.Match(valorEmString, @"^(\d)\1*$").Success)
        {
            return false;
        }

        // The check digits are rebuilt from the first nine digits and the result must match the
        // whole input.
        var baseDoCalculo = valorEmString.Substring(0, 9);
        baseDoCalculo += CalcularDigito(baseDoCalculo.ToArray(), MultiplicadorPrimeiroDigito);
        baseDoCalculo += CalcularDigito(baseDoCalculo.ToArray(), MultiplicadorUltimoDigito);

        return valorEmString.Equals(baseDoCalculo);
    }

    public static bool ValidarStringCpf(string numeroCpf)
    {
        // 1) null / vazio / tamanho errado
        if (string.IsNullOrWhiteSpace(numeroCpf) || numeroCpf.Length != 11)
            return false;

        // 2) repetidos: "00000000000", "11111111111", …
        if (numeroCpf.All(c => c == numeroCpf[0]))
            return false;

        // 3) tenta converter em long e reaproveitar ValidarLongCpf(long)
        return long.TryParse(numeroCpf, out var cpfLong) && ValidarLongCpf(cpfLong);
    }

    public static bool TryParse(string cpf, out Cpf resultado)
    {
        resultado = null;

        // Only text that long.TryParse accepts as a whole gets through, so punctuated input
        // returns false here, while the implicit string conversion strips non-digits first.
        if (long.TryParse(cpf, out long cpfLong))        
            return TryParse(cpfLong, out resultado);        

        return false;
    }

    public static Cpf Parse(string cpf)
    {
        return cpf;
    }

    public static bool TryParse(long cpf, out Cpf resultado)
    {
        if (ValidarLongCpf(cpf))
        {
            resultado = new Cpf(cpf);
            return true;
        }

        resultado = null;
        return false;
    }

    public static Cpf Parse(long cpf)
    {
        return cpf;
    }

    public override string ToString()
    {
        return _numeroDoCpf.ToString().PadLeft(Modulo11, '0');
    }

    private static bool CpfMenorOuIgualQueZero(long valorCpf) => valorCpf <= 0;

    /// <summary>
    /// Sums digit times weight and maps the remainder mod 11, for example 3 to 11 - 3 = 8, and 0 or
    /// 1 to 0.
    /// </summary>
    private static string CalcularDigito(char[] sequencia, int[] multiplicador)
    {
        var soma = Enumerable
            .Range(0, sequencia.Length)
            .Select(indice => (Convert.ToInt16(sequencia[indice].ToString()) * multiplicador[indice]))
            .Sum();

        var sobra = (soma % Modulo11);

        return (sobra < 2 ? 0 : Modulo11 - sobra).ToString();
    }

    public static implicit operator long(Cpf cpf)
    {
        return cpf._numeroDoCpf;
    }

    public static implicit operator Cpf(long cpf)
    {
        return new Cpf(cpf);
    }

    public static implicit operator string(Cpf cpf)
    {
        return cpf._numeroDoCpf.ToString();
    }

    public static implicit operator Cpf(string cpf)
    {
        cpf = RemoverCaractersNaoNumericos(cpf);
        // If parsing fails, cpfLong stays 0 and the constructor rejects it as invalid.
        long.TryParse(cpf, out long cpfLong);

        return new Cpf(cpfLong);
    }

    private static string RemoverCaractersNaoNumericos(string cpf)
    {
        return new string(cpf.ToArray().Where(ch => char.IsDigit(ch)).ToArray());
    }

    public string Raiz
    {
        get
        {
            // The root is the first 8 digits of the padded form.
            var cpfRaiz = _numeroDoCpf.ToString().PadLeft(Modulo11, '0');
            return cpfRaiz.Substring(0, 8);
        }
    }

    public string ValorFormatado()
    {
        return _numeroDoCpf.ToString(@"000\.000\.000\-00");
    }
}
