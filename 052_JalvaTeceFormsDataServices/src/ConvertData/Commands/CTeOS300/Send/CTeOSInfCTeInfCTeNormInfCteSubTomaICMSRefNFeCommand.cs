using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o campo do refNFe da Tomada de Serviço do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 1 holds the key of the referenced electronic invoice; index 0 is the record
		/// marker.
		/// </summary>
		private static readonly int refNFe = 1 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(string data) : base(data)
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
				// Required; errors are filed under the infCteSub block with tomaICMS as the parent
				// tag.
				AddTag("refNFe", cells[ refNFe ], sb, 	ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>") ;
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormInfCteSub, 
					"<tomaICMS>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>", "","Problema não identificado", exc.Message));
			}
		
		}
	}

}
