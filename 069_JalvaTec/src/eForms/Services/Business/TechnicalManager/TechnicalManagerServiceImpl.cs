using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.Informix;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;
using JalvaTec.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.TechnicalManager
{
    /// <summary>
    /// Classe de implementação do Service que trata as regras de negócio para Entrada Técnica
    /// @since 04/03/2013
    /// </summary>
    class TechnicalManagerServiceImpl : ITechnicalManagerService
    {
        /// <summary>
        /// Retorna os dados referentes às entradas técnicas
        /// @since 04/03/2013
        /// </summary>
        /// <returns>Lista de entradas técnicas</returns>
        public DataSet GetTechnicalManagers()
        {
            // Each method opens its own connection and binds the DAO to it. The connection is
            // disposed as soon as the DAO call returns.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.GetTechnicalManagers();
            }
        }

        /// <summary>
        /// Insere entrada técnica a partir de um DTO passado 
        /// @param TechnicalManagerVO - Entity Bean
        /// @since 04/03/2013
        /// </summary>
        public void AddTechnicalManagers(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.AddTechnicalManagers(technicalManagers, enterprises);
            }
        }


        /// <summary>
        /// Salva entrada técnica a partir de um DTO passado
        /// @param TechnicalManagerVO - Entity Bean
        /// @since 04/03/2013
        /// </summary>
        public void SetTechnicalManager(TechnicalManagerVO technicalManagers, List<EnterpriseVO> enterprises)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.SetTechnicalManager(technicalManagers, enterprises);
            }
        }

        /// <summary>
        ///  Exclui entrada técnica a partir do ID passado
        /// @since 04/03/2013
        /// </summary>
        /// <param name="id">ID da entrada técnica a ser excluída</param>
        public void RemoveTechnicalManager(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.RemoveTechnicalManager(id);
            }
        }

        /// <summary>
        /// Retorna os dados referentes a uma entrada Técnica 
        /// @param id - entrada técnica
        /// @since 04/03/2013
        /// </summary>
        /// <returns>Retorna entrada técnica</returns>
        public TechnicalManagerVO GetTechnicalManager(long id)
        {
            TechnicalManagerVO EntryTechnical = new TechnicalManagerVO();

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                
                DataSet ds = techManDAO.GetTechnicalManager(id);

                // Returns null when the id is not found, so callers must check for it.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;

                EntryTechnical = BuildTechnicalManager(ds.Tables[0].Rows[0]);
            }

            return EntryTechnical;
        }

        /// <summary>
        /// método que verifica se CNPJ está relacionado com alguma entrada técnica
        /// e também verifica se a uf passada está compreendida na entrada técnica.
        /// Regra: EntryTechnical e EntryTecUF devem ser únicos para cada EntryDocument
        /// @since 09/04/2013
        /// </summary>
        /// <param name="cnpj">CNPJ</param>
        /// <param name="estateCode">Unidade Federativa</param>
        /// <param name="jobType">Tipo do job</param>
        /// <returns>Retorna entrada técnica caso exista relação entre entrada técnica e documento e CNPJ e UF</returns>
        public TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobType jobType)
        {
            // Lookup order: the full CNPJ, then the 8-digit root (only outside the central
            // environment), then the default for the UF and job type, and finally null.
            TechnicalManagerVO EntryTechnical = new TechnicalManagerVO();

            IProvider provider = DatabaseContext.Instance.Provider;

            using(IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                DataSet ds = techManDAO.GetTechnicalManager(cnpj, estateCode, jobType);

                // 01/02/2019 - Se o CNPJ com matriz/filial não for encontrado, 
                // verifica somente pelos 8 primeiros dígitos since.1302062.89 - [832,78934]
                if (ds.Tables[0].Rows.Count == 0 && !GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // 01/02/2019 - Complementa o CNPJ com 0's para enviar 14 dígitos para o método @since.1301240.121
                    var cnpjOnlyHeadOffice = cnpj.PadLeft(14, '0').Substring(0, 8);
                    // Example: "1234567000189" (13 digits) becomes "01234567000189", whose root is
                    // "01234567". Padding to 14 first means Substring(0, 8) never fails on short
                    // input.
                    ds = techManDAO.GetTechnicalManager(cnpjOnlyHeadOffice, estateCode, jobType);
                }

                if (ds.Tables[0].Rows.Count == 0)
                {
                    // For an int-based enum, GetHashCode returns the enum's numeric value.
                    long techManId = techManDAO.GetDefaultTecnicalManagerID(estateCode, jobType.GetHashCode());

                    if (techManId > 0)
                    {
                        // This call opens a second connection while the current one is still open.
                        return GetTechnicalManager(techManId);
                    }

                    return null;
                }

                // 26/03/2019 - Prioriza ET padrão (IsDefault)
                var lstTechMan = new List<TechnicalManagerVO>(ds.Tables[0].Rows.Count);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstTechMan.Add(BuildTechnicalManager(dr));
                }

                // When several rows match, the row marked IsDefault wins. If none is marked, the
                // first row in DAO order is used.
                if (lstTechMan.Any(x => x.IsDefault))
                    EntryTechnical = lstTechMan.First(x => x.IsDefault);
                else
                    EntryTechnical = lstTechMan.First();
            }

            return EntryTechnical;
        }

        /// <summary>
        /// Constrói a Entrada Técnica a partir de uma linha da tabela EntryTechnical
        /// 23/01/2013
        /// </summary>
        private TechnicalManagerVO BuildTechnicalManager(DataRow drLine)
        {
            try
            {
                TechnicalManagerVO technicalManager = new TechnicalManagerVO();
                // The numeric and boolean columns must not be null, because Convert throws on
                // DBNull for them. Convert.ToString turns DBNull into an empty string.
                technicalManager.Id = Convert.ToInt64(drLine["ID"]);
                technicalManager.Uf = Convert.ToInt32(drLine["UF"]);
                technicalManager.JobType = Convert.ToInt32(drLine["JOBTYPE"]);
                technicalManager.Cnpj = Convert.ToString(drLine["CNPJ"]);
                technicalManager.Contact = Convert.ToString(drLine["CONTACT"]);
                technicalManager.Email = Convert.ToString(drLine["EMAIL"]);
                technicalManager.Phone = Convert.ToString(drLine["PHONE"]);
                technicalManager.IdCSRT = Convert.ToString(drLine["IDCSRT"]);
                technicalManager.IsDefault = Convert.ToBoolean(drLine["ISDEFAULT"]);

                // CSRT is optional. A null column leaves the property at its default.
                if (!drLine.IsNull("CSRT"))
                {
                    // The current key is tried first, then the older key. If both fail, the second
                    // exception propagates and the whole row fails to build.
                    try
                    {
                        // tenta descriptografar o CSRT
                        technicalManager.CSRT = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(drLine["CSRT"]));
                    }
                    catch
                    {
                        // se não conseguir, sendo o CSRT de um registro que não foi editado,
                        // tenta descriptografar com a chave antiga
                        technicalManager.CSRT = Cryptography.Decrypt(Cryptography.RespTecKeyOld, Convert.ToString(drLine["CSRT"]));
                    }
                }

                return technicalManager;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adiciona empresa a partir de um DTO passado 
        /// @param EnterpriseVO - Entity Bean
        /// @since 08/05/2014
        /// </summary>
        public void AddEnterprise(EnterpriseVO enterprise)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.AddEnterprise(enterprise);
            }
        }

        /// <summary>
        /// Altera Empresa a partir de um DTO passado
        /// @param EnterpriseVO - Entity Bean 
        /// @since 08/05/2014
        /// </summary>
        public void EditEnterprise(EnterpriseVO enterprise)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.EditEnterprise(enterprise);
            }
        }

        /// <summary>
        /// Checa se tem algum job vinculado com a empresa
        /// @param enterpriseId - Identificador da Empresa
        /// @since 08/05/2014
        /// </summary>
        public bool CanRemoveEnterprise(long enterpriseId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.CanRemoveEnterprise(enterpriseId);
            }
        }

        /// <summary>
        /// Checa existencia de uma Empresa
        /// @param enterpriseName - nome da Empresa
        /// @since 08/05/2014
        /// </summary>
        public bool ExistEnterprise(string enterpriseName, long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.ExistEnterprise(enterpriseName, id);
            }
        }


        /// <summary>
        /// Checa existencia de uma Empresa pelo CNPJ
        /// @param cnpj - CNPJ da Empresa
        /// @since 08/05/2014
        /// </summary>
        public bool ExistEnterpriseWithCnpj(string cnpj, long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.ExistEnterpriseWithCnpj(cnpj, id);
            }
        }

        /// <summary>
        ///  Exclui uma Empresa a partir do ID passado
        ///  ID = código da Empresa
        /// @param id - Id da Empresa a ser excluida
        /// @since 08/05/2014
        /// </summary>
        public void RemoveEnterprise(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                techManDAO.RemoveEnterprise(id);
            }
        }

        /// <summary>
        /// Lista Empresas para uma entrada Técnica 
        /// @param id - entrada técnica
        /// @since 08/05/2014
        /// </summary>
        /// <returns>Retorna lista de empresas</returns>
        public List<EnterpriseVO> GetEnterprisesByTechnicalManager(long id)
        {
            List<EnterpriseVO> lstResult = new List<EnterpriseVO>();

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);

                DataSet ds = techManDAO.GetEnterprisesByTechnicalManager(id);

                // An empty result gives null, not an empty list.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstResult.Add(BuildEnterprise(dr));
                }
            }

            return lstResult;
        }

        /// <summary>
        /// Lista Empresas para uma entrada Técnica 
        /// @param id - entrada técnica
        /// @since 08/05/2014
        /// </summary>
        /// <returns>Retorna compilado das empresas</returns>
        public string GetStringEnterprisesByTechnicalManager(long id)
        {
            string lstResult = string.Empty;

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);

                DataSet ds = techManDAO.GetEnterprisesByTechnicalManager(id);

                // No linked enterprises gives null, not an empty string.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;

                List<string> lstNames = new List<string>(ds.Tables[0].Rows.Count);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstNames.Add(Convert.ToString(dr["NAME"]));
                }
                
                lstResult = string.Join(", ", lstNames);

                // Caps the text at 255 characters: 252 characters plus "...". For example, a
                // 300-character list comes back 255 long.
                if (lstResult.Length > 255)
                {
                    lstResult = lstResult.Substring(0, 255 - 3) + "...";
                }
            }

            return lstResult;
        }
        
        /// <summary>
        /// Retorna lista de empresas que não estão vinculadas a uma Entrada Técnica e 
        /// que não estão vinculadas a um JOb de Download de Documento NF-e
        /// @param technicalManager
        /// @since 16/06/2014
        /// </summary>
        public List<EnterpriseVO> GetEnterprisesWithoutLinkTechnicalManager(TechnicalManagerVO technicalManager)
        {
            List<EnterpriseVO> lstResult = new List<EnterpriseVO>();

            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);

                DataSet ds = techManDAO.GetEnterprisesWithoutLinkTechnicalManager(technicalManager);

                // An empty result gives null, not an empty list.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstResult.Add(BuildEnterprise(dr));
                }
            }

            return lstResult;
        }

        //Get para retornar o código da entrada técnica padrão para a UF e Tipo informados
        public long GetDefaultTecnicalManagerID(int uf, int jobType)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.GetDefaultTecnicalManagerID(uf, jobType);
            }
        }

        /// <summary>
        /// Constrói a Empresa a partir de uma linha da tabela ENTERPRISE
        /// </summary>
        private EnterpriseVO BuildEnterprise(DataRow drLine)
        {
            EnterpriseVO enterprise = new EnterpriseVO();
            // The ID is converted to Int32, and Convert throws OverflowException for values
            // outside that range.
            enterprise.Id = Convert.ToInt32(drLine["ID"]);
            enterprise.Name = Convert.ToString(drLine["NAME"]);
            enterprise.CNPJ = Convert.ToString(drLine["CNPJSTR"]);
            return enterprise;
        }

        /// <summary>
        /// Retorna true ou false caso exista uma entrada técnica com o id, uf, cnpj ou job passado.
        /// @since 12/05/2014
        /// </summary>
        /// <param name="id"> Id da entrada técnica</param>
        /// <param name="uf"> UF da empresa emissora</param>
        /// <param name="cnpj"> CNPJ da empresa emissora</param>
        /// <param name="jobkey"> Job (está sendo usado o jobKey, pois o job no banco de dados é usado como enum e não como número inteiro)</param>
        /// <returns> True/False</returns>
        public bool HasTecnicalManager(long id, int uf, string cnpj, int jobkey)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                ITechnicalManagerDAO techManDAO = (ITechnicalManagerDAO)provider.GetDAO(DAOConst.TechnicalManagerDAO, con);
                return techManDAO.HasTecnicalManager(id, uf, cnpj, jobkey);
            }
        }

        /// <summary>
        /// Método que verifica o banco de origem para ajustar a regra de acordo.
        /// @since.1404031.70 - 09/04/2014.
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsInformixConnection()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection con = provider.CreateConnection())
            {
                // Only the runtime type of the created connection is checked.
                if (con is IfxConnection)
                    return true;
            }

            return false;
        }
    }
}
