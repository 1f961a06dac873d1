// Stand-in for the missing backend: hosts the built client, serves its API from memory and signs users in.
using DizzyApp.Core.Models;
using DizzyApp.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddSingleton<Store>();
var app = builder.Build();

var store = app.Services.GetRequiredService<Store>();
store.Admins.Add(new AdminUser { Email = app.Configuration["FirstAdmin"] });

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.MapSignIn(store);
app.MapApi(store);
app.MapFallbackToFile("index.html");
app.Run();
