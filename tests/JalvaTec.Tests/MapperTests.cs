using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Mapper;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Starts a virtual X server (Debian's Xvfb) when the run has no display, so the mapper's WinForms
    /// controls can be created; stopped again when the tests end.
    /// </summary>
    public class MapperDisplay : IDisposable
    {
        private readonly Process _xvfb;

        public MapperDisplay()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1024x768x24")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Environment.SetEnvironmentVariable("DISPLAY", ":" + _xvfb.StandardOutput.ReadLine().Trim());
        }

        public void Dispose()
        {
            if (_xvfb != null && !_xvfb.HasExited) _xvfb.Kill();
        }
    }

    /// <summary>
    /// 001 Mapper (T1): a TXT print file is laid on the mapper's grid, one character per 13 x 15 px cell,
    /// and a form field (Item) placed over it reports its line, column, length and the text under it.
    /// </summary>
    public class MapperTests : IClassFixture<MapperDisplay>
    {
        [Fact]
        public void T1_FieldPlacedOnPrintFileReadsItsCells()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "NOTA FISCAL DE SERVICO\nNUMERO    123456  SERIE 1\nEMISSAO   14/12/2026\n", Encoding.GetEncoding(28591));
            var grid = new Grid();
            grid.setDocument(File.ReadAllText(file, Encoding.GetEncoding(28591)));
            File.Delete(file);

            // the field NUMERO dropped on line 1, column 10, six cells wide
            var field = new Item { Name = "NUMERO", DataType = "NUMERO", Top = 1 * 15, Left = 10 * 13, Width = 6 * 13 };
            grid.Controls.Add(field);
            ButtonPosition position = null;
            grid.GetPosition += p => position = p;
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { EventArgs.Empty });

            Assert.Equal("1", position.Line);
            Assert.Equal("10", position.Column);
            Assert.Equal("6", position.Lenght);
            Assert.Equal("123456", position.Value);
        }

        [Fact]
        public void T1_MapperScreenSavesTheFieldsPlacedOnThePrintFile()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "NOTA FISCAL DE SERVICO\nNUMERO    123456  SERIE 1\nEMISSAO   14/12/2026\n", Encoding.GetEncoding(28591));
            var mapper = new frmMapper
            {
                FilePath = file,
                // the form's structure: NUMERO (the identifier) and EMISSAO, both required
                XmlForm = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><form><template name=\"NF\" TemplateId=\"7\" />" +
                          "<field attribute=\"NUMERO\" type=\"NUMERO\" specialtype=\"Obrigatório\" lenght=\"6\" clientfield=\"True\" />" +
                          "<field attribute=\"EMISSAO\" type=\"DATA\" specialtype=\"Obrigatório\" lenght=\"10\" clientfield=\"False\" /></form>",
                // where the fields lie on the print file, as the mapper saved them before
                XmlMapper = "<XMLMapper><template TemplateId=\"7\" />" +
                            "<register><attribute>NUMERO</attribute><lenght>6</lenght><line>1</line><column>10</column></register>" +
                            "<register><attribute>EMISSAO</attribute><lenght>10</lenght><line>2</line><column>10</column></register></XMLMapper>",
            };
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(frmMapper).GetMethod("LoadFile", flags).Invoke(mapper, new object[] { file });
            // the two steps of ShowForm (which only adds a message box on failure)
            typeof(frmMapper).GetMethod("WriteToolBox", flags).Invoke(mapper, null);
            mapper.ShowMapper();
            typeof(frmMapper).GetMethod("btnNext_Click", flags).Invoke(mapper, new object[] { null, EventArgs.Empty });
            File.Delete(file);

            var saved = new System.Data.DataSet();
            saved.ReadXml(new StringReader(mapper.XmlMapper));
            var numero = saved.Tables["register"].Select("attribute = 'NUMERO'")[0];
            Assert.Equal("1", numero["line"]);
            Assert.Equal("10", numero["column"]);
            Assert.Equal("6", numero["lenght"]);
            Assert.Equal("True", numero["identify"]);
            Assert.Equal("DATA", saved.Tables["register"].Select("attribute = 'EMISSAO'")[0]["datatype"]);
        }

        [Fact]
        public void T1_DboxMapperSavesOnlyTheRowsGivenADboxColumn()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "{DBOX=CPF}12345678901\n{DBOX=NOME}MARIA\n", Encoding.GetEncoding(28591));
            var mapper = new DBOXMapper
            {
                PathFile = file,
                XmlForm = "<form><template name=\"NF\" TemplateId=\"7\" />" +
                          "<register attribute=\"CPF.0\" clientfield=\"True\" /><register attribute=\"NOME.0\" clientfield=\"False\" /></form>",
            };
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(DBOXMapper).GetMethod("BindGrid", flags).Invoke(mapper, null);
            var rows = ((System.Data.DataTable)mapper.dgDBOX.DataSource).Rows;
            // CPF goes to its DBOX column; NOME is ticked but its DBOX column left as the empty entry
            rows[0]["dboxcolumn"] = "CPF";
            rows[0]["check"] = true;
            rows[1]["check"] = true;
            typeof(DBOXMapper).GetMethod("btnNext_Click", flags).Invoke(mapper, new object[] { null, EventArgs.Empty });
            File.Delete(file);

            var saved = new System.Data.DataSet();
            saved.ReadXml(new StringReader(mapper.XmlMapper));
            Assert.Equal("CPF", saved.Tables["CPF"].Rows[0]["attribute"]);
            Assert.DoesNotContain(saved.Tables.Cast<System.Data.DataTable>(), t => t.Columns.Contains("attribute") && t.Rows[0]["attribute"].Equals("NOME"));
        }

        [Fact]
        public void MaskAcceptsOnlyValuesOfItsShape()
        {
            var mask = new Mask();
            Assert.True(mask.ValidateMask("14/12/2026", "##/##/####"));
            Assert.False(mask.ValidateMask("14-12-2026", "##/##/####"));
            // characters left over after the mask make the value invalid
            Assert.False(mask.ValidateMask("123", "##"));
            // '*' runs up to a separator, which the mask must then name
            Assert.True(mask.ValidateMask("1.234,56", "*.*,*"));
            Assert.False(mask.ValidateMask("1234/56", "*,*"));
        }
    }
}
