using TORRELIO.Space.Base.Domain.Enum;
using Newtonsoft.Json;
using System;

namespace TORRELIO.Space.Base.Domain.TiposDados;

/// <summary>
/// Representa uma Unidade Federativa do Brasil pelo seu código IBGE.
/// Possui conversão implícita de string (sigla, sem distinção entre maiúsculas e minúsculas), e é imutável.
/// The <see cref="UF"/> type is immutable and can be safely shared between threads.
/// </summary>
public class UF
{   
    /// <summary>
    /// Sorted ascending, with its index aligned to ListaCodigosEstadosFederacao; 99 pairs with
    /// "EX". Both arrays must change together.
    /// </summary>
    private static readonly short[] ListaCodigosEstadosFederacaoIBGE = {
                                                11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31,
                                                32, 33, 35, 41, 42, 43, 50, 51, 52, 53, 99
                                                };


    private static readonly string[] ListaCodigosEstadosFederacao = { "RO", "AC", "AM",
                "RR", "PA", "AP", "TO", "MA", "PI", "CE", "RN", "PB", "PE", "AL", "SE", "BA", "MG", "ES",
                "RJ", "SP", "PR", "SC", "RS", "MS", "MT", "GO", "DF", "EX" };

    private static readonly long UnidadeFederacaoIBGEInvalida = -1;

    private readonly short _unidadeFederativaIBGE;

    public UF(long unidadeFederativa)
    {        
        // Not validated; a value outside the short range is truncated. Check with Valido.
        _unidadeFederativaIBGE = (short)unidadeFederativa;
    }

    public UF(short unidadeFederativa)
    {
        _unidadeFederativaIBGE = unidadeFederativa;
    }

    [JsonIgnore]
    public string UFTxt => ToString();

    public override string ToString()
    {
        var indice = System.Array.BinarySearch(ListaCodigosEstadosFederacaoIBGE, _unidadeFederativaIBGE);

        if (indice >= 0)
            return ListaCodigosEstadosFederacao[indice];

        // Unknown codes print as their number, e.g. -1 prints as "-1".
        return ToStringIBGE();
    }

    /// <summary>
    /// Retorna o código IBGE da unidade federacao como string.
    /// </summary>
    public string ToStringIBGE()
    {
        return _unidadeFederativaIBGE.ToString();
    }

    /// <summary>
    /// Busca o código IBGE de acordo com a unidade federacao.
    /// </summary>
    /// <returns>
    /// Retorna o código da propriedade _unidadeFederativaIBGE.
    /// </returns>
    public short CodigoIBGE()
    {
        return _unidadeFederativaIBGE;
    }

    public static implicit operator int(UF unidadeFederativa)
    {
        return unidadeFederativa._unidadeFederativaIBGE;
    }

    public static implicit operator short(UF unidadeFederativa)
    {
        return unidadeFederativa._unidadeFederativaIBGE;
    }

    public static implicit operator UF(long unidadeFederativa)
    {
        return new UF(unidadeFederativa);
    }

    public static implicit operator UF(short unidadeFederativa)
    {
        return new UF(unidadeFederativa);
    }

    public static implicit operator string(UF unidadeFederativa)
    {
        return unidadeFederativa.ToString();
    }

    public static implicit operator EstadoEnum(UF unidadeFederativa)
    {
        return (EstadoEnum)(short)unidadeFederativa;
    }

    public static implicit operator UF(EstadoEnum unidadeFederativa)
    {
        // For an enum, GetHashCode returns its underlying value, which is taken as the IBGE code.
        return new UF(unidadeFederativa.GetHashCode());
    }

    /// <summary>
    /// Realiza a conversão implícita de string para <see cref="UF"/>.
    /// </summary>
    /// <param name="unidadeFederacao">String que sera convertida em <see cref="UF"/>.</param>
    public static implicit operator UF(string unidadeFederacao)
    {
        if (string.IsNullOrEmpty(unidadeFederacao))
            return new UF(UnidadeFederacaoIBGEInvalida);

        unidadeFederacao = unidadeFederacao.ToUpper();

        var indice = System.Array.FindIndex(ListaCodigosEstadosFederacao,
                                            elemento => elemento == unidadeFederacao);

        // An unknown abbreviation results in code -1, and Valido returns false.
        return new UF(indice >= 0 ? ListaCodigosEstadosFederacaoIBGE[indice] : UnidadeFederacaoIBGEInvalida);
    }
    [JsonIgnore]
    public bool Valido => System.Array.BinarySearch(ListaCodigosEstadosFederacaoIBGE, _unidadeFederativaIBGE) >= 0;
}
