/*
 * Immutable description of a theme, made of its type, its name and the URI of its resource
 * library, with value equality. All comparison paths, the operators and both Equals overloads, end
 * in Equals(Theme), which compares the same three fields that GetHashCode combines. Equal themes
 * therefore behave as one key in sets and dictionaries, even when they are separate instances.
 */
using System;

namespace At.Application.Model.Themes
{
    /// <summary>
    /// Represents a theme.
    /// </summary>
    public sealed class Theme : IEquatable<Theme>
    {
        /// <summary>
        /// Gets the type of this theme.
        /// </summary>
        public ThemesTypes Type { get; }

        /// <summary>
        /// Gets the name of this theme.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the URI of the resource library of this theme.
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Theme"/> class.
        /// </summary>
        /// <param name="type">Type of the theme.</param>
        /// <param name="name">Name of the theme.</param>
        /// <param name="uri">URI of the resource library of the theme.</param>
        public Theme(ThemesTypes type, string name, Uri uri)
        {
            Type = type;
            Name = name;
            Uri = uri;
        }

        /// <summary>
        /// Determines whether two specified <see cref="Theme" /> instances are equal.
        /// </summary>
        /// <param name="left">The first theme.</param>
        /// <param name="right">The second theme.</param>
        /// <returns><see langword="true" />, if the specified themes are equal - otherwise returns <see langword="false" />.</returns>
        public static bool operator ==(Theme left, Theme right)
        {
            // object.Equals(object, object) returns true when both sides are null and false when
            // only one is. Otherwise it calls the overridden Equals(object), so == never
            // dereferences a null operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified <see cref="Theme"/> instances are not equal.
        /// </summary>
        /// <param name="left">The first theme.</param>
        /// <param name="right">The second theme.</param>
        /// <returns><see langword="false"/>, if the specified themes are equal - otherwise returns <see langword="true"/>.</returns>
        public static bool operator !=(Theme left, Theme right)
        {
            // Exact negation of ==, with the same null handling.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified theme is equal to this theme.
        /// </summary>
        /// <param name="other">The theme to compare with this theme.</param>
        /// <returns><see langword="true"/>, if themes are equal - otherwise <see langword="false"/>.</returns>
        public bool Equals(Theme other)
        {
            // A theme equals itself at once. Otherwise the other must be non-null, with an
            // ordinal, case-sensitive name match, the same type, and URIs equal under Uri's value
            // operator, not by reference. Two null names or two null URIs count as equal.
            return ReferenceEquals(this, other) ||
                   other is object &&
                   string.Equals(Name, other.Name) &&
                   Type == other.Type &&
                   Uri == other.Uri;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>Returns <see langword="true"/> if specified object is equal to the current object,
        /// otherwise <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            // The type pattern rejects null and any object that is not a Theme before the typed
            // comparison runs.
            return ReferenceEquals(this, obj) || obj is Theme theme && Equals(theme);
        }

        /// <summary>
        /// Inherited from <see cref="T:System.Object"/>.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines exactly the fields that Equals compares, so themes that are equal always
            // get equal hash codes.
            return Name.GetHashCode() ^ Type.GetHashCode() ^ Uri.GetHashCode();
        }

        /// <summary>
        /// Inherited from <see cref="T:System.Object"/>.
        /// </summary>
        public override string ToString()
        {
            // Only the name is returned, so WPF shows a theme by its name when it is bound without
            // a template.
            return Name;
        }
    }
}
