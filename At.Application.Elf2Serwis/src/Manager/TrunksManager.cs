/*
 * Builds the list of water meter bodies from an encrypted XML file when a TrunksManager is
 * constructed. The file is decrypted to text and parsed with XDocument. Each Trunk element becomes
 * a Trunk object filled from its child elements, including four flow transducer characteristics
 * read by position. A missing file leaves the list empty. While parsing, a string records the
 * current step, so a failure is logged and rethrown naming the element that could not be read.
 * Dispose only clears the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using At.Application.Decryptor;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;



namespace At.Application.Elf2Serwis.Manager
{
    public class TrunksManager : IDisposable
    {
        /// <summary>
        /// Starts empty, so the list can be used even when the file does not exist.
        /// </summary>
        public List<Trunk> TrunkList { get; private set; } = new List<Trunk>();

        public TrunksManager()
        {


            RelodedList();
        }

        #region public Method

        public void Dispose()
        {
            TrunkList.Clear();

        }


        #endregion

     
        #region private Method
        private void RelodedList()
        {
            var newTrunksPath = ApplicationManager.Current.ApplicatioContentPath + "\\Files\\WaterMetersBodies.dat";
            if (!File.Exists(newTrunksPath)) return;

            // Holds the current step for error messages. An empty value means the exception is
            // rethrown without extra wrapping.
            string parseElement = string.Empty;

            try
            {
                parseElement = $"Decrypt.FileDecrypt(newTrunksPath)";
                var content = Decrypt.FileDecrypt(newTrunksPath);

                // This step text embeds the whole decrypted XML, so an XML parse error message
                // carries the file content.
                parseElement = $"XDocument.Parse(model) XML= {content}";
                var xDoc = XDocument.Parse(content);

                // The list is replaced only once the XML has parsed.
                TrunkList = new List<Trunk>();

                parseElement = $"xDoc.Element(Trunks).Elements(Trunk)";
                // A missing Trunks root makes Element return null, which throws here and is
                // reported under this step.
                foreach (var trunk in xDoc.Element("Trunks").Elements("Trunk"))
                {
                    var newTtrunk = new Trunk();

                    parseElement = $"TrunkId";
                    // Explicit XElement casts throw when the child is absent or its text is not a
                    // number. That error is wrapped with the element's name.
                    newTtrunk.TrunkId = (uint)trunk.Element(parseElement);

                    parseElement = $"TrunkName";
                    newTtrunk.TrunkName = (string)trunk.Element(parseElement);

                    parseElement = $"Dn";
                    // In the default unchecked context the narrowing keeps only the low 8 bits, so
                    // a Dn of 300 becomes 44.
                    newTtrunk.Dn = (byte)(uint)trunk.Element(parseElement);

                    parseElement = $"Qs";
                    newTtrunk.Qs = (ushort)(uint)trunk.Element(parseElement);

                    parseElement = $"QStart";
                    newTtrunk.Qstart = (ushort)(int)trunk.Element(parseElement);

                    parseElement = $"Qp";
                    newTtrunk.Qp = (ushort)(int)trunk.Element(parseElement);

                    parseElement = $"PulsConst";
                    newTtrunk.PulseConst = (ushort)(int)trunk.Element(parseElement);

                    parseElement = $"MinimumFlowThreshold";
                    newTtrunk.MinimumFlowThreshold = (ushort)(int)trunk.Element(parseElement);
                    
                    parseElement = $"ReturnVolumeThreshold";
                    newTtrunk.ReturnVolumeThreshold = (ushort)(int)trunk.Element(parseElement);

                    // Parsing follows the current culture's decimal and group separators.
                    newTtrunk.Kv = float.Parse(trunk.Element("Kv").Value, NumberStyles.Any, CultureInfo.CurrentCulture);

                    // The step is cleared because the helper wraps its own errors with a step
                    // name. An empty step makes the catch block rethrow them without a second
                    // wrapper.
                    parseElement = string.Empty;
                    newTtrunk.FlowTransducerCharacteristicOne = GetFlowTransducerCharacteristicElement(trunk, 0);

                    newTtrunk.FlowTransducerCharacteristicTwo = GetFlowTransducerCharacteristicElement(trunk, 1);

                    newTtrunk.FlowTransducerCharacteristicThree = GetFlowTransducerCharacteristicElement(trunk, 2);

                    newTtrunk.FlowTransducerCharacteristicBack = GetFlowTransducerCharacteristicElement(trunk, 3);


                    TrunkList.Add(newTtrunk);
                }
            }
            catch (Exception ex)
            {

                // With an empty step the exception already describes itself, so it is only logged
                // and rethrown.
                if (string.IsNullOrEmpty(parseElement))
                {
                    LogManager.Current.OnExeptionLogSend(this, ex);
                    throw ex;
                }
                
                var exception = new Exception($"WaterMetersBodies - błąd parsowania elementu XML {parseElement}", ex);
                LogManager.Current.OnExeptionLogSend(this, exception);
                throw exception;
            }

        }

        /// <summary>
        /// elementCount is a zero-based position among the FlowTransducerCharacteristic children.
        /// The caller asks for 0 to 3, and a file with fewer entries fails in First.
        /// </summary>
        private FlowTransducerCharacteristicElement GetFlowTransducerCharacteristicElement(XElement trunk, int elementCount)
        {
            string parseElement = string.Empty;

            try
            {
                parseElement = $"FlowTransducerCharacteristicArrey";
                var flowTransducerCharacteristics = trunk.Element(parseElement);

                parseElement = $"FlowTransducerCharacteristic";
                var elements = flowTransducerCharacteristics.Elements(parseElement);

                parseElement = $"flowTransducerCharacteristics.Skip({elementCount}).First()";
                var flowTransducerCharacteristic = elements.Skip(elementCount).First();

                var element = new FlowTransducerCharacteristicElement();

                parseElement = $"CharacteristicsNumber";
                element.CharacteristicsNumber = (byte)(int)flowTransducerCharacteristic.Element(parseElement);

                parseElement = $"LowerTemperature";
                // The value is read as int and then narrowed, so negative temperatures such as -10
                // are kept.
                element.LowerTemperature = (sbyte)(int)flowTransducerCharacteristic.Element(parseElement);

                parseElement = $"HigherTemperature";
                element.HigherTemperature = (sbyte)(int)flowTransducerCharacteristic.Element(parseElement);

                var charPoints = new List<CharacteristicPoint>();

                parseElement = $"flowTransducerCharacteristic.Element(Points)?.Elements(CharacteristicPoint)";
                // If Points is absent, the null-conditional gives null and the foreach throws; the
                // catch reports that under this step.
                foreach (var point in flowTransducerCharacteristic.Element("Points")?.Elements("CharacteristicPoint"))
                {
                    parseElement = $"Rev";
                    Single rev;
                    var revAsString = (string)point.Element(parseElement);
                    // A Rev or Volume that is missing or not a number stops the whole load, with
                    // an error naming the text found.
                    if (!Single.TryParse(revAsString, NumberStyles.Any, CultureInfo.CurrentCulture, out rev))
                    {
                        throw new Exception($"WaterMetersBodies - błąd parsowania elementu XML float.TryParse({revAsString}, out rev)");
                    }

                    Single volume;

                    parseElement = $"Volume";
                    string volumeAsString = (string)point.Element(parseElement);

                    if (!Single.TryParse(volumeAsString, NumberStyles.Any, CultureInfo.CurrentCulture, out volume))
                    {
                        throw new Exception($"WaterMetersBodies - błąd parsowania elementu XML float.TryParse({volumeAsString}, out volume)");
                    }

                    charPoints.Add(new CharacteristicPoint(rev, volume));
                }

                element.Points = charPoints.ToArray();

                return element;
            }
            catch (Exception ex)
            {

                // Errors are wrapped with the step name but not logged here. The caller's catch
                // logs them because its own step is empty.
                var exception = new Exception($"WaterMetersBodies - błąd parsowania elementu XML {parseElement}", ex);
                throw exception;
            }

        }


        #endregion

    }
}
