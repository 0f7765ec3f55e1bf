/*
 * Turns one delimited text line into a refNF element inside the substituted CTe's tomaICMS block
 * and appends it to the shared StringBuilder. Execute splits Data on Separator, reads cells by the
 * fixed indices below, and writes each child through the base class's AddTag, AddTagEmpty or
 * AddOptionalTag. A short line or any other failure is reported to Engine and stops the remaining
 * children, but the finally block still closes the element.
 */
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o campo do refNF da Tomada de Serviço do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// These are cell positions after the split; cell 0 is never read here.
		/// </summary>
		private static readonly int CNPJ_CPF = 1 ;
		private static readonly int mod = 2 ;
		private static readonly int serie = 3 ;
		private static readonly int subserie = 4 ;
		private static readonly int nro = 5 ;
		private static readonly int valor = 6 ;
		private static readonly int dEmi = 7 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			string[] cells = Data.Split(Separator);
			
			try 
			{
				sb.Append("<refNF>" ) ;

				// Picks the document tag by length: a 14-digit value goes to CNPJ, an 11-digit
				// value goes to CPF, and an empty cell also goes to CNPJ through AddTagEmpty.
				if(cells[CNPJ_CPF].Length > 11 || cells[CNPJ_CPF].Length == 0)
				{
					AddTagEmpty("CNPJ", cells[ CNPJ_CPF ], sb) ;
				}
				else
				{
					AddTag("CPF", cells[ CNPJ_CPF ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				}
					



				AddTag("mod", cells[ mod ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				AddTag("serie", cells[ serie ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				// subserie is the only child here that may be left out.
				AddOptionalTag("subserie", cells[ subserie ], sb  ) ;
				AddTag("nro", cells[ nro ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				AddTag("valor", cells[ valor ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				AddTag("dEmi", cells[ dEmi ], sb, 	ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>") ;
				
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormInfCteSub, 
					"<refNF>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<refNF>", "","Problema não identificado", exc.Message));
			}
			finally
			{
				// This runs after either catch as well, so every opened refNF is closed.
				sb.Append("</refNF>" );
			}
		}
	}

}
