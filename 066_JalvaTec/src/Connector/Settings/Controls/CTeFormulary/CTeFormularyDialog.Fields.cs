/*
 * Declares extra fields of the dialog: six UltraButtons, then UltraTextEditor and
 * UltraNumericEditor boxes for second-page, duplex and new-vehicle counts. Each field is built by
 * its own initializer, and initializers run when the dialog object is constructed, before the
 * constructor body. So each field already refers to a control object before any constructor code
 * runs, and no later call is needed to create them.
 */
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog
    {
        // The second-copy, duplex and new-vehicle boxes the handlers in CTeFormularyDialog.CountValidation.cs
        // read and write; no designer part lays them out, so they are made here and stay off the
        // form.
        private Infragistics.Win.Misc.UltraButton btnCFECT2 = new Infragistics.Win.Misc.UltraButton();
        /// <summary>
        /// Each button field gets a separate new instance. Giving two fields one shared instance
        /// would make both names refer to the same button and the same state.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnCFECT2PERI = new Infragistics.Win.Misc.UltraButton();
        private Infragistics.Win.Misc.UltraButton btnCFRACT2 = new Infragistics.Win.Misc.UltraButton();
        private Infragistics.Win.Misc.UltraButton btnCFRACT2PERI = new Infragistics.Win.Misc.UltraButton();
        private Infragistics.Win.Misc.UltraButton btnNewVeicDangerousFrac2 = new Infragistics.Win.Misc.UltraButton();
        private Infragistics.Win.Misc.UltraButton btnNewVeicFechadoPeri2 = new Infragistics.Win.Misc.UltraButton();
        /// <summary>
        /// These UltraTextEditor fields keep their content in Text as a string. In the Formulary
        /// setter, boxes of this kind show a duplex count as text, or stay blank when the count is
        /// zero or below.
        /// </summary>
        private UltraTextEditor txtDocOrigDangerousBurdenFractioned = new UltraTextEditor();
        private UltraTextEditor txtDocOrigDangerousBurdenFractioned2 = new UltraTextEditor();
        private UltraTextEditor txtDocOrigDangerousBurdenFractionedDuplex = new UltraTextEditor();
        private UltraTextEditor txtDocOrigDangerousBurdenFractionedDuplex2 = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousClosed = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousClosed2 = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousClosedDuplex = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousClosedDuplex2 = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousFractioned = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousFractioned2 = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousFractionedDuplex = new UltraTextEditor();
        private UltraTextEditor txtDocOrigNewVehiclesDangerousFractionedDuplex2 = new UltraTextEditor();
        private UltraTextEditor txtFormClosedBurden2 = new UltraTextEditor();
        private UltraTextEditor txtFormDangerousBurden2 = new UltraTextEditor();
        private UltraTextEditor txtFormDangerousClosedBurden2 = new UltraTextEditor();
        private UltraTextEditor txtFormFractionedBurden2 = new UltraTextEditor();
        private UltraTextEditor txtFormNewVehiclesClosedDangerous2 = new UltraTextEditor();
        private UltraTextEditor txtFormNewVehiclesDangerousFractioned2 = new UltraTextEditor();
        /// <summary>
        /// The UltraNumericEditor fields hold their content in Value rather than Text. A count
        /// assigned to one is therefore kept as a number, not a string, and the Formulary setter
        /// uses editors of this kind with a fallback of 0.
        /// </summary>
        private UltraNumericEditor txtNumbCopBurdenPeri2 = new UltraNumericEditor();
        private UltraNumericEditor txtNumbCopClosedBurden2 = new UltraNumericEditor();
        private UltraNumericEditor txtNumbCopClosedBurdenPeri2 = new UltraNumericEditor();
        private UltraNumericEditor txtNumbCopDuplexBurdenPeri = new UltraNumericEditor();
        private UltraNumericEditor txtNumbCopDuplexClosBurden = new UltraNumericEditor();
        private UltraNumericEditor txtNumbCopDuplexPeri = new UltraNumericEditor();
        private UltraNumericEditor txtNumberCopiesFractionedBurden2 = new UltraNumericEditor();
        private UltraNumericEditor txtNumberCopiesFractionedBurdenDuplex = new UltraNumericEditor();
        private UltraNumericEditor txtNumberNewVehiclesClosedDuplexPeri = new UltraNumericEditor();
        private UltraNumericEditor txtNumberNewVehiclesClosedPeri2 = new UltraNumericEditor();
        private UltraNumericEditor txtNumberNewVehiclesFractionedDuplexPeri = new UltraNumericEditor();
        private UltraNumericEditor txtNumberNewVehiclesFractionedPeri2 = new UltraNumericEditor();
    }
}
