/*
 * Informix driver that writes paging values into the SQL text instead of binding them as
 * parameters.
 */
namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.InformixStrategy
{
    using global::NHibernate.Driver;
    using System.Data;

    public class ExtendedInformixDriver : IfxDriver
    {
        public override void AdjustCommand(System.Data.Common.DbCommand command)
        {
            // Each rewrite reads the first parameter and removes it, so skip has to be handled
            // before first. With "skip ? first ?" and parameters 10 and 5, the text becomes "skip
            // 10 first 5" and both parameters are removed.
            if (command.CommandText.Contains("skip ?"))
            {
                var parameter = (IBM.Data.Informix.IfxParameter) command.Parameters[0];

                command.CommandText = command.CommandText.Replace("skip ?", "skip " + parameter.Value);
                command.Parameters.RemoveAt(0);
            }

            if (command.CommandText.Contains("first ?"))
            {
                var parameter = (IBM.Data.Informix.IfxParameter) command.Parameters[0];

                command.CommandText = command.CommandText.Replace("first ?", "first " + parameter.Value);
                command.Parameters.RemoveAt(0);
            }
        }
    }
}
