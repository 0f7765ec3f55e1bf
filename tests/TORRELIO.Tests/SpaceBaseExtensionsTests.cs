/*
 * Checks two base extension helpers: an XML round trip in which one element value is edited
 * between serialising and deserialising, and reading a CNPJ from a generated certificate's subject
 * alternative name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using TORRELIO.Space.Base.Extensions;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// Plain data type for the round trip; Numero is edited and Valor must come back unchanged.
    /// </summary>
    public class Nota
    {
        public string Numero { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>016: XML serialisation and element helpers (D11), CNPJ out of a certificate.</summary>
    public class SpaceBaseExtensionsTests
    {
        [Fact] // D11
        public void D11_XmlSerializarEDeserializar_EAlterarTag_VoltamOMesmoObjeto()
        {
            // Serialised without namespaces, so elements are found below by their bare names.
            var xml = new Nota { Numero = "123", Valor = 10.5m }.XmlSerializar(removeNameSpaces: true);

            var documento = XDocument.Parse(xml);
            documento.AlterarValorTag("Numero", "456");
            var nota = documento.ToString().XmlDeserializar<Nota>();

            Assert.Equal("456", nota.Numero);
            Assert.Equal(10.5m, nota.Valor);
            Assert.Equal(10.5m, documento.EncontrarElementoPorNome("Valor").ValorOuPadrao<decimal>());
        }

        [Fact]
        public void ObterCnpjDoCertificado_LeOOtherNameIcpBrasilDoSubjectAlternativeName()
        {
            var pasta = Directory.CreateTempSubdirectory("san").FullName;
            var arquivo = Path.Combine(pasta, "c.pem");
            // openssl writes a self-signed certificate whose common name holds no CNPJ, so the
            // CNPJ can only come from the otherName entry in the subject alternative name; the key
            // file is never read.
            var processo = Process.Start(new ProcessStartInfo("openssl",
                $"req -x509 -newkey rsa:2048 -nodes -keyout {Path.Combine(pasta, "k.pem")} -out {arquivo} -days 2 -subj \"/CN=EMPRESA SEM CNPJ NO NOME\" " +
                "-addext \"subjectAltName=otherName:2.16.76.1.3.3;UTF8:11222333000181\"") { RedirectStandardError = true });
            // The PEM file must be fully written before it is read.
            processo.WaitForExit();

            var certificado = X509Certificate2.CreateFromPem(File.ReadAllText(arquivo));

            Assert.Equal("11222333000181", certificado.ObterCnpjDoCerticado());
        }
    }
}
