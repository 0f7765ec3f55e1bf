/*
 * Turns one delimited line into a single tag whose name and value both come from the data, so the
 * set of tags this command can emit is not fixed in code. Errors are recorded through
 * Engine.CreateError against the DocumentoDados group and are not rethrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDocumentoCamposCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeDocumentoCamposCommand(String data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Field 1 is the tag name and field 2 its value: fields X, nome, abc become
                // AddTag("nome", "abc", ...); a line with fewer than three fields throws before
                // AddTag is called.
                AddTag(split[nType], split[nValue], sb, AbstractTransformToXmlCTeSimp400.DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.DocumentoDados
                                    , "<boleto>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.DocumentoDados
                                    , "<boleto>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
