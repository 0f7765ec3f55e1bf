/*
 * Reads versaoModal from field 1 and hands it with the element name infModal to AddAttributes,
 * which is the only write this command makes; no literal tag is appended here. The matching close
 * comes from the infModal footer command.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalHeaderCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int versaoModal = 1;

        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // A record without a second part throws on the index before AddAttributes runs, so
                // nothing reaches the builder and a Falta Campos error is logged instead.
                AddAttributes("infModal", "versaoModal", lines[versaoModal], sb, ConhecimentoInfCTeNormInfModal);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfModal, "<infModal>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfModal, "<infModal>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
