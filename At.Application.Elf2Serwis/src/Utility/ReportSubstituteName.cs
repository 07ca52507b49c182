/*
 * Declares an attribute, allowed at most once per property, that stores a single name string given
 * to its constructor.
 */
using System;

namespace At.Application.Elf2Serwis.Utility
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ReportSubstituteName : Attribute
    {
        public string Name { get; set; }

        public ReportSubstituteName(string name)
        {
            Name = name;
        }
    }
}
