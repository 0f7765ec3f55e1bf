/*
 * Passes the versaoModal value from column 1 of the whole Data string to AddAttributes, together
 * with the infModal element name and the versaoModal attribute name. Unlike the other header
 * commands, it appends no literal tag itself. CTeInfModalFooterCommand appends the matching
 * </infModal>.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfModalHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int versaoModal = 1;

        public CTeInfModalHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            var readLine = Data.Split(Separator);
            try
            {
                // If column 1 is missing, the indexing throws before AddAttributes runs. This
                // command then writes nothing to sb, and the failure is reported as 'Falta Campos'
                // under ConhecimentoInfModal.
                AddAttributes("infModal", "versaoModal", readLine[versaoModal], sb, ConhecimentoInfModal);
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfModal, "<infModal>", "", "Falta Campos",
                    exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfModal, "<infModal>", "",
                    "Problema não identificado", exception.Message));
            }
        }
    }
}
