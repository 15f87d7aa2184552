// Stand-in for the company's CommServices, which cannot be had here: the SOAP services the core's
// clients call (SOAP 1.2, WS-Addressing 1.0, DataContractSerializer, HTTP Basic credentials) and
// the REST document service, over HTTPS on 127.0.0.1 only, answering from commservices.json.
// Usage: CommServices --urls https://127.0.0.1:PORT [--data FILE] [--cert FILE.pem]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;
using System.Text;
using CommServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using EmployeeLoginFailureReason = Pelrimex.AppComm.Core.EmployeeLoginFailureReason;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var data = CommData.Load(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "commservices.json"));
var certificate = LoadOrCreateCertificate(builder.Configuration["cert"] ?? "commservices.pem");
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
builder.Services.AddSingleton(data);
builder.Services.AddHttpContextAccessor();
builder.Services.AddSoapCore();
builder.Services.AddSingleton<IConfigurationService, ConfigurationService>();
builder.Services.AddSingleton<IFunctionAccessService, FunctionAccessService>();
builder.Services.AddSingleton<IDutyService, DutyService>();
builder.Services.AddSingleton<IMessageService, MessageService>();
builder.Services.AddSingleton<IEmployeeRequestService, EmployeeRequestService>();
builder.Services.AddSingleton<IBalanceService, BalanceService>();
builder.Services.AddSingleton<IAppDeviceService, AppDeviceService>();
var app = builder.Build();

// Every request carries the employee number and password as HTTP Basic. Without them the answer
// is a challenge; with wrong ones the caller is null, which each operation reports as its fault.
app.Use(async (context, next) =>
{
    var header = context.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Basic ", StringComparison.Ordinal))
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        context.Response.Headers.WWWAuthenticate = "Basic realm=\"CommServices\"";
        return;
    }
    var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2);
    context.Items[typeof(Employee)] = data.Employees.FirstOrDefault(x => x.Number.ToString() == credentials[0] && credentials.Length == 2 && x.Password == credentials[1]);
    await next();
});

IApplicationBuilder soap = app;
var encoder = new SoapEncoderOptions { MessageVersion = MessageVersion.Soap12WSAddressing10 };
soap.UseSoapEndpoint<IConfigurationService>("/ConfigurationService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IFunctionAccessService>("/FunctionAccessService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IDutyService>("/DutyService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IMessageService>("/MessageService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IEmployeeRequestService>("/EmployeeRequestService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IBalanceService>("/BalanceService.svc", encoder, SoapSerializer.DataContractSerializer);
soap.UseSoapEndpoint<IAppDeviceService>("/AppDeviceService.svc", encoder, SoapSerializer.DataContractSerializer);

// The document service is REST: a refused login is an HTTP error whose body is the reason.
app.MapGet("/DocumentService.svc/Infos", (HttpContext context) => Documents(context, employee =>
{
    var infos = employee.Documents.Where(x => !x.Deleted).Select(x => x.Info).ToArray();
    foreach (var info in infos)
        info.ServerDateTime = DateTime.UtcNow;
    return Xml(infos);
}));
app.MapGet("/DocumentService.svc/File/{id:guid}", (HttpContext context, Guid id) => Documents(context, employee =>
{
    var document = employee.Documents.FirstOrDefault(x => x.Info.Id == id && !x.Deleted);
    return document == null ? Results.NotFound() : Results.Bytes(Encoding.UTF8.GetBytes(document.Content), "application/octet-stream");
}));
app.MapPost("/DocumentService.svc/{mark}/{id:guid}", (HttpContext context, string mark, Guid id) => Documents(context, employee =>
{
    var document = employee.Documents.FirstOrDefault(x => x.Info.Id == id && !x.Deleted);
    if (document == null)
        return Results.NotFound();
    switch (mark)
    {
        case "MarkAsRead":
            document.Read = true;
            return Results.Ok();
        case "MarkAsAcknowledged":
            document.Info.AcknowledgedDateTime = DateTime.Now;
            return Results.Ok();
        case "MarkAsDeleted":
            // Deletable documents go unless an acknowledgement is required and still missing.
            if (!document.Info.Deletable || (document.Info.AcknowledgementDateTime.HasValue && !document.Info.AcknowledgedDateTime.HasValue))
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            document.Deleted = true;
            return Results.Ok();
    }
    return Results.NotFound();
}));

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("CommServices listening on " + string.Join(", ", app.Urls)));
app.Run();

IResult Documents(HttpContext context, Func<Employee, IResult> answer)
{
    var employee = context.Items[typeof(Employee)] as Employee;
    if (employee == null)
        return Results.Text(Serialize(EmployeeLoginFailureReason.UnknownUserOrPassword), "application/xml", Encoding.UTF8, StatusCodes.Status401Unauthorized);
    lock (data)
    {
        return answer(employee);
    }
}

IResult Xml<T>(T value)
{
    return Results.Text(Serialize(value), "application/xml", Encoding.UTF8);
}

string Serialize<T>(T value)
{
    using var stream = new MemoryStream();
    new DataContractSerializer(typeof(T)).WriteObject(stream, value);
    return Encoding.UTF8.GetString(stream.ToArray());
}

// A self-signed certificate for 127.0.0.1 and localhost, made once: the PEM file is what clients
// trust (SSL_CERT_FILE), the PFX beside it keeps the key.
X509Certificate2 LoadOrCreateCertificate(string pemPath)
{
    var pfxPath = Path.ChangeExtension(pemPath, ".pfx");
    if (File.Exists(pfxPath) && File.Exists(pemPath))
        return X509CertificateLoader.LoadPkcs12FromFile(pfxPath, null);

    using var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddIpAddress(IPAddress.Loopback);
    names.AddDnsName("localhost");
    request.CertificateExtensions.Add(names.Build());
    request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
    request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
    using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(pemPath)));
    File.WriteAllBytes(pfxPath, created.Export(X509ContentType.Pfx));
    File.WriteAllText(pemPath, created.ExportCertificatePem() + "\n");
    return X509CertificateLoader.LoadPkcs12FromFile(pfxPath, null);
}
