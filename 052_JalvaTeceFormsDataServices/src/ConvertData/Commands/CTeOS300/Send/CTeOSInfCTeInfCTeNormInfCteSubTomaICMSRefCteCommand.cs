using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o campo do refCTe da Tomada de Serviço do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 1 holds the referenced document key; index 0 is the record marker.
		/// </summary>
		private static readonly int refCte = 1 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand(string data) : base(data)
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
				AddTag("refCte", cells[ refCte ], sb, 	ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>") ;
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
