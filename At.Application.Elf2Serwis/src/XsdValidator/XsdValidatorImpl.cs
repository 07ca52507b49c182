/*
 * Loads the schema text into reader settings, reads the XML to its end so validation runs, and
 * gathers the schema errors and any well-formedness error into one ValidationResult.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace At.Application.Elf2Serwis.XsdValidator
{
    /// <summary>Checks an XML text against an XSD text and returns every schema error found.</summary>
    public class XsdValidator : IXsdValidator
    {
        private static XsdValidator _current;

        public static XsdValidator Current => _current ?? (_current = new XsdValidator());

        public ValidationResult Validate(string xmlContent, string xsdContent)
        {
            var errors = new List<XsdValidationException>();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            // The schema is read outside the try block, so an unreadable schema throws out of
            // Validate instead of being collected.
            using (var xsdReader = XmlReader.Create(new StringReader(xsdContent)))
                settings.Schemas.Add(null, xsdReader);
            settings.ValidationEventHandler += (s, e) =>
                errors.Add(new XsdValidationException(e.Message, e.Exception?.SourceUri, e.Exception?.LineNumber ?? 0, e.Exception?.LinePosition ?? 0));

            try
            {
                using (var reader = XmlReader.Create(new StringReader(xmlContent), settings))
                    while (reader.Read())
                    {
                    }
            }
            catch (XmlException ex)
            {
                // A well-formedness error stops reading, so only errors found before it are
                // returned alongside it.
                errors.Add(new XsdValidationException(ex.Message, ex.SourceUri, ex.LineNumber, ex.LinePosition));
            }

            return new ValidationResult(errors);
        }
    }
}
