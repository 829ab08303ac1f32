/*
 * Renders the library search-tags input module and attaches the signed-in user's saved filters for
 * the current application. The base `Process` call builds the module view model, which is mapped
 * onto the tags view model. Saved filters are fetched only when both the application id and the
 * user id are non-empty; otherwise `Filters` is left unset here. The view path is then resolved
 * from the processed model.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.MvcModules;
using GALREVAN.OPACModules.LibrarySearchTagsInput.Models;
using GALREVAN.PersonalizationService.Business.MyFilter;
using GALREVAN.PersonalizationService.Models.MyFilter;
using Weikio.PluginFramework.Abstractions;

namespace GALREVAN.OPACModules.LibrarySearchTagsInput.Components
{
    public class LibrarySearchTagsInputViewComponent : BaseModuleComponent
    {
        private readonly IMyFilterService _myFilterService;
        public LibrarySearchTagsInputViewComponent(
             IServiceProvider serviceProvider,
             IPluginCatalog pluginCatalog,
             IPortalSettingService portalSettingService,
             TenantSettings tenantSetting,
             IMyFilterService myFilterService) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _myFilterService = myFilterService;
        }
        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            // The processed model is reused at the end to resolve the view path, not just for
            // mapping.
            ModuleViewModel viewModel = await Process(moduleViewModel);
            var librarySearchTagsInputViewModel = AutoMapperUtils.AutoMap<ModuleViewModel, LibrarySearchTagsInputViewModel>(viewModel);
            var applicationId = GetApplicationId();
            librarySearchTagsInputViewModel.UserId = GetUserId();
            // `UserId` is nullable, so both null and `Guid.Empty` are excluded before querying.
            if (applicationId != Guid.Empty && librarySearchTagsInputViewModel.UserId != null && librarySearchTagsInputViewModel.UserId != Guid.Empty)
            {
                // Only page 1 of size 50 is requested, so a user with 60 filters sees the first 50
                // by name ascending ("+Name").
                var filters = await _myFilterService.GetAllAsync(applicationId, new MyFilterQueryModel
                {
                    OwnerId = librarySearchTagsInputViewModel.UserId,
                    CurrentPage = 1,
                    PageSize = 50,
                    Sort = "+Name",
                });
                // If the service returns null, `Filters` keeps whatever value the mapping gave it.
                if (filters != null)
                {
                    librarySearchTagsInputViewModel.Filters = filters.Content.ToList();
                }
            }
            var viewPath = GetViewPath(viewModel, "LibrarySearchTagsInput", "LibrarySearchTagsInput.cshtml");
            return View(viewPath, librarySearchTagsInputViewModel);
        }
    }
}
