/*
 * Declares a repository holding a settable database connection that callers open, close and
 * dispose.
 */
using System;
using System.Data.Common;

namespace TORRELIO.MicroServico.Base.Repositorios
{
    public interface IRepositorio : IDisposable
    {
        DbConnection Connection { get; set; }
        void Open();
        void Close();
    }
}
