/*
 * Validates a string register value character by character against optional lower and upper
 * character bounds, optional length limits and an optional set of allowed characters. OnValidate
 * applies these checks in that order and throws at the first violation, and a null value skips
 * every check. The two constructors differ only in whether the allowed characters reach the base
 * as a collection or as a getter.
 */
namespace AT.Protocols.Register.Components
{
    using Ranges;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class AlphanumericComponent : RegisterComponentBase
    {
        public AlphanumericComponent(ThresholdT<char> minimum = null, ThresholdT<char> maximum = null, int? minLength = null, int? maxLength = null, IEnumerable<char> availableCharacters = null)
            : base(null, null, null, minimum, maximum, availableCharacters)
        {
            this.MinLength = minLength;
            this.MaxLength = maxLength;
        }
        public AlphanumericComponent(ThresholdT<char> minimum, ThresholdT<char> maximum, int? minLength, int? maxLength, Func<IEnumerable<char>> availableCharactersGetter)
            : base(null, null, null, minimum, maximum, availableCharactersGetter)
        {
            this.MinLength = minLength;
            this.MaxLength = maxLength;
        }

        public string Value
        {
            // The stored base value is cast to string, so a non-string value there throws
            // InvalidCastException on read.
            get { return (string)(base.Value); }
            protected set { base.Value = value; }
        }

        public int? MinLength { get; private set; }

        public int? MaxLength { get; private set; }

        protected override void OnValidate()
        {
            var value = this.Value;
            // A null string passes regardless of MinLength, while an empty string passes the
            // per-character loops but still meets the length checks.
            if (value == null)
            {
                return;
            }

            if (this.Minimum != null)
            {
                var min = this.Minimum.Value;

                foreach (var element in value)
                {
                    // min.CompareTo(element) is positive when the bound is above the character.
                    // With Minimum 'b', the character 'b' gives 0, which is rejected when
                    // Exclusive and accepted when Inclusive; 'a' gives a positive result and is
                    // rejected in both cases.
                    var result = min.CompareTo(element);
                    if (this.Minimum.Type == ThresholdType.Exclusive)
                    {
                        if (result >= 0)
                        {
                            throw new ArgumentOutOfRangeException("element", string.Format("{0} must be greater than {1}", "element", min));
                        }
                    }
                    else if (this.Minimum.Type == ThresholdType.Inclusive)
                    {
                        if (result > 0)
                        {
                            throw new ArgumentOutOfRangeException("element", string.Format("{0} must be greater than or equal to {1}", "element", min));
                        }
                    }
                    else
                    {
                        // This is reached only once a character is examined, so an empty string
                        // never triggers it.
                        throw new Exception(string.Format("Minimum.Type = {0} is invalid", this.Minimum.Type));
                    }
                }
            }

            if (this.Maximum != null)
            {
                var max = this.Maximum.Value;

                foreach (var element in value)
                {
                    // This mirrors the minimum test: max.CompareTo(element) is negative when the
                    // character is above the bound and zero when it is equal, and only the
                    // Inclusive case accepts the zero.
                    var result = max.CompareTo(element);
                    if (this.Maximum.Type == ThresholdType.Exclusive)
                    {
                        if (result <= 0)
                        {
                            throw new ArgumentOutOfRangeException("element", string.Format("{0} must be less than {1}", "element", max));
                        }
                    }
                    else if (this.Maximum.Type == ThresholdType.Inclusive)
                    {
                        if (result < 0)
                        {
                            throw new ArgumentOutOfRangeException("element", string.Format("{0} must be less than or equal to {1}", "element", max));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("Maximum.Type = {0} is invalid", this.Maximum.Type));
                    }
                }
            }
            // Lengths count the UTF-16 code units of the string and are checked only after all
            // character bound checks have passed.
            if (this.MinLength.HasValue && (value.Length < this.MinLength.Value))
            {
                throw new ArgumentOutOfRangeException("value", string.Format("{0} must have at least {1} characters", "value", this.MinLength.Value));
            }
            if (this.MaxLength.HasValue && (value.Length > this.MaxLength.Value))
            {
                throw new ArgumentOutOfRangeException("value", string.Format("{0} cannot have more than {1} characters", "value", this.MaxLength.Value));
            }

            // When AvailableValues is null, any character is allowed; otherwise each character
            // must appear in it.
            var availableValues = this.AvailableValues;
            if (availableValues != null)
            {
                foreach (var element in value)
                {
                    if (!IsAvailable(element, availableValues))
                    {
                        throw new ArgumentOutOfRangeException("element");
                    }
                }
            }
        }

        /// <summary>
        /// Linear search in which each entry is cast to char, so a collection holding anything else
        /// throws InvalidCastException, and an empty collection rejects every character.
        /// </summary>
        private static bool IsAvailable(char element, IEnumerable availableValues)
        {
            foreach (var availableValue in availableValues)
            {
                if (element.CompareTo((char)availableValue) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
