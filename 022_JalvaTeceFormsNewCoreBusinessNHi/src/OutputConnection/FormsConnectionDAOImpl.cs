/*
 * Queries form output connections (FormConnectionVO) from the current NHibernate session. One
 * method returns the forms that at least one TorrelioLinkComponentVO uses as its output
 * connection. Two others find a form whose DestAddress or LocalDirectory equals a given address,
 * one through LINQ and one through HQL with a named parameter.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.OutputConnection
{
    public class FormsConnectionDAOImpl : DaoBase<FormConnectionVO>, IFormsConnectionDAO
    {
        /// <summary>
        /// Active means at least one link component has the form as its output connection.
        /// </summary>
        public List<FormConnectionVO> FindAllActiveFormsConnections()
        {
            var forms = CurrentSession.Query<FormConnectionVO>();
            var formTorrelioLinkComponents = CurrentSession.Query<TorrelioLinkComponentVO>();

            // The inner join on the component's output connection id keeps only forms that some
            // component references. Distinct drops repeats, so three components on one form still
            // yield that form once.
            var formsActive = forms.Join(formTorrelioLinkComponents,
                                         f => f.Id,
                                         n => n.OutputConnection.Id,
                                         (f, n) => f).Distinct();

            return formsActive.ToList();
        }

        public FormConnectionVO FindFormByAddress(string address)
        {
            try
            {
                IQueryable<FormConnectionVO> query = CurrentSession.Query<FormConnectionVO>()
                    .Where(f => f.DestAddress == address  || f.LocalDirectory == address);

                return query.FirstOrDefault();
            }
            catch (Exception ex) { throw ex; }
        }

        public FormConnectionVO FindFormByAddressHQL(string address)
        {
            // The one named parameter is compared against both columns, so matching either column
            // selects the row. Every match is loaded before the first one is taken.
            var resultList = CurrentSession.CreateQuery($@"select fc from FormConnectionVO fc where fc.DestAddress = :destAddress or fc.LocalDirectory = :destAddress")
                                                                                       .SetParameter("destAddress", address).List<FormConnectionVO>();

            return resultList.FirstOrDefault();
        }

    }
}
