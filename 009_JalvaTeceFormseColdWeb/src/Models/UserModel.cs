/*
 * Wraps an EndUserVO for views, exposing its name and a lazily built, semicolon-separated list of
 * the user's group names fetched from the user service.
 */
using System.Collections.Generic;
using System.Text;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;

namespace JalvaTec.eForms.eColdWeb.Models
{
    public class UserModel
    {
        private string _groups;

        private string Groups
        {
            get
            {
                // The list is cached in _groups, but a user with no groups keeps an empty value,
                // so the service is queried again on each read.
                if (string.IsNullOrEmpty(_groups))
                {
                    var groups = new StringBuilder();
                    var service = (IUserService) ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                    List<UserGroupVO> userGroups = service.FindUserGroups(VO.ID);
                    userGroups.ForEach(g  => groups.AppendFormat("{0}; ", g.Name));
                    // Drops the trailing separator: groups A and B give "A; B; " and then "A; B".
                    _groups = (groups.Length > 0)
                                  ? groups.ToString().Substring(0, groups.Length - 2)
                                  : groups.ToString();
                }

                return _groups;
            }
        }

        public string FullName
        {
             get { return VO.Name; }
        }

        public UserModel(EndUserVO userVO)
        {
            VO = userVO;
        }

        public EndUserVO VO { get; private set; }
    }
}
