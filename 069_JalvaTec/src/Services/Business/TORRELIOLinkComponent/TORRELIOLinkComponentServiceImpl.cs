/*
 * Builds a tree of link components from connection rows. The NDDLINKCOMPONENTKIND column picks a
 * group ("0") or a connection ("1") node, and a group's children come from
 * GetTORRELIOLinkGroupChilds, which calls itself for nested groups. Every node also gets the
 * output connection named by its row's OUTPUTID from the OutputConnectionManager singleton. Each
 * call opens its own connection, so three levels of nesting hold three connections open at once.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core;
using JalvaTec.Services.DAO;
using System;
using System.Data;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.OutputConnection;

namespace JalvaTec.Services.Business.TORRELIOLinkComponent
{
    class TORRELIOLinkComponentServiceImpl : INDDLinkComponentService, JalvaTec.Core.Service.IBusinessService
    {
        /// <summary>
        /// The id goes in the first argument here. GetTORRELIOLinkGroupChilds passes the group id
        /// in the second argument instead, so the two calls filter on different columns.
        /// </summary>
        public TORRELIOLinkComponentVO GetTORRELIOLinkComponent(int id)
        {
            TORRELIOLinkComponentVO torrelioLinkComponent = new TORRELIOLinkComponentVO();

            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                DataSet ds = connectionDAO.GetTORRELIOLinkComponent(id, InitField.iNumberOpt);

                DataRow dRow = ds.Tables[0].Rows[0];

                // A kind other than "0" or "1" keeps the plain TORRELIOLinkComponentVO created
                // above, which still gets its output connection.
                switch (dRow["NDDLINKCOMPONENTKIND"].ToString())
                {
                    case "0":
                        // The children are loaded before this group's own output connection is
                        // set, while this method's connection is still open.
                        torrelioLinkComponent = new TORRELIOLinkGroupVO()
                        {
                            TORRELIOLinkComponent = GetTORRELIOLinkGroupChilds(Convert.ToInt32(dRow["NDDLINKCOMPONENTID"]))
                        };
                        break;
                    case "1":
                        torrelioLinkComponent = new TORRELIOLinkConnectionVO();
                        break;
                }

                // Convert.ToInt64 throws if OUTPUTID is DBNull, and there is one manager lookup
                // for each node in the tree.
                torrelioLinkComponent.OutputConnection = OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt64(dRow["OUTPUTID"]));
                
            }

            return torrelioLinkComponent;
        }

        private List<TORRELIOLinkComponentVO> GetTORRELIOLinkGroupChilds(int groupid)
        {
			List<TORRELIOLinkComponentVO> TORRELIOLinkComponent = new List<TORRELIOLinkComponentVO>();
		
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IConnectionDAO connectionDAO = (IConnectionDAO)provider.GetDAO(DAOConst.ConnectionDAO, conn);
                // Here the id argument is InitField.iNumberOpt and the group id filters the rows.
                // The recursion stops at a group whose query returns no rows.
                DataSet ds = connectionDAO.GetTORRELIOLinkComponent(InitField.iNumberOpt, groupid);

                foreach (DataRow dRow in ds.Tables[0].Rows)
                {
                    // Rows of an unknown kind are added as this base VO, as in
                    // GetTORRELIOLinkComponent.
                    TORRELIOLinkComponentVO result = new TORRELIOLinkComponentVO();

                    switch (dRow["NDDLINKCOMPONENTKIND"].ToString())
                    {
                        case "0":
                            TORRELIOLinkGroupVO newgroup = new TORRELIOLinkGroupVO();
                            newgroup.TORRELIOLinkComponent = GetTORRELIOLinkGroupChilds(Convert.ToInt32(dRow["NDDLINKCOMPONENTID"]));
                            // A child group with no children becomes a connection VO, so no empty
                            // group shows up below the top level. The top-level group built in
                            // GetTORRELIOLinkComponent is kept even when it has no children.
                            result = newgroup.TORRELIOLinkComponent.Count == 0 ? new TORRELIOLinkConnectionVO() : newgroup;
                            break;
                        case "1":
                            result = new TORRELIOLinkConnectionVO();
                            break;
                    }

                    // Even a collapsed empty group keeps the output connection of its own row.
                    result.OutputConnection = OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt64(dRow["OUTPUTID"]));
                    TORRELIOLinkComponent.Add(result);
                }

                return TORRELIOLinkComponent;
            }
        }

        /// <summary>
        /// A null link and a link without an output connection are rejected with the same message.
        /// </summary>
        public void CheckTORRELIOLinkComponent(TORRELIOLinkComponentVO link)
        {
           
            if (link == null || link.OutputConnection == null)
            {
                throw new BusinessException("Uma conexão de saída deve ser selecionada");
            }
        }
    }
}
