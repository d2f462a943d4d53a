// Stand-in for the portal's localizer: "Key|Default text" looks Key up in the resources and
// answers the default text when none has it.
using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace Velvobex.Portal.Blazor.Shared.Extensions
{
    public class PortalStringLocalizer<TResource> : IStringLocalizer<TResource>
    {
        private readonly IStringLocalizer localizer;

        public PortalStringLocalizer(IStringLocalizerFactory factory)
        {
            localizer = factory.Create(typeof(TResource));
        }

        public LocalizedString this[string name]
        {
            get
            {
                var parts = name.Split('|', 2);
                var found = localizer[parts[0]];
                return found.ResourceNotFound && parts.Length > 1 ? new LocalizedString(parts[0], parts[1], true) : found;
            }
        }

        public LocalizedString this[string name, params object[] arguments] =>
            new LocalizedString(name, string.Format(this[name].Value, arguments));

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
            localizer.GetAllStrings(includeParentCultures);
    }
}
