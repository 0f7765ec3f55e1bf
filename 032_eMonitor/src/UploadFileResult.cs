/*
 * Plain data holder with five settable properties, two ints and three strings, and no logic.
 */
namespace eMonitor
{
  public class UploadFileResult
  {
    public int IDArquivo { get; set; }

    public string Nome { get; set; }

    public int Tamanho { get; set; }

    public string Tipo { get; set; }

    public string Caminho { get; set; }
  }
}
