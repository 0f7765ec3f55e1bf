using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar os campos referentes a Fatura do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Cobrança / Fatura.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormCobrFatCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Cell positions in the split line; index 0 is taken by the record marker, so the invoice
		/// fields start at 1.
		/// </summary>
		private static readonly int nFat = 1 ;
		private static readonly int vOrig = 2 ;
		private static readonly int vDesc = 3 ;
		private static readonly int vLiq = 4 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormCobrFatCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormCobrFatCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			// Splitting keeps empty cells, so an empty field still occupies its slot and the later
			// indexes stay aligned.
			string[] cells = Data.Split(Separator);
			
			try 
			{
				// All four invoice fields are optional; a line that is too short is reported as
				// missing fields rather than producing a partial fat element.
				AddOptionalTag("nFat", cells[ nFat ], sb ) ;
				AddOptionalTag("vOrig", cells[ vOrig ], sb ) ;
				AddOptionalTag("vDesc", cells[ vDesc ], sb ) ;
				AddOptionalTag("vLiq", cells[ vLiq ], sb ) ;
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormCobrFat, 
					"<fat>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrFat, "<fat>", "","Problema não identificado", exc.Message));
			}
		}
	}

}
