/*
 * Holds one label, value and unit row for an event view, built fresh by each EventProperties
 * getter.
 */
namespace At.Application.Elf2Serwis.Panel.Events.EventViewModels
{
    internal class EventProperty
    {
        public string Name { get; }

        public string Value { get; }

        public string Unit { get; }

        internal EventProperty(string name, string value)
        {
            Name = name;
            Value = value;
            Unit = string.Empty;
        }

        internal EventProperty(string name, string value, string unit)
        {
            Name = name;
            Value = value;
            // A null or empty unit leaves no suffix; otherwise a space is prepended, so "h"
            // becomes " h".
            Unit = string.IsNullOrEmpty(unit) ? string.Empty : " " + unit;
        }
    }
}
