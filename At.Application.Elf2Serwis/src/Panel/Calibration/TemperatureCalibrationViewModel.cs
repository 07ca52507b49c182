/*
 * Exchanges the heat meter's temperature calibration data with an XML file, in one of two
 * directions chosen by GetConfiguration. On accept, a background thread asks for a path through UI
 * dialogs. When saving, it requests a device read and polls in Wait until both read handlers have
 * filled Frame and set their flags, then serializes Frame. When loading, it checks the file
 * against an inline schema, deserializes it into _model, and writes it to the device in two
 * chained steps, reporting each outcome in a dialog. The handlers run off the UI thread and share
 * _starDate and two volatile flags with Wait, and the service subscriptions made in the
 * constructor are removed in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.XsdValidator;
using Elf2.Core;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight.Command;
using AT.Protocols.Pt012018;

namespace At.Application.Elf2Serwis.Panel.Calibration
{
    public class TemperatureCalibrationViewModel : ViewModels.FramEdit.FrameEditViewModel<RegulationSegmentModel>
    {
        /// <summary>
        /// True means read from the device and save to a file, and false means load a file and
        /// write it to the device, as branched on in OnAcceptCommand.
        /// </summary>
        private bool _getConfiguration = true;

        public bool GetConfiguration
        {
            get => _getConfiguration;
            set
            {
                // The equality guard keeps a repeated assignment from raising a change
                // notification.
                if (value == _getConfiguration)
                {
                    return;
                }

                _getConfiguration = value;
                RaisePropertyChanged("GetConfiguration");
            }
        }

        public override string Name { get; }

        public TemperatureCalibrationViewModel()
        {
            // Each handler is removed before it is added, so it is never attached twice to the
            // shared services.
            HeatMeterManager.Current.RegulationSegmentService.ReadParameter -= TemperatureCalibrationService_ReadParameter;
            HeatMeterManager.Current.RegulationSegmentService.ReadParameter += TemperatureCalibrationService_ReadParameter;
            HeatMeterManager.Current.AutocalibrationService.ReadParameter -= AutocalibrationService_ReadParameter;
            HeatMeterManager.Current.AutocalibrationService.ReadParameter += AutocalibrationService_ReadParameter;
        }

        /// <summary>
        /// Загрузить с файла
        /// </summary>
        private void DeserializeData(string filePath)
        {
            // A malformed file makes Load throw here, and that error reaches the generic catch in
            // OnAcceptCommand.
            XDocument document = XDocument.Load(filePath);

            var result = XsdValidator.XsdValidator.Current.Validate(document.ToString(), GetXsdContent());
            // Only the first schema error is reported, and the exception carries its line and
            // position for the formatted alert.
            if (result.Errors.Any())
            {
                var validationException = result.Errors.First();
                throw new XsdValidationException(validationException.Message, validationException.SourceUri,
                    validationException.LineNumber, validationException.LinePosition);
            }

            XmlReader reader = document.CreateReader();
            XmlSerializer serializer = new XmlSerializer(typeof(RegulationSegmentModel));
            // CanDeserialize checks that the root element matches the model type, which rejects a
            // document that passed the schema but has a different root.
            if (serializer.CanDeserialize(reader))
            {
                _model = (RegulationSegmentModel)serializer.Deserialize(reader);

                // Writing happens in two steps: the regulation segment is sent first, and its
                // Completed handler sends the autocalibration part from the same _model.
                HeatMeterManager.Current.SerRegulationSegmentModel(_model).Completed += TemperatureCalibrationViewModel_Completed;
            }
            else
            {
                throw new SerializationException(LanguageManager.Current.GetString("Label_XdsValidationMessage", false));
            }
        }

        private string GetXsdContent()
        {
            // The schema requires exactly 19 Th and 19 Tl entries, each with a required Index
            // attribute and an unsigned Value. The remaining elements must appear in this fixed
            // order, with Ca and Cb as signed integers and all others unsigned. Single quotes are
            // turned into double quotes so the verbatim literal needs no escaping.
            var xsdString =
                @"<xs:schema xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xs='http://www.w3.org/2001/XMLSchema' attributeFormDefault='unqualified' elementFormDefault='qualified'>
  <xsd:element name='RegulationSegmentModel'>
      <xsd:complexType>
        <xsd:sequence>
           <xsd:element name='FlowTransducerHigherTemperature'>
              <xsd:complexType>
                 <xsd:sequence>
                    <xsd:element maxOccurs='19' minOccurs='19' name='Th'>
                           <xsd:complexType>
                              <xsd:sequence>
                                 <xsd:element name='Value' type='xsd:unsignedInt'/>
                                  </xsd:sequence>
                                   <xsd:attribute name='Index' type='xsd:unsignedByte' use='required'/>
                                      </xsd:complexType>
                                     </xsd:element>
                                    </xsd:sequence>
                                   </xsd:complexType>
                                  </xsd:element>
                                   <xsd:element name='FlowTransducerLowerTemperature'>
                                      <xsd:complexType>
                                         <xsd:sequence>
                                            <xsd:element maxOccurs='19' minOccurs='19' name='Tl'>
                                                   <xsd:complexType>
                                                      <xsd:sequence>
                                                         <xsd:element name='Value' type='xsd:unsignedInt'/>
                                                          </xsd:sequence>
                                                           <xsd:attribute name='Index' type='xsd:unsignedByte' use='required'/>
                                                              </xsd:complexType>
                                                             </xsd:element>
                                                            </xsd:sequence>
                                                           </xsd:complexType>
                                                          </xsd:element>
                                                           <xsd:element name='TlAdcSupply' type='xsd:unsignedInt'/>
                                                              <xsd:element name='TlAdcReturn' type='xsd:unsignedInt'/>
                                                                 <xsd:element name='ThSupply' type='xsd:unsignedInt'/>
                                                                    <xsd:element name='ThReturn' type='xsd:unsignedInt'/>
                                                                       <xsd:element name='TemperatureSupply' type='xsd:unsignedInt'/>
                                                                          <xsd:element name='TemperatureReturn' type='xsd:unsignedInt'/>
                                                                            <xsd:element name='Ref1' type='xsd:unsignedInt'/>
                                                                            <xsd:element name='Ref2' type='xsd:unsignedInt'/>
                                                                            <xsd:element name='R1Adc' type='xsd:unsignedInt'/>
                                                                            <xsd:element name='R2Adc' type='xsd:unsignedInt'/>
                                                                            <xsd:element name='Ca' type='xsd:integer'/>
                                                                            <xsd:element name='Cb' type='xsd:integer'/>
                                                                           </xsd:sequence>
                                                                          </xsd:complexType>
                                                                         </xsd:element>
                                                                        </xs:schema>".Replace("'", "\"");

            return xsdString;
        }

        /// <summary>
        /// Сохранить в файл
        /// </summary>
        private void SerializeData(string filePath)
        {
            // The flags are cleared before the request so that responses from an earlier read
            // cannot satisfy Wait.
            _autocalibration = false;
            _regulationSegmentRead = false;

            //Отправляем запрос на получение параметров
            HeatMeterManager.Current.ReadTemperatureCalibration();
            // Wait blocks this background thread until both handlers have reported or the timeout
            // has passed.
            Wait();
            // If either part did not arrive, Wait has already shown an alert, so no file is
            // written.
            if (!_autocalibration || !_regulationSegmentRead)
            {
                return;
            }

            //Сериализация в XML
            var serializer = new XmlSerializer(typeof(RegulationSegmentModel));
            // FileMode.Create replaces an existing file of the same name.
            using (Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                serializer.Serialize(stream, Frame);
            }
        }

        private DateTime _starDate;
        private volatile bool _regulationSegmentRead;
        private volatile bool _autocalibration;
        private RegulationSegmentModel _model;

        /// <summary>
        /// Polls until both flags are set. The timeout is ResponseTimeout with a floor of 2000 ms,
        /// so 500 becomes 2000 and 5000 stays 5000. Each handler resets _starDate when it receives
        /// data, so the countdown starts again after every response rather than running from the
        /// first request.
        /// </summary>
        void Wait()
        {
            _starDate = DateTime.Now;
            uint ten = CommunicationManager.Current.ResponseTimeout;
            if (ten < 2000)
            {
                ten = 2000;
            }

            while (!_autocalibration || !_regulationSegmentRead)
            {
                if (DateTime.Now.Subtract(_starDate).TotalMilliseconds > ten) //Таймаут
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"), LanguageManager.String("Warning"));
                    return;
                }

                // Sleeping for SendingInterval between checks keeps the loop from spinning.
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            }
        }

        private void TemperatureCalibrationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // On an error code the flag is not set, so Wait keeps polling until the timeout and
            // then shows its own alert after this message.
            if (responseEventArgs.ErrorCode != ErrorCodes.NoError)
            {
                DialogManager.Current.OnShowMessage(LanguageManager.String(responseEventArgs.ErrorCode), LanguageManager.String("Warning")); return;
            }

            _starDate = DateTime.Now;
            if (responseEventArgs is RegulationSegmentReadEventArgs eventArgs)
            {
                var hts = new List<Models.FrameEditModels.KeyValuePair<int, uint>>();
                var lts = new List<Models.FrameEditModels.KeyValuePair<int, uint>>();

                // Keys start at 1, so three readings a, b, c become the pairs (1,a), (2,b), (3,c).
                int index = 1;
                foreach (uint value in eventArgs.Th)
                {
                    hts.Add(new Models.FrameEditModels.KeyValuePair<int, uint>(index, value));
                    index++;
                }

                index = 1;
                foreach (uint value in eventArgs.Tl)
                {
                    lts.Add(new Models.FrameEditModels.KeyValuePair<int, uint>(index, value));
                    index++;
                }

                Frame.FlowTransducerHigherTemperature = hts.ToArray();
                Frame.FlowTransducerLowerTemperature = lts.ToArray();
                // The flag is set only after both arrays are assigned, so Wait cannot see the flag
                // before Frame holds the data.
                _regulationSegmentRead = true;
            }
        }

        private void AutocalibrationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // This handler does not check the error code, and any other type of event args leaves
            // the flag unset.
            if (responseEventArgs is AutocalibrationReadEventArgs eventArgs)
            {
                Frame.Ca = eventArgs.Ca;
                Frame.Cb = eventArgs.Cb;
                Frame.R1Adc = eventArgs.R1Adc;
                Frame.R2Adc = eventArgs.R2Adc;
                // Device fields map to the model as follows: low to Ref1, Return and TlAdcReturn;
                // high to Ref2, Supply and TlAdcSupply.
                Frame.Ref1 = eventArgs.RefL;
                Frame.Ref2 = eventArgs.RefH;
                Frame.ThReturn = eventArgs.Tl;
                Frame.ThSupply = eventArgs.Th;
                Frame.TlAdcReturn = eventArgs.TlAdc;
                Frame.TlAdcSupply = eventArgs.ThAdc;
                Frame.R1Adc = eventArgs.R1Adc;
                Frame.R2Adc = eventArgs.R2Adc;

                _autocalibration = true;
                // This resets the timeout window in Wait, the same way the regulation segment
                // handler does.
                _starDate = DateTime.Now;
            }
        }

        private void TemperatureCalibrationViewModel_Completed(ResponseEventArgs obj)
        {
            // The autocalibration write is started only after the regulation segment write
            // succeeds, so a failure stops the chain at the first step.
            if (obj.ErrorCode == ErrorCodes.NoError)
            {
                HeatMeterManager.Current.SerAutocalibrationModel(_model).Completed += TemperatureCalibrationViewModel_Completed1;
            }
            else
            {
                DialogManager.Current.OnShowMessage(LanguageManager.String(obj.ErrorCode), LanguageManager.String("Warning"));
            }
        }

        /// <summary>
        /// This is the last step of the load chain, and it shows either a success message or the
        /// localized error.
        /// </summary>
        private void TemperatureCalibrationViewModel_Completed1(ResponseEventArgs obj)
        {
            if (obj.ErrorCode == ErrorCodes.NoError)
            {
                DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.String("Message_SucessTitleMessage"));
            }
            else
            {
                DialogManager.Current.OnShowMessage(LanguageManager.String(obj.ErrorCode), LanguageManager.String("Warning"));
            }
        }
        private void ValidateSavePath(string path)
        {
            // A path made only of whitespace is rejected as empty. A null path is not handled
            // here, but callers test for an empty path first.
            if (string.IsNullOrEmpty(path.Trim()))
            {
                throw new ArgumentNullException(LanguageManager.Current.GetString("Exception_PathEmpty", false));
            }

            // The extension test ignores case, so ".XML" is accepted.
            if (!path.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException(LanguageManager.Current.GetString("Exception_BadFileExtension", false));
            }

            // GetFullPath throws for a malformed path, and OnAcceptCommand shows that exception as
            // an alert.
            string fullPath = Path.GetFullPath(path);
        }

        /// <summary>
        /// Runs the same checks as ValidateSavePath and also requires the file to exist.
        /// </summary>
        private void ValidateOpenPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath.Trim()))
            {
                throw new ArgumentNullException(LanguageManager.Current.GetString("Exception_PathEmpty", false));
            }

            if (!filePath.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException(LanguageManager.Current.GetString("Exception_BadFileExtension", false));
            }

            string path = Path.GetFullPath(filePath);

            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"File: \"{path}\" not found");
            }
        }

        protected override void OnAcceptCommand()
        {
            string filePath = string.Empty;
            // Runs on a separate thread because Wait sleeps and polls, which would otherwise
            // freeze the UI.
            Thread thread = new Thread(() =>
            {
                try
                {
                    if (GetConfiguration)
                    {
                        // Dialogs must open on the UI thread. Dispatcher.Invoke is synchronous, so
                        // the check below sees whatever path the callback stored, and an empty
                        // path skips the work.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // The file name uses the serial number, or FactoryNumber when the
                            // serial is 0 or no device is available; for example, serial 0 and
                            // factory 1234 give "#1234 TemperatureCalibration_<stamp>.xml", with
                            // dots, colons, spaces, dashes and slashes removed from the timestamp.
                            DialogManager.Current.OnSaveFileDialog("xml", $"#{((HeatMeterManager.Current?.Device?.SerialNumber ?? 0) == 0 ? HeatMeterManager.Current?.Device?.FactoryNumber : HeatMeterManager.Current.Device.SerialNumber)} TemperatureCalibration_{DateTime.Now.ToString().Replace(".", "").Replace(":", "").Replace(" ", "").Replace("-", "").Replace("/", "")}.xml", s => { filePath = s; });
                        });

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            ValidateSavePath(filePath);
                            SerializeData(filePath);
                        }
                    }
                    else
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            DialogManager.Current.OnOpenFileDialog("xml", s => { filePath = s; });
                        });

                        if (!string.IsNullOrEmpty(filePath))
                        {
                            ValidateOpenPath(filePath);
                            DeserializeData(filePath);
                        }
                    }
                }
                catch (XsdValidationException e)
                {
                    // Builds the alert text from the localized labels plus the line, the position
                    // and the first schema error message.
                    string message = string.Format("{0}.  \n {1} : {2}. {3} : {4} \n {5}",
                        LanguageManager.Current.GetString("Label_XdsValidationMessage", false),
                        LanguageManager.Current.GetString("Label_LineNumber", false),
                        e.LineNumber,
                        LanguageManager.Current.GetString("Label_PositionNumber", false),
                        e.LinePosition,
                        e.Message);
                    DialogManager.Current.OnShowAlert(message, LanguageManager.Current.GetString("Exception_ErrorTitle", false));
                }
                catch (Exception ex)
                {
                    // An exception whose message equals the localized Exception_Read text,
                    // ignoring case, is not shown; every other message is.
                    if (!string.Equals(ex.Message, LanguageManager.Current.GetString("Exception_Read", false), StringComparison.OrdinalIgnoreCase))
                    {
                        DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle", false));
                    }
                }
            });

            thread.Start();
        }

        protected override void OnCancelCommand()
        {
        }

        /// <summary>
        /// Supplies a fresh, empty model instance.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new RegulationSegmentModel();
        }

        /// <summary>
        /// Unsubscribes from the shared services so they stop calling into this view model after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.RegulationSegmentService.ReadParameter -= TemperatureCalibrationService_ReadParameter;
            HeatMeterManager.Current.AutocalibrationService.ReadParameter -= AutocalibrationService_ReadParameter;
            base.Cleanup();
        }
    }
}
