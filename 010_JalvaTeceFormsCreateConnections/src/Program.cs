/*
 * Ensures the CTe and then the MDFe Conexao pairs exist, inserting each pair only when its check
 * finds none, and reports the outcome as the process exit code.
 */
using System;
using System.CodeDom;

namespace JalvaTec.eForms.CreateConnections
{
    public class Program
    {
        static int Main()
        {
            bool cteInserted = false,
                mdfeInserted = false;

            try
            {
                if (!DatabaseAccessImpl.Has300Connection(ConnectionKind.CTe))
                {
                    DatabaseAccessImpl.InsertConnections(ConnectionKind.CTe);
                    cteInserted = true;
                }
            }
            catch (Exception exCTe)
            {
                Utility.LogErrorOnStackTrace(exCTe);
                // A CTe failure stops before MDFe is tried.
                return 5;
            }

            try
            {
                if (!DatabaseAccessImpl.Has300Connection(ConnectionKind.MDFe))
                {
                    DatabaseAccessImpl.InsertConnections(ConnectionKind.MDFe);
                    mdfeInserted = true;
                }
            }
            catch (Exception exMDFe)
            {
                Utility.LogErrorOnStackTrace(exMDFe);
                // Rows inserted for CTe stay in place when MDFe then fails.
                return 6;
            }

            // 2 means only MDFe was inserted, 3 only CTe, 4 neither because both pairs already
            // existed, and 1 both.
            if (!cteInserted & mdfeInserted) return 2;
            if (cteInserted && !mdfeInserted) return 3;
            if (!cteInserted && !mdfeInserted) return 4;

            return 1;
        }
    }
}
