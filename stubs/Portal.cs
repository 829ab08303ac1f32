// Stands in for the portal that hosts the module, its framework and the personalization service.
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.Common;
using GALREVAN.PersonalizationService.Business.MyFilter;
using GALREVAN.PersonalizationService.Entities;
using GALREVAN.PersonalizationService.Models.MyFilter;
using GALREVAN.PortalModules.Base.Business;
using Weikio.PluginFramework.Abstractions;

// Builds a small ASP.NET Core app that registers the services below, loads filter entities from
// the MyFilters configuration section, and renders the LibrarySearchTagsInput view component at
// the root path with an empty JSON module view model.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddSingleton<IPluginCatalog, PluginCatalog>();
builder.Services.AddSingleton<IPortalSettingService, PortalSettingService>();
builder.Services.AddSingleton(builder.Configuration.Get<TenantSettings>() ?? new());
builder.Services.AddSingleton<IMyFilterService>(new MyFilterService(builder.Configuration.GetSection("MyFilters").Get<MyFilterEntity[]>() ?? []));
var app = builder.Build();
app.MapGet("/", (HttpContext context) => new ViewComponentResult { ViewComponentName = "LibrarySearchTagsInput", Arguments = new { moduleViewModel = "{}" } }.ExecuteResultAsync(new(context, new(), new())));
app.Run();

namespace Weikio.PluginFramework.Abstractions
{
    /// <summary>
    /// This catalog interface declares no members, unlike the Weikio plugin framework's, which
    /// lists and loads plugins.
    /// </summary>
    public interface IPluginCatalog { }
    public class PluginCatalog : IPluginCatalog { }
}

namespace GALREVAN.PortalModules.Base.Business
{
    public interface IPortalSettingService { }
    public class PortalSettingService : IPortalSettingService { }
}

namespace GALREVAN.Framework.Common
{
    public class TenantSettings
    {
        public Guid ApplicationId { get; set; }
    }

    public static class AutoMapperUtils
    {
        public static TDestination AutoMap<TSource, TDestination>(TSource source) => JsonSerializer.Deserialize<TDestination>(JsonSerializer.Serialize(source))!;
    }
}

namespace GALREVAN.Framework.MvcModules
{
    public class ModuleViewModel { }

    public abstract class BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSettings) : ViewComponent
    {
        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);
        protected Task<ModuleViewModel> Process(string moduleViewModel) => Task.FromResult(JsonSerializer.Deserialize<ModuleViewModel>(moduleViewModel)!);
        protected Guid GetApplicationId() => tenantSettings.ApplicationId;
        protected Guid? GetUserId() => Guid.TryParse(Request.Query["user"], out var userId) ? userId : null;
        protected string GetViewPath(ModuleViewModel viewModel, string moduleName, string viewName) => $"/{moduleName}/Views/{viewName}";
    }
}

namespace GALREVAN.PersonalizationService.Entities
{
    public record MyFilterEntity(Guid? OwnerId, string? Name);
}

namespace GALREVAN.PersonalizationService.Models.MyFilter
{
    public class MyFilterQueryModel
    {
        public Guid? OwnerId { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string? Sort { get; set; }
    }
}

namespace GALREVAN.PersonalizationService.Business.MyFilter
{
    public record PagedResult<T>(IEnumerable<T> Content);

    public interface IMyFilterService
    {
        Task<PagedResult<MyFilterEntity>> GetAllAsync(Guid applicationId, MyFilterQueryModel query);
    }

    public class MyFilterService(IEnumerable<MyFilterEntity> filters) : IMyFilterService
    {
        public Task<PagedResult<MyFilterEntity>> GetAllAsync(Guid applicationId, MyFilterQueryModel query) =>
            Task.FromResult(new PagedResult<MyFilterEntity>(filters.Where(f => f.OwnerId == query.OwnerId).OrderBy(f => f.Name).Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize)));
    }
}
