using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Enumerations;
using JalvaTec.eForms.DataServices.ConvertData.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.New.Core.Business.DTO.Error;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public static class TransformExtension
    {
        /// <summary>
        /// Converte uma lista de erros VO (TransformError) do TransformEngine para uma lista de ErrorDTO (DataServices) para uso no Sefaz Emissor.
        /// </summary>
        /// <param name="source">Lista de TransformErros (Em DataServices)</param>
        /// <returns></returns>
        public static List<IErrorDTO> ToErrorDTOList(this List<TransformError> source)
        {
            // Creates one ErrorDTO per TransformError in source order. An empty list gives an
            // empty list, and a null source throws ArgumentNullException from Select.
            return source.Select(errorVO => new ErrorDTO(errorVO.NumberLine, errorVO.IdGroup, errorVO.GroupName, errorVO.Tag, errorVO.Description, errorVO.Except)).Cast<IErrorDTO>().ToList();
        }
    }
}
