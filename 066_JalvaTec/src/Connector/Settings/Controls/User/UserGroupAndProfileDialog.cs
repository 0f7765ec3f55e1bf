/*
 * Holds the fields and two read-only properties of a Windows Forms dialog built on Form, which
 * works on one UserComponent held in _userComponent. It declares the service interfaces the dialog
 * depends on, its state flags and cached lists, and the Infragistics and standard WinForms
 * controls, DataSets, DataTables and DataColumns it shows. The only logic is in MonitorPermissions
 * and ColdProfiles. Each checks the Kind of _userComponent, casts it to EndUserVO when that Kind
 * is User, and otherwise returns null. _userComponent must therefore be assigned before either
 * property is read, and callers must allow for a null list.
 */
using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Department;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.Services.Business.Config;
using System.Windows.Forms;
using System.Data;

namespace JalvaTec.Connector.Settings.Controls.User 
{
    public partial class UserGroupAndProfileDialog : Form
    {
        #region Components and Services
        /// <summary>
        /// The item whose Kind decides what MonitorPermissions and ColdProfiles return. It is null
        /// until assigned. Reading either property while it is still null throws a
        /// NullReferenceException at the Kind check, before any cast is tried.
        /// </summary>
        private UserComponent _userComponent;
        /// <summary>
        /// The services are typed as interfaces, so any implementation can be assigned. Each stays
        /// null until assigned, so calling a member on one before then throws.
        /// </summary>
        private IUserService _userService;
        private IDepartmentService _departmentService;
        private IEventService _eventService;
        private IOutputConnectionService _outputConnectionService;
        private IPrinterService _printerService;
        private IConfigService _configService;
        #endregion Components and Services

        #region Attributes
        /// <summary>
        /// Every bool field in this region starts as false. A check made before a field is assigned
        /// therefore sees false and not an error.
        /// </summary>
        private bool _setting;
        private bool _confirmFormClosing;
        private bool _enableEntryDocTab;
        private bool _enableDestConsult;
        private bool _hasWayConnection;
        /// <summary>
        /// The string fields here, originalName and oldPassword, start as null rather than empty.
        /// Comparing against them before assignment needs a null-aware comparison such as
        /// string.Equals.
        /// </summary>
        private string originalName;
        /// <summary>
        /// This service interface is declared among the attributes, not in the services region
        /// above. It follows the same rule, though: it is null until assigned.
        /// </summary>
        private ISelderixService _selderixService;
        /// <summary>
        /// Two separate lists with the same element type, FixableCstatVO. Both stay null until
        /// created, so adding to either first needs a new List instance.
        /// </summary>
        private List<FixableCstatVO> listOfAllCstats;
        private List<FixableCstatVO> listOfSelectedCstats;
        /// <summary>
        /// A string and a bool kept side by side, starting as null and false respectively.
        /// </summary>
        private string oldPassword;
        private bool oldChkChangePwd;

        #endregion Attributes

        /// <summary>
        /// A private auto-property, unlike the passwordTooltip and toolTip1 fields further down.
        /// The class therefore has three distinct ToolTip members, and this one is null until
        /// assigned.
        /// </summary>
        private ToolTip tt1 { get; set; }

        /// <summary>
        /// These two flags start as false and, like every bool field here, stay false until
        /// assigned.
        /// </summary>
        private bool _loadedMonitorPermissions;
        private bool _loadedColdProfiles;
        private bool _existProfiles;
        /// <summary>
        /// This int field starts at 0 before any assignment. A check that treats 0 as "no earlier
        /// value" would match that default.
        /// </summary>
        private int _printerIdOld;
        private bool _hasColdPendingAddorEdit;

        #region Controls

        /// <summary>
        /// An IContainer disposes every component added to it when it is itself disposed.
        /// Components registered here share that lifetime.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The identity and password inputs are Infragistics UltraTextEditor controls, not standard
        /// WinForms TextBox controls.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPasswordConf;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbAdmin;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbChangePassword;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbGroup;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddUser;
        private ToolStripButton btnRemoveUser;
        /// <summary>
        /// The grids are Infragistics UltraGrid controls. The short name UltraGrid works here
        /// because of the using directive for Infragistics.Win.UltraWinGrid, while later grids
        /// spell out the full namespace for the same type.
        /// </summary>
        private UltraGrid gridMembers;
        private DataSet dsUsersAndGroups;
        private DataTable dtUsersAndGroups;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataTable dtTabsMonitor;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        /// <summary>
        /// The combo boxes in this class are Infragistics UltraCombo controls, not standard
        /// WinForms ComboBox controls.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTabsMonitor;
        private Label label5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryDownload;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntrySearchEvents;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryReprocess;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryKnowledgeOperation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryWaitCancellation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryUnknownOperation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryOperationNotConfirmed;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryOperationConfirmed;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbMaster;
        private Label label6;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbDepartment;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private ToolStrip toolStrip2;
        private ToolStripButton btnAddIP;
        private ToolStripButton btnRemoveIP;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridIPs;
        private DataSet dsIPs;
        private DataTable dtIPs;
        private DataColumn dataColumn5;
        private DataTable dtDepartment;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Panel panel1;
        private Label label7;
        /// <summary>
        /// The integration options are standard WinForms CheckBox controls, while most other check
        /// controls here are Infragistics UltraCheckEditor. The two are different types, so a
        /// helper or loop typed to one will not accept the other.
        /// </summary>
        private CheckBox chkEventIntegration;
        private CheckBox chkRejectionIntegration;
        private CheckBox chkNullifyIntegration;
        private CheckBox chkCancelIntegration;
        private CheckBox chkAuthorizationIntegration;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Panel panel2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBiDestinationFiles;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddCNPJ;
        private ToolStripButton btnRemoveCNPJ;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridCNPJs;
        private DataSet dsCNPJs;
        private DataTable dtCNPJs;
        private DataColumn dataColumn8;
        private Label label8;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabControlFrontEnd;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraButton btnRemoveAllCstats;
        private Infragistics.Win.Misc.UltraButton btnAddCstat;
        private Infragistics.Win.Misc.UltraButton btnAddAllCstats;
        private Infragistics.Win.Misc.UltraButton btnRemoveCstat;
        private Label label9;
        private Label label10;
        private ListBox listBoxGroupFixableCstats;
        private ListBox listBoxAllFixableCstats;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryVisualize;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDowloadCold;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRequests;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCSV;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMail;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbProfile;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        /// <summary>
        /// The monitor permission and cold profile data each have their own DataSet and DataTable,
        /// separate from the datasets for users and groups, IPs and CNPJs.
        /// </summary>
        private DataSet dsMonitorPermissions;
        private DataTable dtMonitorPermissions;
        private DataColumn dataColumn11;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn14;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private ToolStrip toolStrip3;
        private ToolStripButton btnAddMonitorPermission;
        private ToolStripButton btnEditMonitorPermission;
        private ToolStripButton btnDeleteMonitorPermission;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Both filter inputs are ToolStripTextBox items rather than editor controls. Their text is
        /// read through the ToolStrip item API.
        /// </summary>
        private ToolStripTextBox txtMonitorPermissionFilter;
        private DataColumn dataColumn17;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridMonitorPermissions;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl10;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridColdProfiles;
        private DataSet dsColdProfiles;
        private DataTable dtColdProfiles;
        private DataColumn dataColumn24;
        private DataColumn dataColumn25;
        private DataColumn dataColumn23;
        private DataColumn dataColumn26;
        private DataColumn dataColumn9;
        private ToolStrip toolStrip4;
        private ToolStripButton btnAddColdProfile;
        private ToolStripButton btnEditColdProfile;
        private ToolStripButton btnDeleteColdProfile;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox txtColdProfilesFilter;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl11;
        private Panel panel3;
        private Label label11;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayPrinterOnlyLinkedUser;
        private DataTable dtPrinter;
        private DataColumn dataColumn10;
        private DataColumn dataColumn18;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPrinter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkHiddenNullifyCold;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEmailEdition;
        private Panel panel4;
        private Panel panel6;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkNullify;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCCe;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCancel;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayColumnLastRejectionOfTheDocument;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayColumnFilterDest;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonitorRequests;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReimpression;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAllowSearchThroughERPIdentifierField;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRejections;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReprocess;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDownload;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAbort;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPrint;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPreVisualizeDownload;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkExportCSV;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRequestExtension;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryServiceInDisagreement;
        /// <summary>
        /// These two options are also standard WinForms CheckBox controls, which sets them apart
        /// from the UltraCheckEditor options around them.
        /// </summary>
        private CheckBox chkCreateAdjustProcess;
        private CheckBox chkReprocessLastRejectedEvent;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl12;
        private Panel panel5;
        private Label label12;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForProcessedDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForNumberFailure;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForRecopi;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnableRegisterConsult;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForProcessManager;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForCorrectionsOfDocument;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForInvalidEntryDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForEntryDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForControlledPrint;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForRelatedDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForInvalidDocuments;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor12;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor111;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor7;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUnlockFieldsCorretionEMonitor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForUnauthorizedEvents;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBlockPwdChange;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowErpControlColumn;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkEDisplayColumnISIBSCBSEmission;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForCertificates;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowEmitCNPJColumn;
        /// <summary>
        /// Another standard WinForms CheckBox among the Infragistics check editors. Code that sets
        /// every option of one control type would skip this one.
        /// </summary>
        private CheckBox chkReprocessB2B;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryExportCSV;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryMonitorRequests;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDownloadLimit;
        /// <summary>
        /// The only UltraNumericEditor among the declared input controls. Every other text input is
        /// an UltraTextEditor or a ToolStripTextBox, so its value is read as a number, not as text.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtMaxPedDown;
        private Label labelMaxPedDown;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAssociatedDocs;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDowloadAssociatedDocs;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryTransportOperationConfirm;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryCancelServiceInDisagreement;
        private PictureBox IconPasswordTooltip;
        private ToolTip passwordTooltip;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmail;
        private Label label13;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisplayScreenForDataAnalysis;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReports;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryReceiptDate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryOrigin;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkEDisplayColumnISIBSCBSReception;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryIntegrationDate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryIntegration;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryConsultDFe;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInsuccess;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInterestedActor;
        private ToolTip toolTip1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFinancialEvt;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEntryFinancialEvt;
        /// <summary>
        /// Exposes the monitor permission list of the current component only when that component is
        /// an end user. For a User kind it returns the EndUserVO list itself; for any other kind it
        /// returns null. The fully qualified names tie each type to its namespace, even though both
        /// User namespaces are also imported by using directives.
        /// </summary>
        private System.Collections.Generic.List<JalvaTec.eForms.Services.Business.User.UserMonitorPermissionDTO> MonitorPermissions
        {
            get
            {
                // Guards the cast below, so the conversion to EndUserVO is attempted only when
                // Kind is User.
                if (_userComponent.Kind == UserComponentKindEnum.User)
                {
                    // An explicit cast: if a component reports Kind User but is not an EndUserVO
                    // instance, it throws InvalidCastException rather than returning null.
                    return (((JalvaTec.Services.Business.User.EndUserVO)(_userComponent)).MonitorPermissions);
                }

                // Any non-User kind ends here. Callers must check for null before iterating,
                // because a foreach over a null list throws a NullReferenceException.
                return null;
            }
        }

        /// <summary>
        /// Mirrors MonitorPermissions for the cold profile list: the EndUserVO list when Kind is
        /// User, and null for every other kind.
        /// </summary>
        private System.Collections.Generic.List<JalvaTec.eForms.Services.Business.User.UserColdProfileDTO> ColdProfiles
        {
            get
            {
                // The same Kind check as in MonitorPermissions, so both properties agree on when a
                // list is available.
                if (_userComponent.Kind == UserComponentKindEnum.User)
                {
                    // Casts in the same way as MonitorPermissions, so an object reporting Kind
                    // User must be an EndUserVO or the cast throws InvalidCastException.
                    return (((JalvaTec.Services.Business.User.EndUserVO)(_userComponent)).ColdProfiles);
                }

                // Null for any kind other than User. Code that adds a cold profile must therefore
                // first confirm that a list exists.
                return null;
            }
        }
        #endregion Controls
    }
}
