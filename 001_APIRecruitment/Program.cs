/*
 * Configures and starts the recruitment web API. Connection strings and three settings sections
 * are copied from configuration into static holders first. Then it registers the Npgsql database
 * context, the unit of work, AutoMapper and the application services found by scanning an
 * assembly. Once the host is built, it seeds reference data. A middleware sets the request
 * language before controllers run.
 */
using System;
using System.Linq;
using BLL.Recruitment;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DALTATO.Integration;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SharedKernel.BLL;
using SharedKernel.Recruitment;

var builder = WebApplication.CreateBuilder(args);
var config = builder.Configuration;
ConnectionManager.RecruitmentConnectionString = config.GetConnectionString("Recruitment");
ConnectionManager.BranchConnectionString = config.GetConnectionString("Branch");
ConnectionManager.BranchLogConnectionString = config.GetConnectionString("BranchLog");
ConnectionManager.ErpClientConnectionString = config.GetConnectionString("ErpClient");
// Each settings type reads the section named after its simple type name. SetValue with a null
// target means these properties are static. Only keys present in the section are copied, so a
// property with no key keeps its default.
foreach (var settings in new[] { typeof(AppConfiguration), typeof(MailSettings), typeof(StorageSettings) })
    foreach (var property in settings.GetProperties().Where(p => config.GetSection(settings.Name)[p.Name] != null))
        property.SetValue(null, config.GetSection(settings.Name).GetValue(property.PropertyType, property.Name));

builder.Services.AddDbContext<RecruitmentContext>(o => o.UseNpgsql(ConnectionManager.RecruitmentConnectionString).UseLowerCaseNamingConvention());
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
// Every concrete class in the mapping profile's assembly is registered as scoped once for each
// interface it implements from ILogData's namespace. ILogData itself is excluded, and a class with
// no such interface is not registered.
foreach (var type in typeof(RecruitmentProfile).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
    foreach (var service in type.GetInterfaces().Where(i => i.Namespace == typeof(ILogData).Namespace && i != typeof(ILogData)))
        builder.Services.AddScoped(service, type);
builder.Services.AddAutoMapper(c => c.AddProfile<RecruitmentProfile>());
builder.Services.AddSingleton<IIntegrationManagerForCore, IntegrationManagerForCore>();
builder.Services.AddControllers();

var app = builder.Build();
// The context is registered as scoped, so seeding needs its own scope, and it finishes before the
// app starts serving requests.
using (var scope = app.Services.CreateScope())
    API.Recruitment.ReferenceData.Ensure(scope.ServiceProvider.GetRequiredService<RecruitmentContext>());
app.Use((context, next) =>
{
    // Only a Language header of exactly "1" selects Arabic; a missing header or any other value
    // gives English.
    HeaderDataProperties.CurrentLanguage = context.Request.Headers["Language"] == "1" ? Languages.Arabic : Languages.English;
    return next();
});
app.MapControllers();
app.Run();

public partial class Program { }
