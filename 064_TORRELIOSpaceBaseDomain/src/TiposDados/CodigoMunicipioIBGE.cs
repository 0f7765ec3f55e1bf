using Newtonsoft.Json;
using System.Linq;

namespace TORRELIO.Space.Base.Domain.TiposDados;

/// <summary>
/// Representa um código IBGE de município. É válido quando tem 7 dígitos
/// e começa com o código IBGE de uma unidade federativa.
/// Possui conversões implícitas para int e string e a partir de long e string.
/// The <see cref="CodigoMunicipioIBGE"/> type is immutable and can be safely shared between threads.
/// </summary>
public class CodigoMunicipioIBGE
{
    
    /// <summary>
    /// Must stay sorted in ascending order, because Valido uses BinarySearch.
    /// </summary>
    private static readonly int[] ListaCodigosEstadosFederacaoIBGE = {
        11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31,
        32, 33, 35, 41, 42, 43, 50, 51, 52, 53
        };

    private static readonly int TamanhoMaximoCodigoMunicipioIBGE = 7;
    private readonly int _codigoMunicipioIBGE;

    public CodigoMunicipioIBGE(long codigoMunicipio)
    {
        // Not validated, and the cast to int truncates a long out of range; check with Valido.
        _codigoMunicipioIBGE = (int) codigoMunicipio;
    }

    [JsonIgnore]    
    public string CodigoMunicipioTxt => ToString();

    public static implicit operator int(CodigoMunicipioIBGE codigoMunicipio)
    {
        return codigoMunicipio._codigoMunicipioIBGE;
    }

    public static implicit operator CodigoMunicipioIBGE(long codigoMunicipio)
    {
        return new CodigoMunicipioIBGE(codigoMunicipio);
    }

    public static implicit operator string(CodigoMunicipioIBGE codigoMunicipio)
    {
        return codigoMunicipio.ToString();
    }

    public static implicit operator CodigoMunicipioIBGE(string codigoMunicipio)
    {
        codigoMunicipio = RemoverCaractersNaoNumericos(codigoMunicipio);
        // Unparsable input, such as an empty string or more than 10 digits, becomes 0, which is
        // invalid.
        int.TryParse(codigoMunicipio, out int codigoMunicipioConvertido);

        return new CodigoMunicipioIBGE(codigoMunicipioConvertido);
    }

    private static string RemoverCaractersNaoNumericos(string codigoMunicipio)
    {
        return new string(codigoMunicipio.ToArray().Where(ch => char.IsDigit(ch)).ToArray());
    }

    [JsonIgnore]    
    public bool Valido
    {
        get
        {
            var stringCodigoMunicipioIBGE = _codigoMunicipioIBGE.ToString();

            if (CodigoMunicipioTemTamanhoDiferenteDoPadrao(stringCodigoMunicipioIBGE))
                return false;

            // The first two digits must be a state code, e.g. 3550308 starts with 35.
            var inicioCodigoIBGE = int.Parse(stringCodigoMunicipioIBGE.Substring(0, 2));

            return System.Array.BinarySearch(ListaCodigosEstadosFederacaoIBGE, inicioCodigoIBGE) >= 0;
        }
    }

    private bool CodigoMunicipioTemTamanhoDiferenteDoPadrao(string codigoMunicipio)
    {
        return !(codigoMunicipio.Length == TamanhoMaximoCodigoMunicipioIBGE);
    }

    public override string ToString() => _codigoMunicipioIBGE.ToString();
}
