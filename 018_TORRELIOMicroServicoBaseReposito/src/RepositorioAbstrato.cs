/*
 * Gives repositories a shared connection that Open opens only when closed, Close closes, and
 * Dispose closes and then detaches.
 */
using System.Data;
using System.Data.Common;

namespace TORRELIO.MicroServico.Base.Repositorios
{
    public abstract class RepositorioAbstrato : IRepositorio
    {
        public DbConnection Connection { get; set; }

        public virtual void Dispose()
        {
            Connection?.Close();
            // Clearing the reference makes later Open and Close calls do nothing.
            Connection = null;
        }

        public virtual void Close()
        {
            Connection?.Close();
        }

        public virtual void Open()
        {
            // Only a Closed state triggers Open, so an already open connection is left as is.
            if (Connection?.State == ConnectionState.Closed)
            {
                Connection?.Open();
            }
        }
    }
}
