/*
 * Export kinds Correction, Discard and All, numbered 0 to 2 by default.
 */
namespace eMonitor.Models {
    public enum ExportKind {
        Correction,
        Discard,
        All
    }
}
