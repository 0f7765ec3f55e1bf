/*
 * Defines the EF Core context for certificates and company certificates. The model is built from
 * the provider the context was created with. OnModelCreating passes the provider name to both
 * entity configurations, so one context class serves Oracle and the other relational providers. A
 * context with no provider name throws while building its model. Lazy-loading proxies are turned
 * off.
 */
using Microsoft.EntityFrameworkCore;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.CertificadoEmpresa;
using TORRELIO.Space.Base.Database.Repositorio;
using System;
using System.Data;

namespace TORRELIO.Certificado.Infra.Data.Contexts;

/// <summary>
/// Database Context using EF connected to sugested service.
/// </summary>
public class CertificadoDbContext : DbContextBase<CertificadoDbContext>
{
    public IsolationLevel DefaultIsolationLevel { get; set; } = IsolationLevel.ReadCommitted;

    public CertificadoDbContext(DbContextOptions<CertificadoDbContext> options) : base(options) { }
    #region Certificado
    public DbSet<CertificadoVo> Certificado { get; set; }
    public DbSet<CertificadoEmpresaVo> CertificadoEmpresa { get; set; }
    #endregion

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        var provider = Database.ProviderName ?? throw new InvalidOperationException("Provider não definido");
    
        modelBuilder.ApplyConfiguration(new CertificadoConfiguration(provider));
        modelBuilder.ApplyConfiguration(new CertificadoEmpresaConfiguration(provider));

        // The base call runs after both entity configurations, so anything DbContextBase adds to
        // the model is applied on top of them.
        base.OnModelCreating(modelBuilder);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseLazyLoadingProxies(false);
    }
}
