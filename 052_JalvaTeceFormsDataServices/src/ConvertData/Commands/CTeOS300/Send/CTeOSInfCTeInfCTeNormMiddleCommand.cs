using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar os tratar os campos do refCTeCanc da infCTeNorm do bloco OS: Conhecimento / Informações do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormMiddleCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 1 holds the cancelled document reference; index 0 is the record marker.
		/// </summary>
		private static readonly int refCTeCanc = 1 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormMiddleCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormMiddleCommand(string data) : base(data)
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

			    // Optional: an empty cell writes nothing, while a line without index 1 is reported
			    // as missing fields under infCTeNorm.
			    AddOptionalTag("refCTeCanc", cells[ refCTeCanc ], sb );
			
			}
			catch( System.IndexOutOfRangeException ioore) 
			{ 
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNorm, 
					"<infCTeNorm>", 
					"", 
					"Falta Campos", 
					ioore.Message )); 

			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNorm, "<infCTeNorm>", "","Problema não identificado", exc.Message));
			}
			
			
		}
	}

}
