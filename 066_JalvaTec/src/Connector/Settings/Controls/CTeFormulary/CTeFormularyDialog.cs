/*
 * Declares the fields of a partial Windows Forms dialog for editing a FormularyCTe record through
 * an IFormularyService, plus a large set of Infragistics controls laid out as tab pages, panels,
 * explorer bars, group boxes, grids and editors. Apart from the service, the record and two
 * boolean flags, every field is a control reference or a data object with no initializer, so each
 * stays null until something assigns it. Most editors come in fixed sets: a text editor with a
 * button and a label, and numeric editors that come in plain, "2", "Duplex" and "Duplex2" forms.
 * Because the class is partial, its members can be split across several declarations that compile
 * into one class.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Core.Exceptions;
using JalvaTec.eForms.Core.Util;
using JalvaTec.eForms.Core.VO.Connector.Formulario;
using JalvaTec.eForms.Core.VO.Email;
using JalvaTec.eForms.Core.VO.Report;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Formulario;
using JalvaTec.eForms.Services.Business.Formulary;
using JalvaTec.eForms.Services.Pooling;
using JalvaTec.eForms.Settings.Data.DataSets.Setting;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connector;
using JalvaTec.eForms.VO.Main;
using JalvaTec.Services.Business.Formulary;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        #region Atributes
        /// <summary>
        /// Typed by the IFormularyService interface, so any implementation can be held here. It has
        /// no initializer, so it is null until assigned, and any member that calls through it must
        /// not run before then.
        /// </summary>
        private IFormularyService service;
        /// <summary>
        /// The FormularyCTe record the dialog works on. It has no initializer, so code reading it
        /// has to allow for null until it has been assigned.
        /// </summary>
        private FormularyCTe formulary;
        /// <summary>
        /// Explicitly starts false, which is the same value a bool field gets by default; it keeps
        /// that value until some member writes it.
        /// </summary>
        private bool setting = false;
        /// <summary>
        /// Starts false by the bool default because it has no initializer. Its underscore prefix
        /// differs from the other fields in this region, so a search by naming style will not group
        /// it with them.
        /// </summary>
        private bool _confirmFormClosing;

        #endregion Atributes

        /// <summary>
        /// Typed as IContainer and left unassigned here, so it is null until set.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// In Infragistics tab controls, an UltraTabSharedControlsPage holds controls shown on
        /// every tab of the tab control that owns it, while each UltraTabPageControl holds the
        /// controls of a single tab.
        /// </summary>
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        /// <summary>
        /// The data set, the table and its two columns are separate fields so each can be reached
        /// directly. The declarations alone do not add the table to the set or the columns to the
        /// table; that takes explicit calls.
        /// </summary>
        private DataSet dataSet1;
        private DataTable dtAutomaticFields;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        /// <summary>
        /// Close and save buttons are declared once, outside any tab page group, unlike the per-tab
        /// editors below.
        /// </summary>
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraExplorerBar ultraExplorerBar1;
        private Panel panel1;
        private UltraLabel ultraLabel26;
        /// <summary>
        /// txtId and txtName are the two text editors on the first panel, each declared after its
        /// label.
        /// </summary>
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel25;
        private UltraTextEditor txtName;
        private UltraGroupBox ultraGroupBox2;
        /// <summary>
        /// The tool strip's two buttons are declared just before automaticFieldsGrid. The grid, not
        /// the buttons, is the control that shows rows, so any add or remove action has to act on
        /// the grid or on its data source.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddAutomaticFields;
        private ToolStripButton btnRemoveAutomaticFields;
        private UltraGrid automaticFieldsGrid;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraExplorerBar ultraExplorerBar2;
        private Panel panel3;
        private UltraLabel ultraLabel34;
        /// <summary>
        /// First numeric editor of the RailRoad page. Its Duplex counterpart,
        /// txtDocOrigRailRoadDuplex, is declared much further down in the Duplex block rather than
        /// next to it.
        /// </summary>
        private UltraNumericEditor txtDocOrigRailRoad;
        private UltraGroupBox ultraGroupBox13;
        /// <summary>
        /// A text editor, a button and a label form a recurring set; here
        /// txtDangerousBurdenRailRoad goes with btnDangerRailRoad and ultraLabel36. The same
        /// three-part shape repeats on every page below.
        /// </summary>
        private UltraTextEditor txtDangerousBurdenRailRoad;
        private UltraButton btnDangerRailRoad;
        private UltraLabel ultraLabel36;
        private UltraGroupBox ultraGroupBox15;
        /// <summary>
        /// General counterpart of txtDocOrigRailRoad inside ultraGroupBox15, shown with the pattern
        /// text editor txtFormularyPatternGeneralRailRoad and its search button.
        /// </summary>
        private UltraNumericEditor txtDocOrigGeneralRailRoad;
        private UltraLabel ultraLabel37;
        private UltraTextEditor txtFormularyPatternGeneralRailRoad;
        private UltraButton btnFindPatternRailRoad;
        private UltraLabel ultraLabel38;
        private UltraLabel ultraLabel17;
        /// <summary>
        /// txtVagoesSecondPage and txtVagoesFirstPage have Duplex counterparts
        /// txtVagoesSecondPageDuplex and txtVagoesFirstPageDuplex, declared in the Duplex block.
        /// </summary>
        private UltraNumericEditor txtVagoesSecondPage;
        private UltraLabel ultraLabel18;
        private UltraNumericEditor txtVagoesFirstPage;
        private UltraTabPageControl ultraTabPageControl4;
        private Panel panel4;
        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel21;
        /// <summary>
        /// The WaySewerModal page follows the RailRoad layout: one group with a document numeric
        /// editor and a formulary text editor plus button, and a second group with the general
        /// numeric editor and a pattern text editor plus button.
        /// </summary>
        private UltraNumericEditor txtDocOrigWaySewerModal;
        private UltraTextEditor txtFormularyWaySewerModal;
        private UltraButton btnFormularyWaySewerModal;
        private UltraLabel ultraLabel23;
        private UltraGroupBox ultraGroupBox8;
        private UltraNumericEditor txtDocOrigGeneralWaySewerModal;
        private UltraLabel ultraLabel27;
        private UltraTextEditor txtFormularyPatternWaySewerModal;
        private UltraButton btnFindPatternWaySewerModal;
        private UltraLabel ultraLabel28;
        private UltraExplorerBar ultraExplorerBar3;
        private UltraTabPageControl ultraTabPageControl9;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        /// <summary>
        /// This block repeats the first page's shape control for control (panel, two labelled text
        /// editors, a group box holding a tool strip with two buttons and a grid). It uses default
        /// numbered names, so it cannot be matched to txtId, txtName or automaticFieldsGrid by
        /// name.
        /// </summary>
        private UltraTabPageControl ultraTabPageControl5;
        private Panel panel5;
        private UltraLabel ultraLabel20;
        private UltraTextEditor ultraTextEditor1;
        private UltraLabel ultraLabel24;
        private UltraTextEditor ultraTextEditor2;
        private UltraGroupBox ultraGroupBox7;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private UltraGrid ultraGrid1;
        /// <summary>
        /// ultraTabPageControl6 holds four nested pairs of group boxes (9/11, 12/14, 16/17, 18/19).
        /// Each pair holds two labelled numeric editors and two text editor, button and label sets,
        /// and ultraGroupBox20 ends the page with a single numeric editor and one such set.
        /// </summary>
        private UltraTabPageControl ultraTabPageControl6;
        private Panel panel6;
        private UltraGroupBox ultraGroupBox9;
        private UltraGroupBox ultraGroupBox11;
        private UltraLabel ultraLabel29;
        private UltraNumericEditor ultraNumericEditor1;
        private UltraLabel ultraLabel30;
        private UltraNumericEditor ultraNumericEditor2;
        private UltraTextEditor ultraTextEditor3;
        private UltraButton ultraButton1;
        private UltraLabel ultraLabel31;
        private UltraTextEditor ultraTextEditor4;
        private UltraButton ultraButton2;
        private UltraLabel ultraLabel32;
        private UltraGroupBox ultraGroupBox12;
        private UltraGroupBox ultraGroupBox14;
        private UltraLabel ultraLabel33;
        private UltraNumericEditor ultraNumericEditor3;
        private UltraLabel ultraLabel35;
        private UltraNumericEditor ultraNumericEditor4;
        private UltraTextEditor ultraTextEditor5;
        private UltraButton ultraButton3;
        private UltraLabel ultraLabel39;
        private UltraTextEditor ultraTextEditor6;
        private UltraButton ultraButton4;
        private UltraLabel ultraLabel40;
        private UltraGroupBox ultraGroupBox16;
        private UltraGroupBox ultraGroupBox17;
        private UltraLabel ultraLabel41;
        private UltraNumericEditor ultraNumericEditor5;
        private UltraLabel ultraLabel42;
        private UltraNumericEditor ultraNumericEditor6;
        private UltraTextEditor ultraTextEditor7;
        private UltraButton ultraButton5;
        private UltraLabel ultraLabel43;
        private UltraTextEditor ultraTextEditor8;
        private UltraButton ultraButton6;
        private UltraLabel ultraLabel44;
        private UltraGroupBox ultraGroupBox18;
        private UltraGroupBox ultraGroupBox19;
        private UltraLabel ultraLabel45;
        private UltraNumericEditor ultraNumericEditor7;
        private UltraLabel ultraLabel46;
        private UltraNumericEditor ultraNumericEditor8;
        private UltraTextEditor ultraTextEditor9;
        private UltraButton ultraButton7;
        private UltraLabel ultraLabel47;
        private UltraTextEditor ultraTextEditor10;
        private UltraButton ultraButton8;
        private UltraLabel ultraLabel48;
        private UltraGroupBox ultraGroupBox20;
        /// <summary>
        /// ultraGroupBox20 is the only group on this page with one numeric editor and one text
        /// editor set instead of two of each.
        /// </summary>
        private UltraNumericEditor ultraNumericEditor9;
        private UltraLabel ultraLabel49;
        private UltraTextEditor ultraTextEditor11;
        private UltraButton ultraButton9;
        private UltraLabel ultraLabel50;
        private UltraExplorerBar ultraExplorerBar4;
        /// <summary>
        /// Pages 7 and 8 use the two-group layout again, each group holding numeric editors and one
        /// text editor, button and label set, all with numbered default names.
        /// </summary>
        private UltraTabPageControl ultraTabPageControl7;
        private Panel panel7;
        private UltraGroupBox ultraGroupBox21;
        private UltraLabel ultraLabel51;
        private UltraNumericEditor ultraNumericEditor10;
        private UltraTextEditor ultraTextEditor12;
        private UltraLabel ultraLabel52;
        private UltraNumericEditor ultraNumericEditor11;
        private UltraButton ultraButton10;
        private UltraLabel ultraLabel53;
        private UltraGroupBox ultraGroupBox22;
        private UltraLabel ultraLabel54;
        private UltraNumericEditor ultraNumericEditor12;
        private UltraNumericEditor ultraNumericEditor13;
        private UltraLabel ultraLabel55;
        private UltraTextEditor ultraTextEditor13;
        private UltraButton ultraButton11;
        private UltraLabel ultraLabel56;
        private UltraExplorerBar ultraExplorerBar5;
        private UltraTabPageControl ultraTabPageControl8;
        private Panel panel8;
        private UltraGroupBox ultraGroupBox23;
        private UltraLabel ultraLabel57;
        private UltraNumericEditor ultraNumericEditor14;
        private UltraTextEditor ultraTextEditor14;
        private UltraButton ultraButton12;
        private UltraLabel ultraLabel58;
        private UltraGroupBox ultraGroupBox24;
        private UltraNumericEditor ultraNumericEditor15;
        private UltraLabel ultraLabel59;
        private UltraTextEditor ultraTextEditor15;
        private UltraButton ultraButton13;
        private UltraLabel ultraLabel60;
        private UltraExplorerBar ultraExplorerBar6;
        private Panel panel9;
        /// <summary>
        /// gbPlane1 and gbPlane2 follow the same two-group layout as the RailRoad and WaySewerModal
        /// pages, for the PlaneRoadModal fields.
        /// </summary>
        private UltraGroupBox gbPlane1;
        private UltraLabel ultraLabel61;
        private UltraNumericEditor txtDocOrigPlaneRoadModal;
        private UltraTextEditor txtFormularyPlaneRoadModal;
        private UltraButton btnFormularyPlaneRoadModal;
        private UltraLabel ultraLabel62;
        private UltraGroupBox gbPlane2;
        private UltraNumericEditor txtDocOrigGeneralPlaneRoadModal;
        private UltraLabel ultraLabel63;
        private UltraTextEditor txtFormularyPatternPlaneRoadModal;
        private UltraButton btnFindPatternPlaneRoadModal;
        private UltraLabel ultraLabel64;
        private UltraExplorerBar ultraExplorerBarAereo;
        private UltraTabPageControl ultraTabPageControl10;
        private Panel panel10;
        private UltraGroupBox ultraGroupBox28;
        private UltraLabel ultraLabel67;
        /// <summary>
        /// The Supplemented page adds a second numeric value per group: txtPrestSupplemented and
        /// txtPrestSupplementedGeneral are declared after ultraExplorerBar8, apart from
        /// txtDocSupplemented and txtDocSupplementedGeneral, whose groups they appear to share.
        /// </summary>
        private UltraNumericEditor txtDocSupplemented;
        private UltraTextEditor txtFormularySupplemented;
        private UltraButton btnFormularySupplemented;
        private UltraLabel ultraLabel68;
        private UltraGroupBox ultraGroupBox29;
        private UltraNumericEditor txtDocSupplementedGeneral;
        private UltraLabel ultraLabel69;
        private UltraTextEditor txtFormularyPatternSupplemented;
        private UltraButton btnFindPatternSupplemented;
        private UltraLabel ultraLabel70;
        private UltraExplorerBar ultraExplorerBar8;
        private UltraNumericEditor txtPrestSupplemented;
        private UltraLabel ultraLabel72;
        private UltraNumericEditor txtPrestSupplementedGeneral;
        private UltraLabel ultraLabel71;
        private UltraTabPageControl ultraTabPageControl11;
        private UltraExplorerBar ultraExplorerBar9;
        private Panel panel11;
        private UltraGroupBox ultraGroupBox30;
        private UltraLabel ultraLabel73;
        /// <summary>
        /// The WayWaterModal page repeats the two-group layout. Its container editors
        /// (txtDocContainersWayWaterModal and related) and multimodal page editors are declared
        /// later in the file.
        /// </summary>
        private UltraNumericEditor txtDocOrigWayWaterModal;
        private UltraTextEditor txtFormularyWayWaterModal;
        private UltraButton btnFormularyWayWaterModal;
        private UltraLabel ultraLabel74;
        private UltraGroupBox ultraGroupBox31;
        private UltraNumericEditor txtDocOrigGeneralWayWaterModal;
        private UltraLabel ultraLabel75;
        private UltraTextEditor txtFormularyPatternWayWaterModal;
        private UltraButton btnFindPatternWayWaterModal;
        private UltraLabel ultraLabel76;
        /// <summary>
        /// Each Duplex editor in this block pairs with a plain editor declared earlier, for example
        /// txtVagoesFirstPageDuplex with txtVagoesFirstPage, txtDocOrigWayWaterModalDuplex with
        /// txtDocOrigWayWaterModal and txtPrestSupplementedGeneralDuplex with
        /// txtPrestSupplementedGeneral. All fourteen editors in the block match a plain field by
        /// removing the Duplex suffix.
        /// </summary>
        private UltraNumericEditor txtVagoesFirstPageDuplex;
        private UltraLabel ultraLabel113;
        private UltraNumericEditor txtDocOrigRailRoadDuplex;
        private UltraLabel ultraLabel112;
        private UltraNumericEditor txtVagoesSecondPageDuplex;
        private UltraLabel ultraLabel114;
        private UltraNumericEditor txtDocOrigGeneralRailRoadDuplex;
        private UltraLabel ultraLabel115;
        private UltraNumericEditor txtDocOrigWaySewerModalDuplex;
        private UltraLabel ultraLabel116;
        private UltraNumericEditor txtDocOrigGeneralWaySewerModalDuplex;
        private UltraLabel ultraLabel117;
        private UltraNumericEditor txtDocOrigPlaneRoadModalDuplex;
        private UltraLabel ultraLabel118;
        private UltraNumericEditor txtDocOrigGeneralPlaneRoadModalDuplex;
        private UltraLabel ultraLabel119;
        private UltraNumericEditor txtDocOrigWayWaterModalDuplex;
        private UltraLabel ultraLabel120;
        private UltraNumericEditor txtDocOrigGeneralWayWaterModalDuplex;
        private UltraLabel ultraLabel121;
        private UltraNumericEditor txtDocSupplementedDuplex;
        private UltraLabel ultraLabel122;
        private UltraNumericEditor txtDocSupplementedGeneralDuplex;
        private UltraLabel ultraLabel123;
        private UltraNumericEditor txtPrestSupplementedDuplex;
        private UltraLabel ultraLabel124;
        private UltraNumericEditor txtPrestSupplementedGeneralDuplex;
        private UltraLabel ultraLabel125;
        /// <summary>
        /// panel2 contains six gb group boxes and the general ultraGroupBox3. Each gb box holds one
        /// or two inner group boxes of four numeric editors (plain, "2", "Duplex", "Duplex2") plus
        /// two text editor, button and label sets whose names end with nothing and with "2".
        /// </summary>
        private Panel panel2;
        private UltraGroupBox gbNewVehiclesFractionedBurden;
        private UltraGroupBox ultraGroupBox36;
        /// <summary>
        /// Four numeric editors for one value: the plain and "2" forms pair with the two text
        /// editors of this group, and each has a Duplex form, for example
        /// txtNumberNewVehiclesFractioned2 with txtNumberNewVehiclesFractionedDuplex2.
        /// </summary>
        private UltraNumericEditor txtNumberNewVehiclesFractionedDuplex2;
        private UltraNumericEditor txtNumberNewVehiclesFractionedDuplex;
        private UltraLabel ultraLabel93;
        private UltraLabel ultraLabel94;
        private UltraLabel ultraLabel85;
        private UltraNumericEditor txtNumberNewVehiclesFractioned2;
        private UltraLabel ultraLabel86;
        private UltraNumericEditor txtNumberNewVehiclesFractioned;
        private UltraGroupBox ultraGroupBox37;
        private UltraNumericEditor txtDocOrigNewVehiclesFractionedDuplex2;
        private UltraNumericEditor txtDocOrigNewVehiclesFractionedDuplex;
        private UltraLabel ultraLabel92;
        private UltraLabel ultraLabel91;
        private UltraLabel ultraLabel87;
        private UltraNumericEditor txtDocOrigNewVehiclesFractioned2;
        private UltraLabel ultraLabel88;
        private UltraNumericEditor txtDocOrigNewVehiclesFractioned;
        /// <summary>
        /// The "2" text editor goes with btnNewVeicFrac2 and the plain one with btnNewVeicFrac1, so
        /// the button suffixes here are 2 and 1 rather than 2 and none.
        /// </summary>
        private UltraTextEditor txtNewVehiclesFractioned2;
        private UltraButton btnNewVeicFrac2;
        private UltraLabel ultraLabel89;
        private UltraTextEditor txtNewVehiclesFractioned;
        private UltraButton btnNewVeicFrac1;
        private UltraLabel ultraLabel90;
        private UltraGroupBox gbNewVehiclesClosedBurden;
        private UltraGroupBox ultraGroupBox27;
        private UltraNumericEditor txtNumberNewVehiclesClosedDuplex2;
        private UltraNumericEditor txtNumberNewVehiclesClosedDuplex;
        private UltraLabel ultraLabel98;
        private UltraLabel ultraLabel99;
        private UltraLabel ultraLabel65;
        private UltraNumericEditor txtNumberNewVehiclesClosed2;
        private UltraLabel ultraLabel66;
        private UltraNumericEditor txtNumberNewVehiclesClosed;
        private UltraGroupBox ultraGroupBox6;
        private UltraNumericEditor txtDocOrigNewVehiclesClosedDuplex2;
        private UltraNumericEditor txtDocOrigNewVehiclesClosedDuplex;
        private UltraLabel ultraLabel96;
        private UltraLabel ultraLabel97;
        private UltraLabel ultraLabel13;
        private UltraNumericEditor txtDocOrigNewVehiclesClosed2;
        private UltraLabel ultraLabel14;
        private UltraNumericEditor txtDocOrigNewVehiclesClosed;
        private UltraTextEditor txtNewVehiclesClosed2;
        private UltraButton btnVeic2;
        private UltraLabel ultraLabel15;
        private UltraTextEditor txtNewVehiclesClosed;
        private UltraButton btnVeic1;
        private UltraLabel ultraLabel16;
        /// <summary>
        /// gbClosedBurden has only one inner group (ultraGroupBox10), holding the four document
        /// editors, so unlike gbDangerousBurden it has no second count group.
        /// </summary>
        private UltraGroupBox gbClosedBurden;
        private UltraGroupBox ultraGroupBox10;
        private UltraNumericEditor txtDocOrigClosedBurdenDuplex2;
        private UltraNumericEditor txtDocOrigClosedBurdenDuplex;
        private UltraLabel ultraLabel100;
        private UltraLabel ultraLabel101;
        private UltraLabel ultraLabel8;
        private UltraNumericEditor txtDocOrigClosedBurden2;
        private UltraLabel ultraLabel22;
        private UltraNumericEditor txtDocOrigClosedBurden;
        private UltraTextEditor txtClosedBurden2;
        private UltraButton btnClosed2;
        private UltraLabel ultraLabel19;
        private UltraTextEditor txtClosedBurden;
        private UltraButton btnClosed1;
        private UltraLabel ultraLabel10;
        /// <summary>
        /// gbDangerousBurden has two inner groups: ultraGroupBox34 for the product count editors
        /// and ultraGroupBox5 for the document editors, each in plain, "2", "Duplex" and "Duplex2"
        /// forms.
        /// </summary>
        private UltraGroupBox gbDangerousBurden;
        private UltraGroupBox ultraGroupBox34;
        private UltraNumericEditor txtDangerousProductsDuplex2;
        private UltraNumericEditor txtDangerousProductsDuplex;
        private UltraLabel ultraLabel102;
        private UltraLabel ultraLabel103;
        private UltraLabel ultraLabel83;
        private UltraNumericEditor txtDangerousProducts2;
        private UltraLabel ultraLabel84;
        private UltraNumericEditor txtDangerousProducts;
        private UltraGroupBox ultraGroupBox5;
        private UltraNumericEditor txtDocOrigDangerousBurdenDuplex2;
        private UltraNumericEditor txtDocOrigDangerousBurdenDuplex;
        private UltraLabel ultraLabel104;
        private UltraLabel ultraLabel105;
        private UltraLabel ultraLabel7;
        private UltraNumericEditor txtDocOrigDangerousBurden2;
        private UltraLabel ultraLabel9;
        private UltraNumericEditor txtDocOrigDangerousBurden;
        private UltraTextEditor txtDangerousBurden2;
        private UltraButton btnDanger2;
        private UltraLabel ultraLabel11;
        private UltraTextEditor txtDangerousBurden;
        private UltraButton btnDanger1;
        private UltraLabel ultraLabel12;
        /// <summary>
        /// gbFractionedDangerousBurden has the same two-group shape as gbDangerousBurden, with the
        /// Fractioned prefix on every editor and button.
        /// </summary>
        private UltraGroupBox gbFractionedDangerousBurden;
        private UltraGroupBox ultraGroupBox32;
        private UltraNumericEditor txtFractionedDangerousProductsDuplex2;
        private UltraNumericEditor txtFractionedDangerousProductsDuplex;
        private UltraLabel ultraLabel108;
        private UltraLabel ultraLabel109;
        private UltraLabel ultraLabel81;
        private UltraNumericEditor txtFractionedDangerousProducts2;
        private UltraLabel ultraLabel82;
        private UltraNumericEditor txtFractionedDangerousProducts;
        private UltraGroupBox ultraGroupBox33;
        private UltraNumericEditor txtDocOrigFractionedDangerousBurdenDuplex2;
        private UltraNumericEditor txtDocOrigFractionedDangerousBurdenDuplex;
        private UltraLabel ultraLabel106;
        private UltraLabel ultraLabel107;
        private UltraLabel ultraLabel77;
        private UltraNumericEditor txtDocOrigFractionedDangerousBurden2;
        private UltraLabel ultraLabel78;
        private UltraNumericEditor txtDocOrigFractionedDangerousBurden;
        private UltraTextEditor txtFractionedDangerousBurden2;
        private UltraButton btnFractionedDanger2;
        private UltraLabel ultraLabel79;
        private UltraTextEditor txtFractionedDangerousBurden;
        private UltraButton btnFractionedDanger1;
        private UltraLabel ultraLabel80;
        /// <summary>
        /// gbFractionedBurden has one inner group, like gbClosedBurden, with its search buttons
        /// named btnFindFrac1 and btnFindFrac2.
        /// </summary>
        private UltraGroupBox gbFractionedBurden;
        private UltraGroupBox ultraGroupBox4;
        private UltraNumericEditor txtDocOrigFractionedBurdenDuplex2;
        private UltraNumericEditor txtDocOrigFractionedBurdenDuplex;
        private UltraLabel ultraLabel110;
        private UltraLabel ultraLabel111;
        private UltraLabel ultraLabel2;
        private UltraNumericEditor txtDocOrigFractionedBurden2;
        private UltraLabel ultraLabel3;
        private UltraNumericEditor txtDocOrigFractionedBurden;
        private UltraTextEditor txtFractionedBurden2;
        private UltraButton btnFindFrac2;
        private UltraLabel ultraLabel4;
        private UltraTextEditor txtFractionedBurden;
        private UltraButton btnFindFrac1;
        private UltraLabel ultraLabel5;
        private UltraGroupBox ultraGroupBox3;
        /// <summary>
        /// The general group holds a single document editor with its Duplex form and one pattern
        /// text editor with btnFindPattern, with no "2" variants.
        /// </summary>
        private UltraNumericEditor txtDocOrigGeneralDuplex;
        private UltraLabel ultraLabel95;
        private UltraNumericEditor txtDocOrigGeneral;
        private UltraLabel ultraLabel1;
        private UltraTextEditor txtFormularyPatternGeneral;
        private UltraButton btnFindPattern;
        private UltraLabel ultraLabel6;
        /// <summary>
        /// Four container editors: plain and General, each with a Duplex form.
        /// </summary>
        private UltraNumericEditor txtDocContainersWayWaterModalDuplex;
        private UltraLabel ultraLabel128;
        private UltraLabel ultraLabel126;
        private UltraNumericEditor txtDocContainersWayWaterModal;
        private UltraNumericEditor txtDocContainersGeneralWayWaterModalDuplex;
        private UltraLabel ultraLabel129;
        private UltraLabel ultraLabel127;
        private UltraNumericEditor txtDocContainersGeneralWayWaterModal;
        private UltraTabPageControl ultraTabPageControl12;
        private Panel panel12;
        private UltraGroupBox ultraGroupBox35;
        /// <summary>
        /// The MultiModal page keeps the two-group layout, with each group's document editor paired
        /// with a Duplex form.
        /// </summary>
        private UltraNumericEditor txtDocOrigMultiModalDuplex;
        private UltraLabel ultraLabel132;
        private UltraLabel ultraLabel133;
        private UltraNumericEditor txtDocOrigMultiModal;
        private UltraTextEditor txtFormularyMultiModal;
        private UltraButton btnFormularyMultiModal;
        private UltraLabel ultraLabel134;
        private UltraGroupBox ultraGroupBox38;
        private UltraNumericEditor txtDocOrigGeneralMultiModalDuplex;
        private UltraLabel ultraLabel137;
        private UltraNumericEditor txtDocOrigGeneralMultiModal;
        private UltraLabel ultraLabel138;
        private UltraTextEditor txtFormularyPatternMultiModal;
        private UltraButton btnFindPatternMultiModal;
        private UltraLabel ultraLabel139;
        private UltraExplorerBar ultraExplorerBar10;
        private UltraLabel ultraLabel130;
        /// <summary>
        /// Unlike the numbered tab pages, this one has a descriptive name, which matters when code
        /// finds tabs by their field name.
        /// </summary>
        private UltraTabPageControl tabRodoviario300;
        private Panel panel13;
        private UltraGroupBox gbBurden300;
        private UltraGroupBox ultraGroupBox52;
        /// <summary>
        /// Duplex names here use two orders, txtDocOrigBurdenDuplex300_2 and
        /// txtDocOrigBurden300Duplex. The matching "2" plain editor, txtDocOrigBurden300_2, is
        /// declared near the end of the file rather than in this group.
        /// </summary>
        private UltraNumericEditor txtDocOrigBurdenDuplex300_2;
        private UltraNumericEditor txtDocOrigBurden300Duplex;
        private UltraLabel ultraLabel177;
        private UltraLabel ultraLabel178;
        private UltraLabel ultraLabel179;
        private UltraLabel ultraLabel180;
        private UltraNumericEditor txtDocOrigBurden300;
        private UltraTextEditor txtBurden300_2;
        private UltraButton btnBurdenSearch_2;
        private UltraLabel ultraLabel181;
        private UltraTextEditor txtBurden300;
        private UltraButton btnBurdenSearch;
        private UltraLabel ultraLabel182;
        private UltraExplorerBar ultraExplorerBarRodoviario300;
        private UltraGroupBox gbPlaneDangerousBurden;
        private UltraGroupBox ultraGroupBox40;
        /// <summary>
        /// txtDangerousDocDangerousPlane and its Duplex forms are declared here, while the "2"
        /// plain form, txtDangerousDocDangerousPlane2, is declared further down with the other late
        /// editors.
        /// </summary>
        private UltraNumericEditor txtDangerousDocDangerousPlaneDuplex2;
        private UltraNumericEditor txtDangerousDocDangerousPlaneDuplex;
        private UltraLabel ultraLabel131;
        private UltraLabel ultraLabel135;
        private UltraLabel ultraLabel136;
        private UltraLabel ultraLabel140;
        private UltraNumericEditor txtDangerousDocDangerousPlane;
        private UltraGroupBox ultraGroupBox41;
        private UltraNumericEditor txtDocOrigDangerousPlaneDuplex2;
        private UltraNumericEditor txtDocOrigDangerousPlaneDuplex;
        private UltraLabel ultraLabel141;
        private UltraLabel ultraLabel142;
        private UltraLabel ultraLabel143;
        private UltraNumericEditor txtDocOrigDangerousPlane2;
        private UltraLabel ultraLabel144;
        private UltraNumericEditor txtDocOrigDangerousPlane;
        private UltraTextEditor txtDangerousPlaneFormulary2;
        private UltraButton btnSearchDangerousPlaneFormulary_2;
        private UltraLabel ultraLabel145;
        private UltraTextEditor txtDangerousPlaneFormulary;
        /// <summary>
        /// This button uses the prefix tbt rather than btn, so a search for
        /// btnSearchDangerousPlaneFormulary finds only the "_2" button, not this one.
        /// </summary>
        private UltraButton tbtSearchDangerousPlaneFormulary;
        private UltraLabel ultraLabel146;
        private UltraGroupBox gbNewVehiclesBurden300;
        private UltraGroupBox ultraGroupBox43;
        /// <summary>
        /// Duplex names in this group use underscores (300_Duplex and 300_Duplex_2), unlike the
        /// Duplex300_2 style above. The plain "2" editor, txtNumberNewVehicles300_2, is declared
        /// with the late editors.
        /// </summary>
        private UltraNumericEditor txtNumberNewVehicles300_Duplex_2;
        private UltraNumericEditor txtNumberNewVehicles300_Duplex;
        private UltraLabel ultraLabel147;
        private UltraLabel ultraLabel148;
        private UltraLabel ultraLabel149;
        private UltraLabel ultraLabel150;
        private UltraNumericEditor txtNumberNewVehicles300;
        private UltraGroupBox ultraGroupBox44;
        private UltraNumericEditor txtNumberDocOrigNewVehicles300_Duplex_2;
        private UltraNumericEditor txtNumberDocOrigNewVehicles300_Duplex;
        private UltraLabel ultraLabel151;
        private UltraLabel ultraLabel152;
        private UltraLabel ultraLabel153;
        private UltraLabel ultraLabel154;
        /// <summary>
        /// The plain document editor carries an explicit _1 suffix, and its partner
        /// txtNumberDocOrigNewVehicles300_2 is declared further down, not next to it.
        /// </summary>
        private UltraNumericEditor txtNumberDocOrigNewVehicles300_1;
        private UltraTextEditor txtNewVehicles300_2;
        private UltraButton btnNewVehiclesSearch_2;
        private UltraLabel ultraLabel155;
        private UltraTextEditor txtNewVehicles300;
        private UltraButton btnNewVehiclesSearch;
        private UltraLabel ultraLabel156;
        /// <summary>
        /// These four editors complete the plain "2" slots of the Burden300, PlaneDangerousBurden
        /// and NewVehiclesBurden300 groups. Field declaration order does not affect where a control
        /// is placed or how it is parented.
        /// </summary>
        private UltraNumericEditor txtDangerousDocDangerousPlane2;
        private UltraNumericEditor txtNumberNewVehicles300_2;
        private UltraNumericEditor txtNumberDocOrigNewVehicles300_2;
        private UltraNumericEditor txtDocOrigBurden300_2;
        /// <summary>
        /// A first-page and second-page pair of numeric editors, each with a Duplex form, declared
        /// together with their labels.
        /// </summary>
        private UltraNumericEditor txtWayWaterModalChMultimodalFirstPageDuplex;
        private UltraLabel ultraLabel157;
        private UltraLabel ultraLabel158;
        private UltraNumericEditor txtWayWaterModalChMultimodalFirstPage;
        private UltraNumericEditor txtWayWaterModalChMultimodalSecondPageDuplex;
        private UltraLabel ultraLabel159;
        private UltraLabel ultraLabel160;
        private UltraNumericEditor txtWayWaterModalChMultimodalSecondPage;
        /// <summary>
        /// The last field is a single numeric editor with no label or Duplex partner declared next
        /// to it.
        /// </summary>
        private UltraNumericEditor txtNPrintContingency;
    }
}
