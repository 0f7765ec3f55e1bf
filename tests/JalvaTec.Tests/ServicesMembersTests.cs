using System;
using JalvaTec.eForms.Services.Business.Config;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The rule GeneralSettings.Load rests on when it writes the licence package back at start: only a stored
    /// package with other tables or registry keys is rewritten, not one that only ran at another time.
    /// </summary>
    public class ServicesMembersTests
    {
        [Fact]
        public void LicencePackageIsRewrittenOnlyWhenItsContentsDiffer()
        {
            var defaults = new ConfigLicensePackageVO(true);

            var storedSame = new ConfigLicensePackageVO(true) { Enable = false, LastTransmission = DateTime.Now.AddDays(-40) };
            Assert.True(defaults.IsEqual(storedSame));

            var storedOld = new ConfigLicensePackageVO(true);
            storedOld.TablesConfig.RemoveAt(storedOld.TablesConfig.Count - 1);
            Assert.False(defaults.IsEqual(storedOld));

            var storedOtherKeys = new ConfigLicensePackageVO(true);
            storedOtherKeys.RegistryConfig.Add(@"Software\Other");
            Assert.False(defaults.IsEqual(storedOtherKeys));

            Assert.False(defaults.IsEqual(null));
        }
    }
}
