using System;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Connector Settings (066): the sign-in its MainForm runs, CheckUserPassword then ValidateUser, through the
    /// user service the console takes from ConnectorServiceFactory, on the MySQL provider and MariaDB.
    /// </summary>
    [Collection("eForms")]
    public class ConnectorSettingsTests
    {
        public ConnectorSettingsTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        // G1: a local administrator signs in with the password stored for it; a wrong password is refused.
        [Fact]
        public void G1_SignIn_AdministratorWithItsPassword_IsAccepted_WrongPassword_IsRefused()
        {
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var name = "g1admin" + Guid.NewGuid().ToString("N").Substring(0, 8);
            userService.InsertUser(new EndUserVO { Name = name, Email = name + "@example.com", Password = "s3cret", PasswdConf = "s3cret", IsAdmin = true, Kind = UserComponentKindEnum.User });

            var signedIn = userService.CheckUserPassword(name, "s3cret");

            Assert.NotNull(signedIn);
            Assert.Equal(name, signedIn.Name);
            Assert.True(signedIn.IsAdmin || signedIn.IsMaster); // MainForm.ValidateUser lets only these in
            Assert.Null(userService.CheckUserPassword(name, "wrong"));
        }
    }
}
