using System;
using System.Collections.Generic;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.License.SupportComponent.Service;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// L1, L2, L4 through the support component, on MariaDB, with no licence ever issued: every
    /// check has to refuse.
    /// </summary>
    [Collection("Licence")]
    public class LicenseSupportComponentTests
    {
        private const string Cnpj = "11222333000181";
        private readonly LicenceFixture _fixture;

        public LicenseSupportComponentTests(LicenceFixture fixture)
        {
            _fixture = fixture;
            LicenceFixture.Clean();
        }

        // L1: a stored licence that was never activated (no token) does not count.
        [Fact]
        public void ValidateCnpj_StoredButNotActivatedLicence_StillRefuses()
        {
            var manager = LicenseManager.Instance;
            var saved = new LicenseServiceImpl().SaveLicenseXml("not-a-licence", Guid.NewGuid());

            Assert.Equal(ActivateLicenseStatusEnum.LicenseLoad, saved);
            Assert.NotEqual(CnpjStatusEnum.ValidCNPJ, (CnpjStatusEnum)manager.ValidateCnpj(Cnpj, ProductCode.CTe, DateTime.Now));
        }

        // L2: a text that is no licence is refused at load, so there is nothing to activate.
        [Fact]
        public void Load_TextThatIsNoLicence_IsRefusedAndNothingActivates()
        {
            var manager = LicenseManager.Instance;

            var loaded = manager.Load("Zno licence at all");
            var activated = manager.ActivateLicense();

            Assert.NotEqual(ActivateLicenseStatusEnum.LicenseLoad, loaded);
            Assert.Equal(ActivateLicenseStatusEnum.LicenseNotFoundInMemory, activated);
            Assert.Equal(0L, Convert.ToInt64(LicenceFixture.Scalar("SELECT COUNT(*) FROM TBLICENSE")));
        }

        // L2: the licence server refuses the activation, and the stored row is removed.
        [Fact]
        public void ActivateLicense_ServerRefuses_RowIsRemoved()
        {
            var manager = LicenseManager.Instance;
            var service = new LicenseServiceImpl();
            var guid = Guid.NewGuid();
            service.SaveLicenseXml("not-a-licence", guid);
            var request = new LicenseVO
            {
                LicenseId = guid,
                Products = new List<Product> { new Product { Code = (byte)ProductCode.NFe, Enterprises = new List<Enterprise> { new Enterprise { Identification = Cnpj } } } },
                Tokens = new List<string>()
            };
            var before = _fixture.Server.Requests;

            var status = service.ActivateLicense(request);

            Assert.Equal(ActivateLicenseStatusEnum.LicenseNotFound, status);
            Assert.True(_fixture.Server.Requests > before);
            Assert.Equal(0L, Convert.ToInt64(LicenceFixture.Scalar("SELECT COUNT(*) FROM TBLICENSE")));
            Assert.NotEqual(CnpjStatusEnum.ValidCNPJ, (CnpjStatusEnum)manager.ValidateCnpj(Cnpj, ProductCode.NFe, DateTime.Now));
        }

        // L4: the console's licence view gets no details while no licence is activated.
        [Fact]
        public void GetLicenseDetails_WithoutActivatedLicence_IsEmpty()
        {
            Assert.Null(LicenseManager.Instance.GetLicenseDetails());
            Assert.Empty(LicenseManager.Instance.GetValidCnpjList(ProductCode.NFe));
        }
    }
}
