/*
 * Opens a rem element from the first line of Data and writes its identifying children: CNPJ or CPF
 * from field 1, then IE, xNome, xFant and fone. Only CPF and xNome go through AddTag with the
 * record code and group. IE, xFant and fone are optional, and CNPJ uses AddTagEmpty. The element
 * is left open for the footer command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeRemHeaderCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private readonly int cnpj_cpf = 1;
        private readonly int IE = 2;
        private readonly int xNome = 3;
        private readonly int xFant = 4;
        private readonly int fone = 5;

        public CTeRemHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader dtte = new StringReader(Data))
            {
                sb.Append("<rem>");
                string[] dttes = dtte.ReadLine().Split(Separator);
                try
                {
                    // The length picks the tag. One to eleven characters go to CPF, so an
                    // 11-character value is written as CPF while a 14-character value goes to
                    // CNPJ. An empty field also takes the CNPJ branch through AddTagEmpty.
                    if (dttes[cnpj_cpf].Length > 11 || dttes[cnpj_cpf].Length == 0)
                    {
                        AddTagEmpty("CNPJ", dttes[cnpj_cpf], sb);
                    }
                    else
                    {
                        AddTag("CPF", dttes[cnpj_cpf], sb, AbstractTransformToXmlCTe400.ConhecimentoRem, "<rem>");
                    }
                    
                    AddOptionalTag("IE", dttes[IE], sb);
                    AddTag("xNome", dttes[xNome], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRem, "<rem>");
                    AddOptionalTag("xFant", dttes[xFant], sb);
                    AddOptionalTag("fone", dttes[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Tags written before the missing field stay in sb, and rem remains open.
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRem,
                        "<rem>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRem,
                        "<rem>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
