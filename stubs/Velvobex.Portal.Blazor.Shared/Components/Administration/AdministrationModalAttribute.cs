// Stand-in for the portal's administration dialog description: title, size, roles that may open it.
using System;
using Velvobex.Portal.Blazor.Shared.Components.Modal;

namespace Velvobex.Portal.Blazor.Shared.Components.Administration
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AdministrationModalAttribute : Attribute
    {
        public AdministrationModalAttribute(string title, string group, string icon, ModalSize size, bool showInMenu,
            string[] roles, bool hasCloseButton, bool hasDeleteButton)
        {
            Title = title;
            Size = size;
            Roles = roles;
        }

        public string Title { get; }
        public string[] Roles { get; }
        public ModalSize Size { get; set; }
        public bool HasSaveButton { get; set; } = true;
    }
}
