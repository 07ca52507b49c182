/*
 * Carries the outcome of XSD validation. Each schema error becomes an XsdValidationException
 * holding its message, source URI and line position, and ValidationResult keeps those errors as a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;

namespace At.Application.Elf2Serwis.XsdValidator
{
    public class ValidationResult
    {
        public IEnumerable<XsdValidationException> Errors { get; private set; }

        public bool IsValaid => !Errors.Any();

        public ValidationResult(IEnumerable<XsdValidationException> errors)
        {
            // ToList takes a snapshot, so a lazy query passed in is enumerated once, here. A null
            // argument throws ArgumentNullException.
            this.Errors = errors.ToList();
        }
    }
    public class XsdValidationException : Exception
    {
        public string SourceUri { get; private set; }

        public int LinePosition { get; private set; }

        public int LineNumber { get; private set; }

        public XsdValidationException(string message, string sourceUri, int lineNumber, int linePosition)
            : base(message)
        {
            this.SourceUri = sourceUri;
            this.LineNumber = lineNumber;
            this.LinePosition = linePosition;
        }
    }

}
