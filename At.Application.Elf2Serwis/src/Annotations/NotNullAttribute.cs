/*
 * Declares marker attributes for nullability, for the nullability of collection elements, for
 * format-string methods and for caller-supplied parameter names. They carry no behaviour and hold
 * at most a parameter name, so any effect comes from tools that read them from metadata.
 */
using System;

namespace At.Application.Elf2Serwis.Annotations
{
    ///<summary>
    /// Indicates that the value can be null.
    ///</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class CanBeNullAttribute : Attribute
    { }

    ///<summary>
    /// Indicates that the value cannot be null.
    ///</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute
    { }

    ///<summary>
    /// Indicates that the collection or enumerable value does not contain null elements.
    ///</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class ItemNotNullAttribute : Attribute
    { }

    /// <summary>
    /// Counterpart of ItemNotNullAttribute with the same targets; it marks a collection or
    /// enumerable whose elements may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate)]
    public sealed class ItemCanBeNullAttribute : Attribute
    { }


    /// <summary>
    /// Marks methods taking a string format pattern, such as String.Format
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// formatParameterName names the parameter of the marked member that holds the format
        /// pattern. It is stored as given, with no check that such a parameter exists.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Applies only to parameters and holds no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        public InvokerParameterNameAttribute()
        {
        }
    }

}
