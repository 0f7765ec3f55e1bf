/*
 * Passes the element name infModal, the attribute name versaoModal and field 1 of Data to
 * AddAttributes, instead of appending a tag directly. The element is not closed here; the infModal
 * footer command appends </infModal>. Errors are logged under ConhecimentoInfModal with <infModal>
 * as the parent.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfModalHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int versaoModal = 1;
        public CTeInfModalHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] array = this.Data.Split(Separator);
            try
            {
                // Example: a record holding only index 0 throws while array[1] is read, before
                // AddAttributes runs, so this command writes nothing for infModal and only logs
                // 'Falta Campos'.
                AddAttributes("infModal", "versaoModal", array[versaoModal], sb, ConhecimentoInfModal);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoInfModal, "<infModal>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoInfModal, "<infModal>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
