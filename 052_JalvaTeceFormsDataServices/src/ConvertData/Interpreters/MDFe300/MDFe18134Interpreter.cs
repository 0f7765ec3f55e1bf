namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	/// <summary>
	/// Checks a 18134 record (&lt;lacUnidCarga&gt;): its parent must be 18133 and the next record must be one
	/// of its own children, a later record of the same group or a record that may follow the group.
	/// </summary>
	internal class MDFe18134Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18134";
			var fields = "<lacUnidCarga>";
			var fatherLine = "18133";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var nextLinesAllowed = "18134;18133;18131;18137;18110;18130;18150;18100;18500;18700;19000";
			if (nextLinesAllowed.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLinesAllowed);

			return null;
		}
	}
}
