/*
 * Emits an infUnidCargaVazia element whose idUnidCargaVazia and tpUnidCargaVazia children come
 * from positions 1 and 2 of the first separated line of Data. The fragment is appended to the
 * caller's StringBuilder, and failures are recorded via Engine.CreateError instead of propagating.
 * The two AddTag calls pass each child's own tag as context, while the catch blocks report the
 * enclosing infUnidCargaVazia tag.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalAquavInfUnidCargaVaziaCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 0 is not read, so three or more fields are required.
		/// </summary>
		private static readonly int idUnidCargaVazia = 1;
		private static readonly int tpUnidCargaVazia = 2;

		public MDFeInfModalAquavInfUnidCargaVaziaCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    sb.Append("<infUnidCargaVazia>");

                    // The context argument here is the child's tag, not the parent's, unlike the
                    // error entries created below.
                    this.AddTag("idUnidCargaVazia", parts[idUnidCargaVazia], sb, ManifestoInfModalAquavInfUnidCargaVazia, "<idUnidCargaVazia>");
                    this.AddTag("tpUnidCargaVazia", parts[tpUnidCargaVazia], sb, ManifestoInfModalAquavInfUnidCargaVazia, "<tpUnidCargaVazia>");

                    sb.Append("</infUnidCargaVazia>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A record with fewer than three fields ends up here and is logged as Falta
                    // Campos against infUnidCargaVazia.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfUnidCargaVazia
                        , "<infUnidCargaVazia>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfUnidCargaVazia
                        , "<infUnidCargaVazia>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
