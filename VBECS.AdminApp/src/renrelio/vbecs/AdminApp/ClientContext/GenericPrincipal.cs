/*
 * Holds a display name and role array given at construction, exposing both as read-only properties
 * for IPrincipal.
 */
using VBECS.Common2.ClientContext;

namespace renrelio.vbecs.AdminApp.ClientContext
{
    public class GenericPrincipal : IPrincipal
    {
        public GenericPrincipal(string name, UserRoles[] roles)
        {
            DisplayName = name;
            Roles = roles;
        }

        public string DisplayName { get; }
        public UserRoles[] Roles { get; }
    }
}
