using System.Collections.Generic;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.User;
using Xunit;

namespace JalvaTec.Tests
{
    // 009 eColdWeb: the rules its sign-in (W1) and request queue (W7) rest on.
    public class eColdWebTests
    {
        [Fact]
        public void SignInGivesTheUserWhatAnyOfItsGroupsOrSubgroupsAllows()
        {
            var user = new FieldsVO { AllowMail = true, QntDownload = "5", AssociatedDocs = "NFe" };
            var denying = new UserGroupVO { Config = new UserConfigVO() };
            denying.Config.Fields.AllowMail = false;
            denying.Config.Fields.HiddenNullifyCold = true;
            var sub = new UserGroupVO { Config = new UserConfigVO() };
            sub.Config.Fields.AllowMail = false;
            sub.Config.Fields.AllowReports = true;
            sub.Config.Fields.AllowDownloadLimit = true;
            sub.Config.Fields.QntDownload = "20";
            sub.Config.Fields.AssociatedDocs = "CTe;NFe";
            denying.GroupComponents.Add(sub);

            ColdWebPermissionHelper.ApplyGroupColdPermissions(user, new List<UserGroupVO> { denying }, true);

            Assert.False(user.AllowMail);            // reset first: the user's own grant does not survive
            Assert.True(user.AllowReports);          // granted by the subgroup
            Assert.False(user.HiddenNullifyCold);    // the subgroup does not hide nullified ranges
            Assert.Equal("20", user.QntDownload);    // the larger download quota
            Assert.Equal("CTe;NFe", user.AssociatedDocs);
        }
    }
}
