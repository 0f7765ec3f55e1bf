/*
 * Opens an infNFe element and writes chave through AddTag, then PIN and dPrev through
 * AddOptionalTag, all from one record. The element is left open for
 * CTeInfCTeNormInfDocInfNFeFooterCommand to close.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfNFeHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfDocInfNFeHeaderCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				var dataFields = stringReader.ReadLine().Split(Separator);
				try
				{
					// This is appended inside the try but before any indexing, so even a failed
					// record leaves an opened infNFe in the buffer.
					sb.Append("<infNFe>");
					AddTag("chave", dataFields[chave], sb, ConhecimentoInfDocInfNFe, "<infNFe>");
					AddOptionalTag("PIN", dataFields[PIN], sb);
					AddOptionalTag("dPrev", dataFields[dPrev], sb);
				}
				catch (System.IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfNFe, "<infNFe>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfNFe, "<infNFe>", "", "Problema não identificado", e.Message));
					return;
				}
			}
		}
		/// <summary>
		/// dPrev at index 3 means a line needs four fields, even when PIN and dPrev are empty.
		/// </summary>
		private static readonly int chave = 1;
		private static readonly int PIN = 2;
		private static readonly int dPrev = 3;
	}
}
