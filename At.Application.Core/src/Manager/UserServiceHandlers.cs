/*
 * Declares three callback signatures, each delivering a sequence of user-service records:
 * credential configurations, lightweight employee views, or user permissions.
 */
using System.Collections.Generic;

namespace At.Application.Core.Manager
{
    public delegate void ApplicationCredentialsConfigurationsHandler(IEnumerable<global::At.Application.Core.UserService.ApplicationCredentialsConfiguration> list);
    public delegate void UserListUpdateHandler(IEnumerable<global::At.Application.Core.UserService.EmployeeLightView> list);
    public delegate void UserPermissionsHandler(IEnumerable<global::At.Application.Core.UserService.UserPermission> list);
}
