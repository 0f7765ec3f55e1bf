using JalvaTec.eForms.DanfeRtcUpdater.Core;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    /// <summary>
    /// Caminhos dos formulários novos (PG1/PG2) escolhidos manualmente pelo operador.
    /// </summary>
    public sealed class ManualFormSources
    {
        /// <summary>
        /// Paths of the new page-one and page-two files chosen by the operator.
        /// </summary>
        public string Page1Path { get; set; }
        public string Page2Path { get; set; }

        public string ResolveSelectedPath(FormPageKind page)
        {
            // Any page other than Page2 resolves to the page-one file.
            return page == FormPageKind.Page2 ? Page2Path : Page1Path;
        }

        /// <summary>Nome final publicado na pasta eForms: derivado do arquivo selecionado.</summary>
        public string ResolveRtcFileName(FormPageKind page)
        {
            // The name is derived from the selected file's name, so renaming the source changes
            // the published name.
            return ColdMaskNameMapper.ToRtcFileName(ResolveSelectedPath(page));
        }

        public string ResolveRtcMaskName(FormPageKind page)
        {
            return ColdMaskNameMapper.ToRtcMaskName(ResolveSelectedPath(page));
        }

        public string ResolveSelectedBaseName(FormPageKind page)
        {
            return ColdMaskNameMapper.BaseNameFromPath(ResolveSelectedPath(page));
        }
    }
}
