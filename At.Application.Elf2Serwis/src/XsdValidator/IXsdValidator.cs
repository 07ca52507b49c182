/*
 * Validates XML text against XSD text, both given as strings, and returns a ValidationResult.
 */
namespace At.Application.Elf2Serwis.XsdValidator
{
    public interface IXsdValidator
    {
        ValidationResult Validate(string xmlContent, string xsdContent);
    }
}
