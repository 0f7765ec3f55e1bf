namespace JalvaTec.Connector.Settings.Controls.Job
{
    partial class TORRELIOJobControl
    {
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor", 0);
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 1);
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand10 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
            Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor", 0);
            Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 1);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand11 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("printer");
            Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("printer");
            Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance135 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand13 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("printer");
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand14 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance147 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance149 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance150 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance151 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance152 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance153 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance154 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance155 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance156 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance157 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance158 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance159 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.Appearance appearance164 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance165 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand17 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance167 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance168 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance169 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("executor");
            Infragistics.Win.Appearance appearance170 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("instance", 0);
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance198 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobControl));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance199 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance200 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersNFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.nfeJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersCTe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cteJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.mdfeJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.formsJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.dpsJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.fpsJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.filterJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersEntryNFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.entryNfeGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl12 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersEntryCTe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.entryCteGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersEntryCTeOS = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.entryCteOSGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.txtFilterRegistersEntryMDFe = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.entryMdfeGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.expTORRELIOJob = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfeJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdfeJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formsJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dpsJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpsJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryNFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryNfeGrid)).BeginInit();
            this.ultraExplorerBarContainerControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryCTe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryCteGrid)).BeginInit();
            this.ultraExplorerBarContainerControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryCTeOS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryCteOSGrid)).BeginInit();
            this.ultraExplorerBarContainerControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryMDFe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryMdfeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expTORRELIOJob)).BeginInit();
            this.expTORRELIOJob.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.txtFilterRegistersNFe);
            this.ultraExplorerBarContainerControl1.Controls.Add(this.nfeJobGrid);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            this.ultraExplorerBarContainerControl1.Visible = false;
            // 
            // txtFilterRegistersNFe
            // 
            appearance69.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersNFe.Appearance = appearance69;
            this.txtFilterRegistersNFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersNFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersNFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersNFe.Name = "txtFilterRegistersNFe";
            this.txtFilterRegistersNFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance72.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersNFe.NullTextAppearance = appearance72;
            this.txtFilterRegistersNFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersNFe.TabIndex = 6;
            this.txtFilterRegistersNFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersNFe_ValueChanged);
            // 
            // nfeJobGrid
            // 
            this.nfeJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance70.TextHAlignAsString = "Right";
            ultraGridColumn18.CellAppearance = appearance70;
            appearance73.TextHAlignAsString = "Right";
            ultraGridColumn18.Header.Appearance = appearance73;
            ultraGridColumn18.Header.Caption = "Id";
            ultraGridColumn18.Header.VisiblePosition = 0;
            ultraGridColumn18.Width = 42;
            appearance71.TextHAlignAsString = "Left";
            ultraGridColumn19.CellAppearance = appearance71;
            appearance74.TextHAlignAsString = "Left";
            ultraGridColumn19.Header.Appearance = appearance74;
            ultraGridColumn19.Header.Caption = "Nome";
            ultraGridColumn19.Header.VisiblePosition = 1;
            ultraGridColumn19.Width = 169;
            appearance75.TextHAlignAsString = "Right";
            ultraGridColumn20.CellAppearance = appearance75;
            appearance76.TextHAlignAsString = "Right";
            ultraGridColumn20.Header.Appearance = appearance76;
            ultraGridColumn20.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn20.Header.VisiblePosition = 2;
            ultraGridColumn20.Width = 99;
            appearance77.TextHAlignAsString = "Right";
            ultraGridColumn21.CellAppearance = appearance77;
            appearance78.TextHAlignAsString = "Right";
            ultraGridColumn21.Header.Appearance = appearance78;
            ultraGridColumn21.Header.Caption = "Tamanho do arquivo (KBytes)";
            ultraGridColumn21.Header.VisiblePosition = 3;
            ultraGridColumn21.Width = 109;
            appearance79.TextHAlignAsString = "Center";
            ultraGridColumn22.CellAppearance = appearance79;
            appearance80.TextHAlignAsString = "Center";
            ultraGridColumn22.Header.Appearance = appearance80;
            ultraGridColumn22.Header.Caption = "Controlar a sequência";
            ultraGridColumn22.Header.VisiblePosition = 4;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn22.Width = 125;
            appearance81.TextHAlignAsString = "Left";
            ultraGridColumn23.CellAppearance = appearance81;
            ultraGridColumn23.Header.Caption = "Executor";
            ultraGridColumn23.Header.VisiblePosition = 5;
            ultraGridColumn23.Width = 75;
            appearance82.TextHAlignAsString = "Left";
            ultraGridColumn24.CellButtonAppearance = appearance82;
            ultraGridColumn24.Header.Caption = "Instância";
            ultraGridColumn24.Header.VisiblePosition = 6;
            ultraGridColumn24.Width = 75;
            ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24});
            this.nfeJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.nfeJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.nfeJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.nfeJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.nfeJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.nfeJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.nfeJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.nfeJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.nfeJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.nfeJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.nfeJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.nfeJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.nfeJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.nfeJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.nfeJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.nfeJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.nfeJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.nfeJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.nfeJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.nfeJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.nfeJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.nfeJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfeJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nfeJobGrid.Location = new System.Drawing.Point(0, 0);
            this.nfeJobGrid.Name = "nfeJobGrid";
            this.nfeJobGrid.Size = new System.Drawing.Size(607, 86);
            this.nfeJobGrid.TabIndex = 0;
            this.nfeJobGrid.Text = "ultraGrid1";
            this.nfeJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.txtFilterRegistersCTe);
            this.ultraExplorerBarContainerControl5.Controls.Add(this.cteJobGrid);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // txtFilterRegistersCTe
            // 
            appearance84.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.Appearance = appearance84;
            this.txtFilterRegistersCTe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersCTe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersCTe.Name = "txtFilterRegistersCTe";
            this.txtFilterRegistersCTe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance85.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersCTe.NullTextAppearance = appearance85;
            this.txtFilterRegistersCTe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersCTe.TabIndex = 7;
            this.txtFilterRegistersCTe.ValueChanged += new System.EventHandler(this.txtFilterRegistersCTe_ValueChanged);
            // 
            // cteJobGrid
            // 
            this.cteJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance86.TextHAlignAsString = "Right";
            ultraGridColumn25.CellAppearance = appearance86;
            appearance87.TextHAlignAsString = "Right";
            ultraGridColumn25.Header.Appearance = appearance87;
            ultraGridColumn25.Header.Caption = "Id";
            ultraGridColumn25.Header.VisiblePosition = 0;
            ultraGridColumn25.Width = 33;
            appearance88.TextHAlignAsString = "Left";
            ultraGridColumn26.CellAppearance = appearance88;
            appearance89.TextHAlignAsString = "Left";
            ultraGridColumn26.Header.Appearance = appearance89;
            ultraGridColumn26.Header.Caption = "Nome";
            ultraGridColumn26.Header.VisiblePosition = 1;
            ultraGridColumn26.Width = 168;
            appearance90.TextHAlignAsString = "Right";
            ultraGridColumn27.CellAppearance = appearance90;
            appearance91.TextHAlignAsString = "Right";
            ultraGridColumn27.Header.Appearance = appearance91;
            ultraGridColumn27.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn27.Header.VisiblePosition = 2;
            ultraGridColumn27.Width = 97;
            appearance92.TextHAlignAsString = "Right";
            ultraGridColumn28.CellAppearance = appearance92;
            appearance93.TextHAlignAsString = "Right";
            ultraGridColumn28.Header.Appearance = appearance93;
            ultraGridColumn28.Header.Caption = "Tamanho do arquivo (KBytes)";
            ultraGridColumn28.Header.VisiblePosition = 3;
            ultraGridColumn28.Width = 107;
            appearance94.TextHAlignAsString = "Center";
            ultraGridColumn29.CellAppearance = appearance94;
            appearance95.TextHAlignAsString = "Center";
            ultraGridColumn29.Header.Appearance = appearance95;
            ultraGridColumn29.Header.Caption = "Controlar a sequência";
            ultraGridColumn29.Header.VisiblePosition = 4;
            ultraGridColumn29.Hidden = true;
            ultraGridColumn29.Width = 125;
            appearance96.TextHAlignAsString = "Left";
            ultraGridColumn30.CellAppearance = appearance96;
            ultraGridColumn30.Header.Caption = "Executor";
            ultraGridColumn30.Header.VisiblePosition = 5;
            ultraGridColumn30.Width = 82;
            appearance97.TextHAlignAsString = "Left";
            ultraGridColumn31.CellButtonAppearance = appearance97;
            ultraGridColumn31.Header.Caption = "Instância";
            ultraGridColumn31.Header.VisiblePosition = 6;
            ultraGridColumn31.Width = 82;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31});
            this.cteJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.cteJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cteJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.cteJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cteJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cteJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.cteJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.cteJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cteJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cteJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cteJobGrid.Location = new System.Drawing.Point(0, 0);
            this.cteJobGrid.Name = "cteJobGrid";
            this.cteJobGrid.Size = new System.Drawing.Size(607, 86);
            this.cteJobGrid.TabIndex = 1;
            this.cteJobGrid.Text = "ultraGrid1";
            this.cteJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl9
            // 
            this.ultraExplorerBarContainerControl9.Controls.Add(this.txtFilterRegistersMDFe);
            this.ultraExplorerBarContainerControl9.Controls.Add(this.mdfeJobGrid);
            this.ultraExplorerBarContainerControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl9.Name = "ultraExplorerBarContainerControl9";
            this.ultraExplorerBarContainerControl9.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl9.TabIndex = 7;
            this.ultraExplorerBarContainerControl9.Visible = false;
            // 
            // txtFilterRegistersMDFe
            // 
            appearance98.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersMDFe.Appearance = appearance98;
            this.txtFilterRegistersMDFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersMDFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersMDFe.Name = "txtFilterRegistersMDFe";
            this.txtFilterRegistersMDFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance99.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersMDFe.NullTextAppearance = appearance99;
            this.txtFilterRegistersMDFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersMDFe.TabIndex = 7;
            this.txtFilterRegistersMDFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersMDFe_ValueChanged);
            // 
            // mdfeJobGrid
            // 
            this.mdfeJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance100.TextHAlignAsString = "Right";
            ultraGridColumn32.CellAppearance = appearance100;
            appearance101.TextHAlignAsString = "Right";
            ultraGridColumn32.Header.Appearance = appearance101;
            ultraGridColumn32.Header.Caption = "Id";
            ultraGridColumn32.Header.VisiblePosition = 0;
            ultraGridColumn32.Width = 42;
            appearance102.TextHAlignAsString = "Left";
            ultraGridColumn33.CellAppearance = appearance102;
            appearance103.TextHAlignAsString = "Left";
            ultraGridColumn33.Header.Appearance = appearance103;
            ultraGridColumn33.Header.Caption = "Nome";
            ultraGridColumn33.Header.VisiblePosition = 1;
            ultraGridColumn33.Width = 169;
            appearance104.TextHAlignAsString = "Right";
            ultraGridColumn34.CellAppearance = appearance104;
            appearance105.TextHAlignAsString = "Right";
            ultraGridColumn34.Header.Appearance = appearance105;
            ultraGridColumn34.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn34.Header.VisiblePosition = 2;
            ultraGridColumn34.Width = 99;
            appearance106.TextHAlignAsString = "Right";
            ultraGridColumn35.CellAppearance = appearance106;
            appearance107.TextHAlignAsString = "Right";
            ultraGridColumn35.Header.Appearance = appearance107;
            ultraGridColumn35.Header.Caption = "Tamanho do arquivo (KBytes)";
            ultraGridColumn35.Header.VisiblePosition = 3;
            ultraGridColumn35.Width = 109;
            appearance108.TextHAlignAsString = "Center";
            ultraGridColumn36.CellAppearance = appearance108;
            appearance109.TextHAlignAsString = "Center";
            ultraGridColumn36.Header.Appearance = appearance109;
            ultraGridColumn36.Header.Caption = "Controlar a sequência";
            ultraGridColumn36.Header.VisiblePosition = 4;
            ultraGridColumn36.Hidden = true;
            ultraGridColumn36.Width = 125;
            appearance110.TextHAlignAsString = "Left";
            ultraGridColumn37.CellAppearance = appearance110;
            ultraGridColumn37.Header.Caption = "Executor";
            ultraGridColumn37.Header.VisiblePosition = 5;
            ultraGridColumn37.Width = 75;
            appearance111.TextHAlignAsString = "Left";
            ultraGridColumn38.CellButtonAppearance = appearance111;
            ultraGridColumn38.Header.Caption = "Instância";
            ultraGridColumn38.Header.VisiblePosition = 6;
            ultraGridColumn38.Width = 75;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38});
            this.mdfeJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.mdfeJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.mdfeJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.mdfeJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mdfeJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.mdfeJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.mdfeJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mdfeJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.mdfeJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.mdfeJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.mdfeJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.mdfeJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mdfeJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mdfeJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.mdfeJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.mdfeJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.mdfeJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.mdfeJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mdfeJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.mdfeJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mdfeJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.mdfeJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mdfeJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mdfeJobGrid.Location = new System.Drawing.Point(0, 0);
            this.mdfeJobGrid.Name = "mdfeJobGrid";
            this.mdfeJobGrid.Size = new System.Drawing.Size(607, 86);
            this.mdfeJobGrid.TabIndex = 1;
            this.mdfeJobGrid.Text = "ultraGrid1";
            this.mdfeJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.formsJobGrid);
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl2.TabIndex = 1;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // formsJobGrid
            // 
            this.formsJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance112.TextHAlignAsString = "Right";
            ultraGridColumn39.CellAppearance = appearance112;
            appearance113.TextHAlignAsString = "Right";
            ultraGridColumn39.Header.Appearance = appearance113;
            ultraGridColumn39.Header.Caption = "Id";
            ultraGridColumn39.Header.VisiblePosition = 0;
            ultraGridColumn39.Width = 43;
            appearance114.TextHAlignAsString = "Left";
            ultraGridColumn40.CellAppearance = appearance114;
            appearance115.TextHAlignAsString = "Left";
            ultraGridColumn40.Header.Appearance = appearance115;
            ultraGridColumn40.Header.Caption = "Nome";
            ultraGridColumn40.Header.VisiblePosition = 1;
            ultraGridColumn40.Width = 226;
            appearance116.TextHAlignAsString = "Right";
            ultraGridColumn41.CellAppearance = appearance116;
            appearance117.TextHAlignAsString = "Right";
            ultraGridColumn41.Header.Appearance = appearance117;
            ultraGridColumn41.Header.Caption = "Qtde Notas Lote";
            ultraGridColumn41.Header.VisiblePosition = 2;
            ultraGridColumn41.Width = 136;
            appearance118.TextHAlignAsString = "Right";
            ultraGridColumn42.CellAppearance = appearance118;
            appearance119.TextHAlignAsString = "Right";
            ultraGridColumn42.Header.Appearance = appearance119;
            ultraGridColumn42.Header.Caption = "Tamanho do arquivo (KBytes)";
            ultraGridColumn42.Header.VisiblePosition = 3;
            ultraGridColumn42.Hidden = true;
            ultraGridColumn42.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn42.Width = 106;
            appearance120.TextHAlignAsString = "Center";
            ultraGridColumn43.CellAppearance = appearance120;
            appearance121.TextHAlignAsString = "Center";
            ultraGridColumn43.Header.Appearance = appearance121;
            ultraGridColumn43.Header.Caption = "Controlar a sequência";
            ultraGridColumn43.Header.VisiblePosition = 4;
            ultraGridColumn43.Hidden = true;
            ultraGridColumn43.Width = 149;
            appearance122.TextHAlignAsString = "Left";
            ultraGridColumn44.CellAppearance = appearance122;
            ultraGridColumn44.Header.Caption = "Executor";
            ultraGridColumn44.Header.VisiblePosition = 5;
            ultraGridColumn44.Width = 82;
            ultraGridColumn45.Header.Caption = "Instância";
            ultraGridColumn45.Header.VisiblePosition = 6;
            ultraGridColumn45.Width = 82;
            ultraGridBand10.Columns.AddRange(new object[] {
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45});
            this.formsJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand10);
            this.formsJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.formsJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.formsJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.formsJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.formsJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.formsJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.formsJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.formsJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.formsJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.formsJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.formsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.formsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.formsJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.formsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.formsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.formsJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.formsJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.formsJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.formsJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.formsJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.formsJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.formsJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.formsJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formsJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.formsJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.formsJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.formsJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formsJobGrid.Location = new System.Drawing.Point(0, 0);
            this.formsJobGrid.Name = "formsJobGrid";
            this.formsJobGrid.Size = new System.Drawing.Size(607, 86);
            this.formsJobGrid.TabIndex = 1;
            this.formsJobGrid.Text = "ultraGrid1";
            this.formsJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Controls.Add(this.dpsJobGrid);
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl3.TabIndex = 2;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // dpsJobGrid
            // 
            this.dpsJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance123.TextHAlignAsString = "Right";
            ultraGridColumn46.CellAppearance = appearance123;
            appearance124.TextHAlignAsString = "Right";
            ultraGridColumn46.Header.Appearance = appearance124;
            ultraGridColumn46.Header.Caption = "Id";
            ultraGridColumn46.Header.VisiblePosition = 0;
            ultraGridColumn46.Width = 49;
            appearance125.TextHAlignAsString = "Left";
            ultraGridColumn47.CellAppearance = appearance125;
            appearance126.TextHAlignAsString = "Left";
            ultraGridColumn47.Header.Appearance = appearance126;
            ultraGridColumn47.Header.Caption = "Nome";
            ultraGridColumn47.Header.VisiblePosition = 1;
            ultraGridColumn47.Width = 273;
            appearance127.TextHAlignAsString = "Left";
            ultraGridColumn48.Header.Appearance = appearance127;
            ultraGridColumn48.Header.Caption = "Impressora";
            ultraGridColumn48.Header.VisiblePosition = 2;
            ultraGridColumn48.Width = 83;
            appearance128.TextHAlignAsString = "Left";
            ultraGridColumn49.CellAppearance = appearance128;
            ultraGridColumn49.Header.Caption = "Executor";
            ultraGridColumn49.Header.VisiblePosition = 3;
            ultraGridColumn49.Width = 82;
            appearance129.TextHAlignAsString = "Left";
            ultraGridColumn50.CellAppearance = appearance129;
            ultraGridColumn50.Header.Caption = "Instância";
            ultraGridColumn50.Header.VisiblePosition = 4;
            ultraGridColumn50.Width = 82;
            ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50});
            this.dpsJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand11);
            this.dpsJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dpsJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.dpsJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dpsJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.dpsJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.dpsJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dpsJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.dpsJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.dpsJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.dpsJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dpsJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dpsJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.dpsJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dpsJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.dpsJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dpsJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dpsJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dpsJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dpsJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dpsJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dpsJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dpsJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dpsJobGrid.Location = new System.Drawing.Point(0, 0);
            this.dpsJobGrid.Name = "dpsJobGrid";
            this.dpsJobGrid.Size = new System.Drawing.Size(607, 86);
            this.dpsJobGrid.TabIndex = 2;
            this.dpsJobGrid.Text = "ultraGrid1";
            this.dpsJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.fpsJobGrid);
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            this.ultraExplorerBarContainerControl4.Visible = false;
            // 
            // fpsJobGrid
            // 
            this.fpsJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance130.TextHAlignAsString = "Right";
            ultraGridColumn51.CellAppearance = appearance130;
            appearance131.TextHAlignAsString = "Right";
            ultraGridColumn51.Header.Appearance = appearance131;
            ultraGridColumn51.Header.Caption = "Id";
            ultraGridColumn51.Header.VisiblePosition = 0;
            ultraGridColumn51.Width = 49;
            appearance132.TextHAlignAsString = "Left";
            ultraGridColumn52.CellAppearance = appearance132;
            appearance133.TextHAlignAsString = "Left";
            ultraGridColumn52.Header.Appearance = appearance133;
            ultraGridColumn52.Header.Caption = "Nome";
            ultraGridColumn52.Header.VisiblePosition = 1;
            ultraGridColumn52.Width = 273;
            appearance134.TextHAlignAsString = "Left";
            ultraGridColumn53.Header.Appearance = appearance134;
            ultraGridColumn53.Header.Caption = "Impressora";
            ultraGridColumn53.Header.VisiblePosition = 2;
            ultraGridColumn53.Width = 83;
            appearance135.TextHAlignAsString = "Left";
            ultraGridColumn54.CellAppearance = appearance135;
            ultraGridColumn54.Header.Caption = "Executor";
            ultraGridColumn54.Header.VisiblePosition = 3;
            ultraGridColumn54.Width = 82;
            appearance136.TextHAlignAsString = "Left";
            ultraGridColumn55.CellAppearance = appearance136;
            ultraGridColumn55.Header.Caption = "Instância";
            ultraGridColumn55.Header.VisiblePosition = 4;
            ultraGridColumn55.Width = 82;
            ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn51,
            ultraGridColumn52,
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55});
            this.fpsJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
            this.fpsJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.fpsJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.fpsJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.fpsJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.fpsJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.fpsJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.fpsJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.fpsJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.fpsJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.fpsJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.fpsJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.fpsJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.fpsJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.fpsJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.fpsJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.fpsJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.fpsJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpsJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fpsJobGrid.Location = new System.Drawing.Point(0, 0);
            this.fpsJobGrid.Name = "fpsJobGrid";
            this.fpsJobGrid.Size = new System.Drawing.Size(607, 86);
            this.fpsJobGrid.TabIndex = 3;
            this.fpsJobGrid.Text = "ultraGrid1";
            this.fpsJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl6
            // 
            this.ultraExplorerBarContainerControl6.Controls.Add(this.filterJobGrid);
            this.ultraExplorerBarContainerControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
            this.ultraExplorerBarContainerControl6.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl6.TabIndex = 5;
            this.ultraExplorerBarContainerControl6.Visible = false;
            // 
            // filterJobGrid
            // 
            this.filterJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance137.TextHAlignAsString = "Right";
            ultraGridColumn56.CellAppearance = appearance137;
            appearance138.TextHAlignAsString = "Right";
            ultraGridColumn56.Header.Appearance = appearance138;
            ultraGridColumn56.Header.Caption = "Id";
            ultraGridColumn56.Header.VisiblePosition = 0;
            ultraGridColumn56.Width = 49;
            appearance139.TextHAlignAsString = "Left";
            ultraGridColumn57.CellAppearance = appearance139;
            appearance140.TextHAlignAsString = "Left";
            ultraGridColumn57.Header.Appearance = appearance140;
            ultraGridColumn57.Header.Caption = "Nome";
            ultraGridColumn57.Header.VisiblePosition = 1;
            ultraGridColumn57.Width = 273;
            appearance141.TextHAlignAsString = "Left";
            ultraGridColumn58.Header.Appearance = appearance141;
            ultraGridColumn58.Header.Caption = "Impressora";
            ultraGridColumn58.Header.VisiblePosition = 2;
            ultraGridColumn58.Width = 83;
            appearance142.TextHAlignAsString = "Left";
            ultraGridColumn59.CellAppearance = appearance142;
            ultraGridColumn59.Header.Caption = "Executor";
            ultraGridColumn59.Header.VisiblePosition = 3;
            ultraGridColumn59.Width = 82;
            ultraGridColumn60.Header.Caption = "Instância";
            ultraGridColumn60.Header.VisiblePosition = 4;
            ultraGridColumn60.Width = 82;
            ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59,
            ultraGridColumn60});
            this.filterJobGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand13);
            this.filterJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.filterJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.filterJobGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.filterJobGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.filterJobGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.filterJobGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.filterJobGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.filterJobGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.filterJobGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.filterJobGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.filterJobGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.filterJobGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.filterJobGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.filterJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.filterJobGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.filterJobGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.filterJobGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.filterJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.filterJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.filterJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.filterJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.filterJobGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.filterJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.filterJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.filterJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.filterJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.filterJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterJobGrid.Location = new System.Drawing.Point(0, 0);
            this.filterJobGrid.Name = "filterJobGrid";
            this.filterJobGrid.Size = new System.Drawing.Size(607, 86);
            this.filterJobGrid.TabIndex = 4;
            this.filterJobGrid.Text = "ultraGrid1";
            this.filterJobGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl11
            // 
            this.ultraExplorerBarContainerControl11.Controls.Add(this.txtFilterRegistersEntryNFe);
            this.ultraExplorerBarContainerControl11.Controls.Add(this.entryNfeGrid);
            this.ultraExplorerBarContainerControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl11.Name = "ultraExplorerBarContainerControl11";
            this.ultraExplorerBarContainerControl11.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl11.TabIndex = 9;
            this.ultraExplorerBarContainerControl11.Visible = false;
            // 
            // txtFilterRegistersEntryNFe
            // 
            appearance143.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryNFe.Appearance = appearance143;
            this.txtFilterRegistersEntryNFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryNFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersEntryNFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersEntryNFe.Name = "txtFilterRegistersEntryNFe";
            this.txtFilterRegistersEntryNFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance144.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersEntryNFe.NullTextAppearance = appearance144;
            this.txtFilterRegistersEntryNFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersEntryNFe.TabIndex = 7;
            this.txtFilterRegistersEntryNFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersEntryNFe_ValueChanged);
            // 
            // entryNfeGrid
            // 
            this.entryNfeGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance145.TextHAlignAsString = "Right";
            ultraGridColumn61.CellAppearance = appearance145;
            appearance146.TextHAlignAsString = "Right";
            ultraGridColumn61.Header.Appearance = appearance146;
            ultraGridColumn61.Header.Caption = "Id";
            ultraGridColumn61.Header.VisiblePosition = 0;
            ultraGridColumn61.Width = 65;
            appearance147.TextHAlignAsString = "Left";
            ultraGridColumn62.CellAppearance = appearance147;
            appearance148.TextHAlignAsString = "Left";
            ultraGridColumn62.Header.Appearance = appearance148;
            ultraGridColumn62.Header.Caption = "Nome";
            ultraGridColumn62.Header.VisiblePosition = 1;
            ultraGridColumn62.Width = 340;
            appearance149.TextHAlignAsString = "Left";
            ultraGridColumn63.CellAppearance = appearance149;
            ultraGridColumn63.Header.Caption = "Executor";
            ultraGridColumn63.Header.VisiblePosition = 2;
            ultraGridColumn63.Width = 82;
            ultraGridColumn64.Header.Caption = "Instância";
            ultraGridColumn64.Header.VisiblePosition = 3;
            ultraGridColumn64.Width = 82;
            ultraGridBand14.Columns.AddRange(new object[] {
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63,
            ultraGridColumn64});
            this.entryNfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand14);
            this.entryNfeGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.entryNfeGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.entryNfeGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.entryNfeGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.entryNfeGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.entryNfeGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.entryNfeGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.entryNfeGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.entryNfeGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryNfeGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.entryNfeGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.entryNfeGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.entryNfeGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.entryNfeGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.entryNfeGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.entryNfeGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.entryNfeGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryNfeGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.entryNfeGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryNfeGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.entryNfeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entryNfeGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entryNfeGrid.Location = new System.Drawing.Point(0, 0);
            this.entryNfeGrid.Name = "entryNfeGrid";
            this.entryNfeGrid.Size = new System.Drawing.Size(607, 86);
            this.entryNfeGrid.TabIndex = 4;
            this.entryNfeGrid.Text = "ultraGrid1";
            this.entryNfeGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl12
            // 
            this.ultraExplorerBarContainerControl12.Controls.Add(this.txtFilterRegistersEntryCTe);
            this.ultraExplorerBarContainerControl12.Controls.Add(this.entryCteGrid);
            this.ultraExplorerBarContainerControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl12.Name = "ultraExplorerBarContainerControl12";
            this.ultraExplorerBarContainerControl12.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl12.TabIndex = 10;
            this.ultraExplorerBarContainerControl12.Visible = false;
            // 
            // txtFilterRegistersEntryCTe
            // 
            appearance150.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryCTe.Appearance = appearance150;
            this.txtFilterRegistersEntryCTe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersEntryCTe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersEntryCTe.Name = "txtFilterRegistersEntryCTe";
            this.txtFilterRegistersEntryCTe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance151.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersEntryCTe.NullTextAppearance = appearance151;
            this.txtFilterRegistersEntryCTe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersEntryCTe.TabIndex = 8;
            this.txtFilterRegistersEntryCTe.ValueChanged += new System.EventHandler(this.txtFilterRegistersEntryCTe_ValueChanged);
            // 
            // entryCteGrid
            // 
            this.entryCteGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance152.TextHAlignAsString = "Right";
            ultraGridColumn65.CellAppearance = appearance152;
            appearance153.TextHAlignAsString = "Right";
            ultraGridColumn65.Header.Appearance = appearance153;
            ultraGridColumn65.Header.Caption = "Id";
            ultraGridColumn65.Header.VisiblePosition = 0;
            ultraGridColumn65.Width = 65;
            appearance154.TextHAlignAsString = "Left";
            ultraGridColumn66.CellAppearance = appearance154;
            appearance155.TextHAlignAsString = "Left";
            ultraGridColumn66.Header.Appearance = appearance155;
            ultraGridColumn66.Header.Caption = "Nome";
            ultraGridColumn66.Header.VisiblePosition = 1;
            ultraGridColumn66.Width = 340;
            appearance156.TextHAlignAsString = "Left";
            ultraGridColumn67.CellAppearance = appearance156;
            ultraGridColumn67.Header.Caption = "Executor";
            ultraGridColumn67.Header.VisiblePosition = 2;
            ultraGridColumn67.Width = 82;
            ultraGridColumn68.Header.Caption = "Instância";
            ultraGridColumn68.Header.VisiblePosition = 3;
            ultraGridColumn68.Width = 82;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn65,
            ultraGridColumn66,
            ultraGridColumn67,
            ultraGridColumn68});
            this.entryCteGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            this.entryCteGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.entryCteGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.entryCteGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.entryCteGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.entryCteGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.entryCteGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.entryCteGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.entryCteGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryCteGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryCteGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.entryCteGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryCteGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryCteGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.entryCteGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.entryCteGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.entryCteGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.entryCteGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.entryCteGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.entryCteGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryCteGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.entryCteGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryCteGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.entryCteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entryCteGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entryCteGrid.Location = new System.Drawing.Point(0, 0);
            this.entryCteGrid.Name = "entryCteGrid";
            this.entryCteGrid.Size = new System.Drawing.Size(607, 86);
            this.entryCteGrid.TabIndex = 4;
            this.entryCteGrid.Text = "ultraGrid1";
            this.entryCteGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl7
            // 
            this.ultraExplorerBarContainerControl7.Controls.Add(this.txtFilterRegistersEntryCTeOS);
            this.ultraExplorerBarContainerControl7.Controls.Add(this.entryCteOSGrid);
            this.ultraExplorerBarContainerControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl7.Name = "ultraExplorerBarContainerControl7";
            this.ultraExplorerBarContainerControl7.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl7.TabIndex = 11;
            this.ultraExplorerBarContainerControl7.Visible = false;
            // 
            // txtFilterRegistersEntryCTeOS
            // 
            appearance157.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryCTeOS.Appearance = appearance157;
            this.txtFilterRegistersEntryCTeOS.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryCTeOS.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersEntryCTeOS.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersEntryCTeOS.Name = "txtFilterRegistersEntryCTeOS";
            this.txtFilterRegistersEntryCTeOS.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance158.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersEntryCTeOS.NullTextAppearance = appearance158;
            this.txtFilterRegistersEntryCTeOS.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersEntryCTeOS.TabIndex = 9;
            this.txtFilterRegistersEntryCTeOS.ValueChanged += new System.EventHandler(this.txtFilterRegistersEntryCTeOS_ValueChanged);
            // 
            // entryCteOSGrid
            // 
            this.entryCteOSGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance159.TextHAlignAsString = "Right";
            ultraGridColumn69.CellAppearance = appearance159;
            appearance160.TextHAlignAsString = "Right";
            ultraGridColumn69.Header.Appearance = appearance160;
            ultraGridColumn69.Header.Caption = "Id";
            ultraGridColumn69.Header.VisiblePosition = 0;
            ultraGridColumn69.Width = 65;
            appearance161.TextHAlignAsString = "Left";
            ultraGridColumn70.CellAppearance = appearance161;
            appearance162.TextHAlignAsString = "Left";
            ultraGridColumn70.Header.Appearance = appearance162;
            ultraGridColumn70.Header.Caption = "Nome";
            ultraGridColumn70.Header.VisiblePosition = 1;
            ultraGridColumn70.Width = 340;
            appearance163.TextHAlignAsString = "Left";
            ultraGridColumn71.CellAppearance = appearance163;
            ultraGridColumn71.Header.Caption = "Executor";
            ultraGridColumn71.Header.VisiblePosition = 2;
            ultraGridColumn71.Width = 82;
            ultraGridColumn72.Header.Caption = "Instância";
            ultraGridColumn72.Header.VisiblePosition = 3;
            ultraGridColumn72.Width = 82;
            ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn69,
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72});
            this.entryCteOSGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand16);
            this.entryCteOSGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteOSGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.entryCteOSGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.entryCteOSGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.entryCteOSGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.entryCteOSGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteOSGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.entryCteOSGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.entryCteOSGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryCteOSGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.entryCteOSGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.entryCteOSGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.entryCteOSGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.entryCteOSGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.entryCteOSGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.entryCteOSGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.entryCteOSGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryCteOSGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.entryCteOSGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryCteOSGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.entryCteOSGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entryCteOSGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entryCteOSGrid.Location = new System.Drawing.Point(0, 0);
            this.entryCteOSGrid.Name = "entryCteOSGrid";
            this.entryCteOSGrid.Size = new System.Drawing.Size(607, 86);
            this.entryCteOSGrid.TabIndex = 5;
            this.entryCteOSGrid.Text = "ultraGrid1";
            this.entryCteOSGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // ultraExplorerBarContainerControl10
            // 
            this.ultraExplorerBarContainerControl10.Controls.Add(this.txtFilterRegistersEntryMDFe);
            this.ultraExplorerBarContainerControl10.Controls.Add(this.entryMdfeGrid);
            this.ultraExplorerBarContainerControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl10.Name = "ultraExplorerBarContainerControl10";
            this.ultraExplorerBarContainerControl10.Size = new System.Drawing.Size(607, 86);
            this.ultraExplorerBarContainerControl10.TabIndex = 8;
            this.ultraExplorerBarContainerControl10.Visible = false;
            // 
            // txtFilterRegistersEntryMDFe
            // 
            appearance164.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryMDFe.Appearance = appearance164;
            this.txtFilterRegistersEntryMDFe.BackColor = System.Drawing.Color.White;
            this.txtFilterRegistersEntryMDFe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegistersEntryMDFe.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegistersEntryMDFe.Name = "txtFilterRegistersEntryMDFe";
            this.txtFilterRegistersEntryMDFe.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance165.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegistersEntryMDFe.NullTextAppearance = appearance165;
            this.txtFilterRegistersEntryMDFe.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegistersEntryMDFe.TabIndex = 8;
            this.txtFilterRegistersEntryMDFe.ValueChanged += new System.EventHandler(this.txtFilterRegistersEntryMDFe_ValueChanged);
            // 
            // entryMdfeGrid
            // 
            this.entryMdfeGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance166.TextHAlignAsString = "Right";
            ultraGridColumn73.CellAppearance = appearance166;
            appearance167.TextHAlignAsString = "Right";
            ultraGridColumn73.Header.Appearance = appearance167;
            ultraGridColumn73.Header.Caption = "Id";
            ultraGridColumn73.Header.VisiblePosition = 0;
            ultraGridColumn73.Width = 65;
            appearance168.TextHAlignAsString = "Left";
            ultraGridColumn74.CellAppearance = appearance168;
            appearance169.TextHAlignAsString = "Left";
            ultraGridColumn74.Header.Appearance = appearance169;
            ultraGridColumn74.Header.Caption = "Nome";
            ultraGridColumn74.Header.VisiblePosition = 1;
            ultraGridColumn74.Width = 340;
            appearance170.TextHAlignAsString = "Left";
            ultraGridColumn75.CellAppearance = appearance170;
            ultraGridColumn75.Header.Caption = "Executor";
            ultraGridColumn75.Header.VisiblePosition = 2;
            ultraGridColumn75.Width = 82;
            ultraGridColumn76.Header.Caption = "Instância";
            ultraGridColumn76.Header.VisiblePosition = 3;
            ultraGridColumn76.Width = 82;
            ultraGridBand17.Columns.AddRange(new object[] {
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76});
            this.entryMdfeGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand17);
            this.entryMdfeGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.entryMdfeGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.entryMdfeGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.entryMdfeGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.entryMdfeGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.entryMdfeGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.entryMdfeGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.entryMdfeGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.WithinBand;
            this.entryMdfeGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.WithinGroupsOfSameLevel;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowMovingWithinGroup;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Both;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
            this.entryMdfeGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.entryMdfeGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.entryMdfeGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.entryMdfeGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.entryMdfeGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButtonWithSortIndicator;
            this.entryMdfeGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.entryMdfeGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.entryMdfeGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryMdfeGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.entryMdfeGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.entryMdfeGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.entryMdfeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entryMdfeGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entryMdfeGrid.Location = new System.Drawing.Point(0, 0);
            this.entryMdfeGrid.Name = "entryMdfeGrid";
            this.entryMdfeGrid.Size = new System.Drawing.Size(607, 86);
            this.entryMdfeGrid.TabIndex = 4;
            this.entryMdfeGrid.Text = "ultraGrid1";
            this.entryMdfeGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.nfeJobGrid_DoubleClickCell);
            // 
            // expTORRELIOJob
            // 
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl6);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl9);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl10);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl11);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl12);
            this.expTORRELIOJob.Controls.Add(this.ultraExplorerBarContainerControl7);
            this.expTORRELIOJob.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "nfejob";
            appearance198.Image = ((object)(resources.GetObject("appearance63.Image")));
            ultraExplorerBarGroup1.Settings.AppearancesSmall.Appearance = appearance198;
            ultraExplorerBarGroup1.Tag = ((short)(1));
            ultraExplorerBarGroup1.Text = "NFe Job";
            ultraExplorerBarGroup1.Visible = false;
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup2.Key = "ctejob";
            ultraExplorerBarGroup2.Tag = ((short)(4));
            ultraExplorerBarGroup2.Text = "CTe Job";
            ultraExplorerBarGroup2.Visible = false;
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl9;
            ultraExplorerBarGroup3.Key = "mdfejob";
            ultraExplorerBarGroup3.Tag = ((short)(7));
            ultraExplorerBarGroup3.Text = "MDFe Job";
            ultraExplorerBarGroup3.Visible = false;
            ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarItem1.Text = "New Item";
            ultraExplorerBarGroup4.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem1});
            appearance199.Image = ((object)(resources.GetObject("appearance64.Image")));
            ultraExplorerBarGroup4.ItemSettings.AppearancesSmall.Appearance = appearance199;
            ultraExplorerBarGroup4.Key = "formsjob";
            ultraExplorerBarGroup4.Tag = ((short)(0));
            ultraExplorerBarGroup4.Text = "Forms Job";
            ultraExplorerBarGroup4.Visible = false;
            ultraExplorerBarGroup5.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup5.Key = "dpsjob";
            ultraExplorerBarGroup5.Tag = ((short)(2));
            ultraExplorerBarGroup5.Text = "DPS Job";
            ultraExplorerBarGroup5.Visible = false;
            ultraExplorerBarGroup6.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup6.Key = "fpsjob";
            ultraExplorerBarGroup6.Tag = ((short)(3));
            ultraExplorerBarGroup6.Text = "FPS Job";
            ultraExplorerBarGroup6.Visible = false;
            ultraExplorerBarGroup7.Container = this.ultraExplorerBarContainerControl6;
            ultraExplorerBarGroup7.Key = "filterjob";
            ultraExplorerBarGroup7.Tag = ((short)(5));
            ultraExplorerBarGroup7.Text = "Filter Job";
            ultraExplorerBarGroup7.Visible = false;
            ultraExplorerBarGroup8.Container = this.ultraExplorerBarContainerControl11;
            ultraExplorerBarGroup8.Key = "entrynfejob";
            ultraExplorerBarGroup8.Tag = ((short)(10));
            ultraExplorerBarGroup8.Text = "Entry NFe Job";
            ultraExplorerBarGroup8.Visible = false;
            ultraExplorerBarGroup9.Container = this.ultraExplorerBarContainerControl12;
            ultraExplorerBarGroup9.Key = "entryctejob";
            ultraExplorerBarGroup9.Tag = ((short)(11));
            ultraExplorerBarGroup9.Text = "Entry CTe Job";
            ultraExplorerBarGroup9.Visible = false;
            ultraExplorerBarGroup10.Container = this.ultraExplorerBarContainerControl7;
            ultraExplorerBarGroup10.Key = "entrycteosjob";
            ultraExplorerBarGroup10.Tag = "12";
            ultraExplorerBarGroup10.Text = "Entry CTe OS Job";
            ultraExplorerBarGroup10.Visible = false;
            ultraExplorerBarGroup11.Container = this.ultraExplorerBarContainerControl10;
            ultraExplorerBarGroup11.Key = "entrymdfejob";
            ultraExplorerBarGroup11.Tag = ((short)(9));
            ultraExplorerBarGroup11.Text = "Entry MDFe Job";
            ultraExplorerBarGroup11.Visible = false;
            this.expTORRELIOJob.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4,
            ultraExplorerBarGroup5,
            ultraExplorerBarGroup6,
            ultraExplorerBarGroup7,
            ultraExplorerBarGroup8,
            ultraExplorerBarGroup9,
            ultraExplorerBarGroup10,
            ultraExplorerBarGroup11});
            appearance200.Image = ((object)(resources.GetObject("appearance65.Image")));
            this.expTORRELIOJob.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance200;
            this.expTORRELIOJob.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainerFilledNoExpansionIndicator;
            this.expTORRELIOJob.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expTORRELIOJob.Location = new System.Drawing.Point(0, 0);
            this.expTORRELIOJob.Name = "expTORRELIOJob";
            this.expTORRELIOJob.NavigationOverflowButtonAreaVisible = false;
            this.expTORRELIOJob.ShowDefaultContextMenu = false;
            this.expTORRELIOJob.Size = new System.Drawing.Size(609, 409);
            this.expTORRELIOJob.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expTORRELIOJob.TabIndex = 0;
            this.expTORRELIOJob.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.expTORRELIOJob.SelectedGroupChanged += new Infragistics.Win.UltraWinExplorerBar.SelectedGroupChangedEventHandler(this.expTORRELIOJob_SelectedGroupChanged);
            // 
            // TORRELIOJobControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expTORRELIOJob);
            this.Name = "TORRELIOJobControl";
            this.Size = new System.Drawing.Size(609, 409);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            this.ultraExplorerBarContainerControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfeJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            this.ultraExplorerBarContainerControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl9.ResumeLayout(false);
            this.ultraExplorerBarContainerControl9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersMDFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mdfeJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formsJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dpsJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpsJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl11.ResumeLayout(false);
            this.ultraExplorerBarContainerControl11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryNFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryNfeGrid)).EndInit();
            this.ultraExplorerBarContainerControl12.ResumeLayout(false);
            this.ultraExplorerBarContainerControl12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryCTe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryCteGrid)).EndInit();
            this.ultraExplorerBarContainerControl7.ResumeLayout(false);
            this.ultraExplorerBarContainerControl7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryCTeOS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryCteOSGrid)).EndInit();
            this.ultraExplorerBarContainerControl10.ResumeLayout(false);
            this.ultraExplorerBarContainerControl10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersEntryMDFe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryMdfeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expTORRELIOJob)).EndInit();
            this.expTORRELIOJob.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
