/*
 * Adds the user's id and saved filters to the module view model; `Filters` is filled only when a
 * user and application are known.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.PersonalizationService.Entities;
using System;
using System.Collections.Generic;

namespace GALREVAN.OPACModules.LibrarySearchTagsInput.Models
{
    public class LibrarySearchTagsInputViewModel : ModuleViewModel
    {
        public List<MyFilterEntity>? Filters { get; set; }
        public Guid? UserId { get; set; }
    }
}
