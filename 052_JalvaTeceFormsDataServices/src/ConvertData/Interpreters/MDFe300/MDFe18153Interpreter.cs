namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	/// <summary>
	/// Checks a 18153 record (&lt;infUnidCarga&gt;): its parent must be 18151 and the next record must be one
	/// of its own children, a later record of the same group or a record that may follow the group.
	/// </summary>
	internal class MDFe18153Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18153";
			var fields = "<infUnidCarga>";
			var fatherLine = "18151";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var nextLinesAllowed = "18154;18153;18151;18157;18110;18130;18150;18100;18500;18700;19000";
			if (nextLinesAllowed.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLinesAllowed);

			return null;
		}
	}
}
