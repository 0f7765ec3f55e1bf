/*
 * Declares an empty module class with a constructor that does nothing.
 */
using TORRELIO.Certificado.Application.Features;
using TORRELIO.Certificado.Application.Features.VincularCertificadoEmpresa;

namespace TORRELIO.Certificado.Application;

public class AppModule{
    public AppModule(){

    }
}
