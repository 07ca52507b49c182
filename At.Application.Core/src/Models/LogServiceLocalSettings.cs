/*
 * Server settings plus the day they were saved locally, which starts the suspension period.
 */
using System;

namespace At.Application.Core.Models
{
    public class LogServiceLocalSettings : LogServiceServerSettings
    {
        public DateTime SettingsActivateDate { get; set; }
    }
}
