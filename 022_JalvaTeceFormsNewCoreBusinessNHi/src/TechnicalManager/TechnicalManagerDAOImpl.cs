/*
 * Finds the technical manager for a company CNPJ, state code and job type by trying wider matches
 * in turn. The CNPJ is split into base, order and check digit, and enterprise links are searched
 * by the full split. A non-central request that finds nothing retries with links whose enterprise
 * has only the base. If there is still nothing, the default manager for the job type and state is
 * used; otherwise the result is null.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using NHibernate.Linq;
using NHibernate.SqlCommand;

using JalvaTec.Services.Util;

using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Exceptions;

using JalvaTec.eForms.New.Core.Business.Model.Filter.Filter;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.TechnicalManager;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.TechnicalManager {
    public class TechnicalManagerDAOImpl : DaoBase<TechnicalManagerVO>, ITechnicalManagerDAO {
        public TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobTypeEnum jobType, bool isCentral) {
            List<EnterpriseTechnicalManagerVO> tVOList = null;

            try {
                long? cnpjBase;
                int? cnpjOrdem;
                int? cnpjDv;

                HelperXml.ParseTechnicalManagerCnpj(cnpj, out cnpjBase, out cnpjOrdem, out cnpjDv);

                var iq = base.CurrentSession.Query<EnterpriseTechnicalManagerVO>()
                                            .Where(s => s.Enterprise.CNPJBase == cnpjBase
                                                      && s.Enterprise.CNPJOrdem == cnpjOrdem
                                                      && s.Enterprise.CNPJDV == cnpjDv
                                                      && s.TechnicalManager.Uf == estateCode
                                                      && s.TechnicalManager.JobType == jobType);

                tVOList = iq.ToList<EnterpriseTechnicalManagerVO>();

                // The base-only retry is skipped when isCentral is true, so central requests go
                // straight to the default. Example: a branch with order 2 and no link of its own
                // falls back to the link whose enterprise has the same base with order and check
                // digit null.
                if (!isCentral && (tVOList == null || tVOList.Count == 0)) {

                    iq = base.CurrentSession.Query<EnterpriseTechnicalManagerVO>()
                                            .Where(s => s.Enterprise.CNPJBase == cnpjBase
                                                      && s.Enterprise.CNPJOrdem == null
                                                      && s.Enterprise.CNPJDV == null
                                                      && s.TechnicalManager.Uf == estateCode
                                                      && s.TechnicalManager.JobType == jobType);

                    tVOList = iq.ToList<EnterpriseTechnicalManagerVO>();
                }

                if (tVOList == null || tVOList.Count == 0) {
                    var iqDefault = base.CurrentSession.Query<TechnicalManagerVO>()
                        .Where(s => s.IsDefault == true && s.JobType == jobType && s.Uf == estateCode);

                    List<TechnicalManagerVO> tVO = iqDefault.ToList<TechnicalManagerVO>();

                    if (tVO != null && tVO.Count > 0) {
                        // When several defaults exist for the same job type and state, only the
                        // first is returned.
                        return tVO.First<TechnicalManagerVO>();
                    }
                    else {
                        return null;
                    }
                }
                else {
                    // Only the first link is used, and its TechnicalManager is returned rather
                    // than the link itself.
                    return tVOList.First<EnterpriseTechnicalManagerVO>().TechnicalManager;
                }
            }
            catch (Exception e) {
                throw e;
            }
        }
    }
}
