/*
 * Describes a package made of database table names and registry key paths, together with whether
 * it is sent and how often. The parameterless constructor, which XmlSerializer uses, creates empty
 * lists, turns the package on, sets a 7-day interval and puts the last transmission one interval
 * back. The bool constructor fills in the default tables and keys when asked. IsEqual compares two
 * packages by those two lists alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Config
{
    [XmlRoot("ConfigLicensePackage")]
    public class ConfigLicensePackageVO
    {
        /// <summary>
        /// Each entry serializes as a Table element inside a TablesConfig element. Order is kept,
        /// and it matters to IsEqual.
        /// </summary>
        [XmlArrayItem("Table")]
        public List<TableConfigVO> TablesConfig { get; set; }

        /// <summary>
        /// Each path serializes as a RegKey element. The default paths name no registry hive.
        /// </summary>
        [XmlArrayItem("RegKey")]
        public List<string> RegistryConfig { get; set; }
        public bool Enable { get; set; }
        /// <summary>
        /// Read in days by both constructors when they set the LastTransmission default.
        /// </summary>
        public int ProcessInterval { get; set; }
        public System.DateTime LastTransmission { get; set; }

        public ConfigLicensePackageVO()
        {
            TablesConfig = new List<TableConfigVO>();
            RegistryConfig = new List<string>();
            Enable = true;
            ProcessInterval = 7;
            // Uses local time, one interval back: with ProcessInterval 7, a config created now
            // holds now minus 7 days.
            LastTransmission = System.DateTime.Now.AddDays(-ProcessInterval);
        }

        /// <summary>
        /// With false, only TablesConfig is created. RegistryConfig then stays null, Enable false,
        /// ProcessInterval 0 and LastTransmission DateTime.MinValue, unlike the parameterless
        /// constructor.
        /// </summary>
        public ConfigLicensePackageVO(bool loadDefaultValues)
        {
            TablesConfig = new List<TableConfigVO>();
            if (loadDefaultValues)
            {
                // The default package lists 54 tables in a fixed order. Because IsEqual compares
                // in order, reordering this list makes a package saved in the previous order
                // compare unequal even with the same names.
                TablesConfig.Add(new TableConfigVO() { Name = "TBPARAMETERS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDYNAMICFIELD" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFORMATFIELDS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCLEARABLEFIELDS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBLICENSE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCONTINGENCYSERIES" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDOCNUMBERFAILURECONFIG" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBINTEGRATION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBEXPORTFILEFORMAT" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFORMULARY" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFORMULARYSETTINGS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBMDFEFORMULARYSETTINGS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFORM" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDRIVER" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBMAPPER" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBPRINTER" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBPRINTERKEYS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBEMAILACCOUNT" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBEMAILPERMISSION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBEMAILSERVER" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBBODYSUBJECT" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFPSCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFORMCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFILECONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCOLDCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCTECONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBNFECONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBMDFECONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDATABASECONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDATABASEINPUTCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBINPUTCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBWAYCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCONNECTION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBINSTANCE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCOLDINSTANCE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCOLDFILEGENERATORINSTANCE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDFEINSTANCE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBENTRYINSTANCE" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBENTRYEXECUTOR" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBNDDJOB" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBNDDLINKCOMPONENT" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBTHREADJOB" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFRONTENDCORRECTIONS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFRONTENDDISCARD" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFRONTENDFIXABLECSTATS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBFRONTENDREPROCESS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBUSER" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBUSERGROUP" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBMONITORPERMISSION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBCOLDPERMISSION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBAUTHORGANIZATION" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBPARLIMDOCS" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBPARMANDB" });
                TablesConfig.Add(new TableConfigVO() { Name = "TBDPSCONNECTION" });

                // Two default registry paths: a software key, and the Ports key of a print monitor
                // under CurrentControlSet.
                RegistryConfig = new List<string>();
                RegistryConfig.Add("Software\\JalvaTec");
                RegistryConfig.Add("System\\CurrentControlSet\\Control\\Print\\Monitors\\JalvaTec Connector\\Ports");

                // Sets the same run-state defaults as the parameterless constructor.
                Enable = true;
                ProcessInterval = 7;
                LastTransmission = System.DateTime.Now.AddDays(-ProcessInterval);
            }
        }

        /// <summary>
        /// Whether other holds the same package: the same table names and registry keys, in the same order. Enable,
        /// ProcessInterval and LastTransmission are the package's run state, not its contents, and are not compared;
        /// a missing config (null) is never equal.
        /// </summary>
        public bool IsEqual(ConfigLicensePackageVO other)
        {
            if (other == null)
                return false;
            // A null list is treated as an empty one, so null and empty compare equal. Tables are
            // compared by Name alone, using ordinal, case-sensitive string equality in order. For
            // example, TBUSER,TBFORM against TBFORM,TBUSER is false.
            return (TablesConfig ?? new List<TableConfigVO>()).Select(x => x.Name)
                       .SequenceEqual((other.TablesConfig ?? new List<TableConfigVO>()).Select(x => x.Name))
                && (RegistryConfig ?? new List<string>()).SequenceEqual(other.RegistryConfig ?? new List<string>());
        }
    }

    /// <summary>
    /// A table entry carries only its name, which is all that IsEqual compares.
    /// </summary>
    public class TableConfigVO
    {
        public string Name { get; set; }
    }
}
