/*
 * Decides, per job, whether the DANFE RTC update may run and which layout and labels to show. A
 * TpImp print kind, when present, overrides the layout read from the form name. Evaluate maps the
 * pair to one of four outcomes: none, simplified, landscape or portrait. Only landscape and
 * portrait can execute.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    /// <summary>
    /// Output of Evaluate; LayoutKind is the normalized layout and can differ from the layout
    /// passed in.
    /// </summary>
    public sealed class JobEligibilityResult
    {
        public string PrintType { get; set; }
        public string PlannedAction { get; set; }
        public string FormLayoutLabel { get; set; }
        public FormLayoutKind LayoutKind { get; set; }
        public bool CanExecute { get; set; }
    }

    public static class JobEligibility
    {
        /// <summary>
        /// A null tpImp keeps the name-based layout; otherwise TpImpMapper decides and the name is
        /// ignored.
        /// </summary>
        public static FormLayoutKind ResolveLayout(TpImpKind? tpImp, FormLayoutKind fromName)
        {
            if (tpImp.HasValue)
            {
                return TpImpMapper.ToLayout(tpImp.Value);
            }

            return fromName;
        }

        /// <summary>
        /// Em modo manual, alinha Paisagem/Retrato/Simplificado com o nome do form (como Auto/Silent).
        /// Em "Todos" o layout vem do tpImp (pode ser forçado após PDF corrompido).
        /// </summary>
        public static FormLayoutKind? ResolveManualForcedLayout(FormLayoutKind layoutKind, string pathHint)
        {
            // Portrait or Landscape is returned as is; otherwise the path name decides.
            // ClassifyLayout yields Portrait for any plain name, so null results only when the
            // path contains "simplificado".
            if (layoutKind == FormLayoutKind.Portrait || layoutKind == FormLayoutKind.Landscape)
            {
                return layoutKind;
            }

            FormLayoutKind named = FormNameClassifier.ClassifyLayout(pathHint);
            if (named == FormLayoutKind.Portrait || named == FormLayoutKind.Landscape)
            {
                return named;
            }

            return null;
        }

        public static JobEligibilityResult Evaluate(TpImpKind? tpImp, FormLayoutKind layout, int formCount, string currentPath)
        {
            string tpImpLabel;
            string plannedAction;
            bool canExecute;

            // tpImp None takes precedence over every layout, including a landscape name.
            if (tpImp == TpImpKind.None)
            {
                tpImpLabel = "0 - Sem DANFE";
                plannedAction = "Não atualizar (tpImp=0)";
                canExecute = false;
                layout = FormLayoutKind.None;
            }
            else if (tpImp == TpImpKind.Simplified || layout == FormLayoutKind.PreserveSimplified)
            {
                // Simplified is tested before Landscape, so tpImp Landscape with a simplified name
                // layout still preserves the current form.
                tpImpLabel = tpImp.HasValue ? "3 - Simplificado" : "Simplificado (nome)";
                plannedAction = "Preservar formulário atual";
                canExecute = false;
                layout = FormLayoutKind.PreserveSimplified;
            }
            else if (tpImp == TpImpKind.Landscape || layout == FormLayoutKind.Landscape)
            {
                tpImpLabel = tpImp.HasValue ? "2 - Paisagem" : "Paisagem (nome)";
                // More than one form adds "(PG1+PG2)"; a count of 0 or 1 gives the plain text.
                plannedAction = formCount > 1
                    ? "Atualizar DANFE RTC Paisagem (PG1+PG2)"
                    : "Atualizar DANFE RTC Paisagem";
                canExecute = true;
                layout = FormLayoutKind.Landscape;
            }
            else
            {
                // Every remaining case is portrait, including a null tpImp with an unknown layout.
                // "N/D (sem XML)" appears only when tpImp is null and currentPath is blank.
                tpImpLabel = tpImp.HasValue
                    ? "1 - Retrato"
                    : (string.IsNullOrWhiteSpace(currentPath) ? "N/D (sem XML)" : "1 - Retrato");
                plannedAction = formCount > 1
                    ? "Atualizar DANFE RTC Retrato (PG1+PG2)"
                    : (!tpImp.HasValue && string.IsNullOrWhiteSpace(currentPath)
                        ? "Atualizar DANFE RTC Retrato (sem tpImp — padrão)"
                        : "Atualizar DANFE RTC Retrato");
                canExecute = true;
                layout = FormLayoutKind.Portrait;
            }

            return new JobEligibilityResult
            {
                PrintType = tpImpLabel,
                PlannedAction = plannedAction,
                FormLayoutLabel = LayoutLabel(layout),
                LayoutKind = layout,
                CanExecute = canExecute
            };
        }

        /// <summary>
        /// Portrait and any other unlisted value map to "Retrato".
        /// </summary>
        public static string LayoutLabel(FormLayoutKind layout)
        {
            switch (layout)
            {
                case FormLayoutKind.Landscape:
                    return "Paisagem";
                case FormLayoutKind.PreserveSimplified:
                    return "Simplificado";
                case FormLayoutKind.None:
                    return "Sem DANFE";
                default:
                    return "Retrato";
            }
        }
    }
}
