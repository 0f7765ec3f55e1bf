using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Department;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.Department
{
    /// <summary>
    /// Implementação da lógica de negócio relacionada aos departamentos.
    /// </summary>
    public class DepartmentServiceImpl : IDepartmentService, IBusinessService
    {
        /// <summary>
        /// Expressão para validar o nome
        /// </summary>
        private static readonly Regex DepartmentnNameExpression = new Regex("^[\\w\\s_\\-]+$");

        /// <summary>
        /// Adiciona um departamento.
        /// </summary>
        /// <param name="objDepartment"></param>
        /// <returns></returns>
        public int AddDepartment(DepartmentVO objDepartment)
        {
            // Each call opens its own connection, and it is disposed when the method returns, so
            // calls share no transaction with one another.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                return dao.AddDepartment(objDepartment);
            }
        }

        /// <summary>
        /// Atualiza o departamento.
        /// </summary>
        /// <param name="objDepartment"></param>
        public void SetDepartment(DepartmentVO objDepartment)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                dao.SetDepartment(objDepartment);
            }
        }

        /// <summary>
        /// Remove o departamento.
        /// </summary>
        public void RemoveDepartment(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                dao.RemoveDepartment(id);
            }
        }

        /// <summary>
        /// Valida o nome do departamento.
        /// </summary>
        /// <param name="objDepartment"></param>
        public void CheckDepartment(DepartmentVO objDepartment)
        {
            // A null or empty name is rejected before the pattern runs. The pattern allows only
            // word characters, whitespace, underscores and hyphens. In .NET, \w matches letters
            // and digits in any script, so accented names pass.
            if (String.IsNullOrEmpty(objDepartment.Nome))
                throw new BusinessException("O nome do departamento deve ser preenchido");
            else if (!DepartmentnNameExpression.IsMatch(objDepartment.Nome))
                throw new BusinessException("Existe caractere(s) inválido(s) no nome do departamento");
        }

        /// <summary>
        /// Retorna todos os departamentos cadastrados.
        /// </summary>
        /// <returns></returns>
        public List<DepartmentVO> GetAllDepartments()
        {
            List<DepartmentVO> departments = new List<DepartmentVO>();
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                departments = dao.GetAllDepartments();
            }

            return departments;
        }

        /// <summary>
        /// Retorna o departamento de acordo com o ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DepartmentVO GetDepartmentById(int id)
        {
            // The result is read while the connection is open and returned only after the
            // connection has been disposed.
            DepartmentVO objDepartment;
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                objDepartment = dao.GetDepartmentById(id);
            }

            return objDepartment;
        }

        /// <summary>
        /// Verifica se o departamento pode ser removido.
        /// </summary>
        /// <param name="id"></param>
        public void CheckDepartmentForDelete(int id)
        {
            // This method returns nothing, so a refusal can only surface as an exception from the
            // DAO call.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                dao.CheckDepartmentForDelete(id);
            }
        }

        /// <summary>
        /// Verifica se já existe um departamento com o mesmo nome.
        /// </summary>
        /// <param name="name">Name of the department.</param>
        /// <returns></returns>
        public bool ExistDepartment(string name)
        {
            // The name goes to the DAO unchanged, so how names are compared is decided there.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IDepartmentDAO dao = (IDepartmentDAO)provider.GetDAO(DAOConst.DepartmentDAO, cnn);
                return dao.ExistDepartment(name);
            }
        }
    }
}
