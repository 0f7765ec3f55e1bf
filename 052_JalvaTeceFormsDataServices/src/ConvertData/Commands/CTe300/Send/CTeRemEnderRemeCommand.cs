using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /*
    ==========================================================================
    Campo    Descrição                                                   TAM
    E05      Endereço do Remetente                                     pai-E05
    E06      Logradouro (texto livre sem numero, complemento, bairro)  2-255 C
    E07      Número                                                    1-60  C
    E08      Complemento                                               1-60  C
    E09      Bairro                                                    2-60  C
    E10      Código do Municipio do Emitetnte (Informar 9999999)       7     N
    E11      Nome do Municipio do Emitetnte                            2-60  C
    E12      Código do Pais do emitente  - Brasil (informa valor 1058) 4     N
    E13      Descrição do País do Emitente - Brasil (informa valor BRASIL) C
    */
    public class CTeRemEnderRemeCommand : CTeUtilExecuteAddress
    {
        /// <summary>
        /// All address handling is inherited; grupo is passed to the base, which labels the sender
        /// address group.
        /// </summary>
        public CTeRemEnderRemeCommand(string data, string grupo) : base(data, grupo)
        {

        }
    }
}
