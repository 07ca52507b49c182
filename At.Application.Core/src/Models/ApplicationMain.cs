/*
 * Wraps a Model.Main and exposes its name and description, both of which read as null when the
 * wrapped Main is null.
 */
using At.Application.Model;

namespace At.Application.Core.Models
{
    public class ApplicationMain
    {
        public string ApplicationName => Main?.ApplicationName;
        public string ApplicationDescription => Main?.ApplicationDescription;
        public Model.Main Main { get; }

        public ApplicationMain(Model.Main main)
        {
            Main = main;
        }
    }
}
