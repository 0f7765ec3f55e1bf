/*
 * Starts the infModal element by handing AddAttributes the versaoModal attribute value, taken from
 * field 1 of Data. Unlike most sibling commands, it splits all of Data rather than only its first
 * line, and it appends no tag text directly. CTeInfModalFooterCommand writes the closing
 * </infModal>.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfModalHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int versaoModal = 1;

        public CTeInfModalHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Because the whole string is split, a line break inside Data is not a boundary here;
            // fields are separated only by Separator.
            var lineHeader = Data.Split(Separator);

            try
            {
                AddAttributes("infModal", "versaoModal", lineHeader[versaoModal],sb, ConhecimentoInfModal);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfModal, "<infModal>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfModal, "<infModal>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
