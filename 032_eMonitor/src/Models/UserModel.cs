/*
 * Wraps an EndUserVO for the views. FullName reads the user's name from it. Groups loads the
 * user's group names from the user service on first read and caches them.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business;

namespace eMonitor.Models
{
    public class UserModel
    {

        private string _groups;
        private EndUserVO _userVO = null;

        public EndUserVO VO
        {
            get
            {
                return _userVO;
            }
        }

        private string Groups
        {
            get
            {
                // An empty result is never cached, because IsNullOrEmpty stays true. A user with
                // no groups therefore triggers a new service call on every read.
                if (string.IsNullOrEmpty(_groups))
                {
                    StringBuilder groups = new StringBuilder();
                    // The service comes from the shared connector factory by its User constant.
                    // FindUserGroups takes the wrapped user's ID, so VO must be set.
                    IUserService userService = ConnectorServiceFactory.Instance.GetService(ServiceConst.User) as IUserService;
                    List<UserGroupVO> groupsList = userService.FindUserGroups(this.VO.ID);
                    groupsList.ForEach(delegate(UserGroupVO g)
                                            {
                                                groups.AppendFormat("{0}; ", g.Name);
                                            });
                    // Each name is followed by "; ", so the last two characters are dropped. For
                    // groups A and B, "A; B; " becomes "A; B".
                    if (groups.Length > 0)
                        _groups = groups.ToString().Substring(0, groups.Length - 2);
                    else
                        _groups = groups.ToString();
                }

                return _groups;
            }
        }

        public string FullName
        {
            get
            {
                return VO.Name;
            }
        }


        /// <summary>
        /// The user object is stored as given. FullName and Groups both read from it.
        /// </summary>
        public UserModel(EndUserVO userVO)
        {
            _userVO = userVO;
        }
    }
}
