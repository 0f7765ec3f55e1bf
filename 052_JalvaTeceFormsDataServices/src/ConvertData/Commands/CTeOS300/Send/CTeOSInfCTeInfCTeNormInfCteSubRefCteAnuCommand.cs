using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar os campos de do CTe Anulado  do bloco correspondente a tomada de serviço subs
	/// do bloco OS: Conhecimento / Informações do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 1 holds the cancelled document reference; index 0 is the record marker.
		/// </summary>
		private static readonly int refCteAnu = 1 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand(string data) : base(data)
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
				// Required; the error is reported under the infCteSub parent even though the field
				// has its own block identifier.
				AddTag("refCteAnu", cells[ refCteAnu ], sb, 	ConhecimentoInfCTeNormInfCteSubRefCteAnu, "<infCteSub>") ;
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormInfCteSubRefCteAnu, 
					"<infCteSub>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSubRefCteAnu, "<infCteSub>", "","Problema não identificado", exc.Message));
			}
		}
	}

}
