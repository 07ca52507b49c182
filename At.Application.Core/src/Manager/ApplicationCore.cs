/*
 * Declares two callback signatures: one that receives the `ApplicationMain` to display, and one
 * for initialization that receives the sender.
 */
using At.Application.Core.UserService;
using At.Application.Core.Models;
using At.Application.Core.Manager.ApplicationStep;

namespace At.Application.Core.Manager
{
    public delegate void DisplayMainHandler(ApplicationMain applicationMain);
}


namespace At.Application.Core.Models
{
    public delegate void InitializeEventHandler(object sender);
}
