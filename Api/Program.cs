/*
 * Sets up the web API host. log4net reads log4net.config from the binaries folder, and every
 * controller action runs through LogFilterAttribute. The infrastructure layer is registered from
 * configuration, and requests are authenticated with JWT bearer tokens signed by the SecretKey
 * setting.
 */
using System.Text;
using Api.Attributes;
using Api.Helpers;
using log4net;
using log4net.Config;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);

XmlConfigurator.Configure(LogManager.GetRepository(typeof(LogFilterAttribute).Assembly), new FileInfo(Path.Combine(AppContext.BaseDirectory, "log4net.config")));

builder.Services.AddControllers(options => options.Filters.Add<LogFilterAttribute>());
builder.Services.AddInfrastructureLayer(builder.Configuration);
// Only the signature is checked against the key; issuer and audience are not validated.
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options => options.TokenValidationParameters = new TokenValidationParameters
    {
        ValidateIssuer = false,
        ValidateAudience = false,
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(builder.Configuration.GetValue<string>("SecretKey")))
    });

var app = builder.Build();

// Authentication runs before authorization so the user's claims exist when access rules are
// checked.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();
