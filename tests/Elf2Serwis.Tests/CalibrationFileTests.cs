/*
 * Serializes calibration models with XmlSerializer and checks the resulting XML with the shared
 * XsdValidator.Current against the XSD text each calibration view model loads with. Xml turns a
 * model into a string, and Schema pulls that view model's XSD through reflection and then releases
 * the view model. Each test hands both strings to the validator and asserts on the errors it
 * reports.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Panel.Calibration;
using AT.Protocols.Pt012018.Enums;
using Xunit;

namespace Elf2Serwis.Tests
{
    // The calibration side panels save what they read to XML and load only files that pass their schema.
    // Their dialogs need WPF; the files they write are checked here against the schemas they load with.
    public class CalibrationFileTests
    {
        /// <summary>
        /// Serializes under the static type T, so the root element and child names are the ones
        /// XmlSerializer derives for T.
        /// </summary>
        private static string Xml<T>(T model)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, model);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Looks GetXsdContent up by name on the runtime type, matching it whether it is an
        /// instance or a static non-public method. For a static method the viewModel target passed
        /// to Invoke is ignored. If no such method exists, GetMethod returns null and the call
        /// throws, but Cleanup still runs.
        /// </summary>
        private static string Schema(GalaSoft.MvvmLight.ViewModelBase viewModel)
        {
            try
            {
                return (string)viewModel.GetType().GetMethod("GetXsdContent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(viewModel, null);
            }
            finally
            {
                // Its permission handler needs WPF.
                viewModel.Cleanup();
            }
        }

        [Fact]
        public void A_saved_temperature_calibration_passes_the_schema_it_is_loaded_with()
        {
            // Nineteen pairs keyed 1 to 19 whose value equals the key, from (1,1) to (19,19). The
            // same array fills both the higher and the lower temperature lists.
            var values = Enumerable.Range(1, 19).Select(i => new KeyValuePair<int, uint>(i, (uint)i)).ToArray();
            var saved = Xml(new RegulationSegmentModel { FlowTransducerHigherTemperature = values, FlowTransducerLowerTemperature = values, Ca = 1000, Cb = -3 });
            var schema = Schema(new TemperatureCalibrationViewModel());
            Assert.Empty(At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate(saved, schema).Errors);
            // Renaming the Ca element to Cx must give at least one error, so the schema checks
            // element names and not only whether the XML is well formed.
            Assert.NotEmpty(At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate(saved.Replace("<Ca>", "<Cx>").Replace("</Ca>", "</Cx>"), schema).Errors);
        }

        [Fact]
        public void Saved_flow_characteristics_pass_the_schema_they_are_loaded_with()
        {
            // Four characteristic elements numbered 0 to 3, each with lower temperature 5, upper
            // temperature 40 and a single point. The enum fields take fixed members so each is
            // written under its member name.
            var model = new FlowTransducerCharacteristicsModel
            {
                TrunkId = 3, Qp = 1500, Qs = 3000, QStart = 4, MinimumFlowThreshold = 6, DtInsensitivityThreshold = 3, CoolnessThreshold = 500,
                Unit = PulseOutputUnits.Kwh, PulseOutputType = PulseOutputTypes.Off, Dn = DnValues.Fifteen, WorkMode = WorkModes.HeatMeter, Location = Locations.Return,
                FlowTransducerCharacteristicArray = Enumerable.Range(0, 4)
                    .Select(i => new FlowTransducerCharacteristicElement(0, (byte)i, 5, 40, new[] { new CharacteristicPoint(10f, 1.5f) })).ToArray()
            };
            var saved = Xml(model);
            Assert.Empty(At.Application.Elf2Serwis.XsdValidator.XsdValidator.Current.Validate(saved, Schema(new FlowTransducerCharacteristicsViewModel())).Errors);
        }
    }
}
