/*
 * Reads a heat meter's metrologic parameters and its four flow transducer characteristics, and can
 * save them to an XML file, load such a file and write it back, write a chosen standard trunk, or
 * check whether the meter matches one. Enabling any of four flags and accepting starts a worker
 * thread that runs the chosen operations in a fixed order. Reads are requested through
 * HeatMeterManager and answered by event handlers that fill Frame and set completion flags. The
 * worker thread polls those flags with a timeout. Writes run as a chain of Completed callbacks:
 * the metrologic service, the metrologic model, then each characteristic in turn.
 */
using AT.Protocols.Pt012018;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using At.Application.Elf2Serwis.XsdValidator;
using Elf2.Core.EventArgs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace At.Application.Elf2Serwis.Panel.Calibration
{
    public class FlowTransducerCharacteristicsViewModel : FrameEditViewModel<FlowTransducerCharacteristicsModel>
    {
        /// <summary>
        /// Backing fields for the four operation flags that OnAcceptCommand checks. Their setters
        /// refresh the accept command's enabled state.
        /// </summary>
        private bool _getCalibrationData;
        private bool _saveCalibrationData;
        private bool _setStandardCalibration;
        private bool _checkCalibration;
        /// <summary>
        /// Text shown after a check: either the standard or the not-standard label.
        /// </summary>
        private string _checkResult;

        /// <summary>
        /// Counts every characteristics read event since the last accept, including events of other
        /// types. Used to detect the fourth answer.
        /// </summary>
        private int _readCounter;
        /// <summary>
        /// Write chain position: -1 before the first characteristic is sent, then the index of the
        /// characteristic last sent (0 to 3).
        /// </summary>
        private int _writeCounter;
        /// <summary>
        /// Completion flags set by the read event handlers and polled by Wait and
        /// WaitForOnlyMetrologicParameter.
        /// </summary>
        private bool _calibrationMetrologicServiceRead;
        private bool _flowTransducerCharacteristicsServiceRead;
        /// <summary>
        /// Buffer of characteristics received during the current read. It is copied to Frame only
        /// once four have arrived.
        /// </summary>
        private List<FlowTransducerCharacteristicElement> _characteristicses;
        /// <summary>
        /// Time of the last sign of progress. The handlers and the write chain reset it, so the
        /// wait timeouts measure time since the last response, not total time.
        /// </summary>
        private DateTime _starDate;

        /// <summary>
        /// Model sent by the write chain: either deserialized from a file or the current Frame
        /// after a standard trunk is applied.
        /// </summary>
        private FlowTransducerCharacteristicsModel _model;
        private Trunk _selectedTrunk;

        #region Constructors

        public FlowTransducerCharacteristicsViewModel()
        {
            // Removing before adding keeps each handler subscribed once, so a response is never
            // processed twice. Cleanup removes both subscriptions again.
            HeatMeterManager.Current.CalibrationMetrologicService.ReadParameter -= this.MetrologicSerwiceService_ReadParameter;
            HeatMeterManager.Current.CalibrationMetrologicService.ReadParameter += this.MetrologicSerwiceService_ReadParameter;

            HeatMeterManager.Current.FlowTransducerCharacteristicsService.ReadParameter -= this.FlowTransducerCharacteristicsService_ReadParameter;
            HeatMeterManager.Current.FlowTransducerCharacteristicsService.ReadParameter += this.FlowTransducerCharacteristicsService_ReadParameter;

            // Fixed once at construction. Both the standard trunk selection and the check compare
            // against this list.
            this.AvailableTrunks = HeatMeterManager.GetAvailableTrunk();
        }

        #endregion

        #region Properties

        public bool GetCalibrationData
        {
            get => this._getCalibrationData;

            // Returning early on an unchanged value avoids redundant change notifications. The
            // same pattern is used by every setter here.
            set
            {
                if (this._getCalibrationData == value)
                {
                    return;
                }

                this._getCalibrationData = value;
                this.AcceptCommand?.RaiseCanExecuteChanged();
                this.RaisePropertyChanged(nameof(this.GetCalibrationData));
            }
        }

        public bool SaveCalibrationData
        {
            get => this._saveCalibrationData;

            set
            {
                if (value == this._saveCalibrationData)
                {
                    return;
                }

                this._saveCalibrationData = value;
                this.AcceptCommand?.RaiseCanExecuteChanged();
                this.RaisePropertyChanged(nameof(this.SaveCalibrationData));
            }
        }

        public bool SetStandardCalibration
        {
            get => this._setStandardCalibration;

            set
            {
                if (value == this._setStandardCalibration)
                {
                    return;
                }

                this._setStandardCalibration = value;
                // Turning the standard calibration option off drops the chosen trunk. Through the
                // SelectedTrunk setter, this also refreshes whether accept is allowed.
                if (!value)
                {
                    this.SelectedTrunk = null;
                }

                this.RaisePropertyChanged(nameof(this.SetStandardCalibration));
            }
        }

        public bool CheckCalibration
        {
            get => this._checkCalibration;

            set
            {
                if (value == this._checkCalibration)
                {
                    return;
                }

                this._checkCalibration = value;
                this.AcceptCommand?.RaiseCanExecuteChanged();
                this.RaisePropertyChanged(nameof(this.CheckCalibration));
            }
        }

        public string CheckResult
        {
            get => this._checkResult;
            private set
            {
                if (value == this._checkResult)
                {
                    return;
                }

                this._checkResult = value;
                this.RaisePropertyChanged(nameof(this.CheckResult));
            }
        }

        public Trunk SelectedTrunk
        {
            get => this._selectedTrunk;

            // OnCanAcceptCommand depends on this value rather than on SetStandardCalibration, so
            // the command state is refreshed here.
            set
            {
                if (value == this._selectedTrunk)
                {
                    return;
                }

                this._selectedTrunk = value;
                this.AcceptCommand?.RaiseCanExecuteChanged();
                this.RaisePropertyChanged(nameof(this.SelectedTrunk));
            }
        }

        public Trunk[] AvailableTrunks { get; }

        #endregion

        #region Overrides

        public override string Name { get; }

        public override ParameterCloneable GetFrame() => new FlowTransducerCharacteristicsModel();

        /// <summary>
        /// Detaches the read handlers taken in the constructor before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.FlowTransducerCharacteristicsService.ReadParameter -= this.FlowTransducerCharacteristicsService_ReadParameter;
            HeatMeterManager.Current.CalibrationMetrologicService.ReadParameter -= this.MetrologicSerwiceService_ReadParameter;
            base.Cleanup();
        }

        protected override void OnAcceptCommand()
        {
            // Resets the shared read state before each run, so the counters and flags from an
            // earlier run cannot satisfy the new waits.
            this._readCounter = 0;
            this._characteristicses = new List<FlowTransducerCharacteristicElement>();

            this._calibrationMetrologicServiceRead = false;
            this._flowTransducerCharacteristicsServiceRead = false;
            this._starDate = DateTime.Now;
            // The work runs off the UI thread, because the waits block with Thread.Sleep. Dialogs
            // and property changes that touch the UI are marshalled back through the Dispatcher.
            new Thread(() =>
            {
                try
                {
                    // Fixed order: save to file, load from file and write, apply standard trunk,
                    // then check. Any exception stops the remaining steps.
                    if (this.GetCalibrationData)
                    {
                        this.TryGetData();
                    }

                    if (this.SaveCalibrationData)
                    {
                        this.TrySaveData();
                    }

                    if (this.SetStandardCalibration)
                    {
                        this.TrySetStandardCalibration();
                    }

                    if (this.CheckCalibration)
                    {
                        this.TryCheckCalibration();
                    }
                }
                catch (XsdValidationException exception)
                {
                    // Schema errors get a localized message with the line and position of the
                    // first error in the loaded file.
                    var msg = string.Format(("{0}.  \n {1} : {2}. {3} : {4} \n {5}"), LanguageManager.Current.GetString(("Label_XdsValidationMessage")),
                        LanguageManager.Current.GetString(("Label_LineNumber")), exception.LineNumber, LanguageManager.Current.GetString(("Label_PositionNumber")), exception.LinePosition, exception.Message);
                    DialogManager.Current.OnShowAlert(msg, LanguageManager.Current.GetString(("Exception_ErrorTitle")));
                }
                catch (Exception exception)
                {
                    // An exception whose message is exactly "SerialNumber!" (ignoring case) is
                    // swallowed with no alert. Every other message is shown to the user.
                    if (!string.Equals(exception.Message, "SerialNumber!", StringComparison.OrdinalIgnoreCase))
                    {
                        DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString(("Exception_ErrorTitle")));
                    }
                }
                finally
                {
                    // The manager is put back into the Waiting state however the run ends. The
                    // asynchronous write chain may still be in progress at that point.
                    HeatMeterManager.Current.State = HeatMeterManagerState.Waiting;
                }
            }).Start();
        }

        /// <summary>
        /// Accept is allowed when saving or loading is chosen, when a trunk is selected (which
        /// implies standard calibration), or when a check is chosen and there is at least one trunk
        /// to compare with.
        /// </summary>
        protected override bool OnCanAcceptCommand()
            => this.GetCalibrationData || this.SaveCalibrationData || this.SelectedTrunk != null || (this.CheckCalibration && this.AvailableTrunks.Any());

        /// <summary>
        /// Schema for files read by DeserializeData. It restricts DN to 15 or 20,
        /// DtInsensitivityThreshold to 0.1–3, CoolnessThreshold to 0–100, Unit and WorkMode to 0–2,
        /// PulseOutputType to 0–5 and Location to 0 or 1. Points may be empty because its sequence
        /// has minOccurs 0. The single quotes are swapped for double quotes at the end, so
        /// attribute values must not contain a quote themselves.
        /// </summary>
        private static string GetXsdContent()
            =>
             @"<xs:schema xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:xs='http://www.w3.org/2001/XMLSchema' attributeFormDefault='unqualified' elementFormDefault='qualified'>
  <xs:simpleType name='DoubleValue'>
      <xs:restriction base='xs:byte'>
        <xs:enumeration value='0'/>
         <xs:enumeration value='1'/>
            </xs:restriction>
       </xs:simpleType>
  <xs:simpleType name='DNValue'>
      <xs:restriction base='xs:byte'>
        <xs:enumeration value='15'/>
         <xs:enumeration value='20'/>
            </xs:restriction>
       </xs:simpleType>
       <xsd:simpleType name='MaxThreeType'>
            <xsd:restriction base='xsd:decimal'>
                <xsd:maxInclusive value='3'/>
                <xsd:minInclusive value='0.1'/>
            </xsd:restriction>
       </xsd:simpleType>
       <xsd:simpleType name='MaxHundredType'>
            <xsd:restriction base='xsd:decimal'>
                <xsd:maxInclusive value='100'/>
                <xsd:minInclusive value='0'/>
            </xsd:restriction>
      </xsd:simpleType>
           <xs:simpleType name='TrpileValue'>
           <xs:restriction base='xs:byte'>
              <xs:enumeration value='0'/>
               <xs:enumeration value='1'/>
                <xs:enumeration value='2'/>
               </xs:restriction>
              </xs:simpleType>
               <xs:simpleType name='PulseOutputType'>
                  <xs:restriction base='xs:byte'>
                     <xs:enumeration value='0'/>
                      <xs:enumeration value='1'/>
                       <xs:enumeration value ='2'/>
                        <xs:enumeration value='3'/>
                         <xs:enumeration value='4'/>
                          <xs:enumeration value ='5'/>
                         </xs:restriction>
                        </xs:simpleType>
                         <xsd:element name='FlowTransducerCharacteristicsModel'>
                            <xsd:complexType>
                               <xsd:sequence>
                                  <xsd:element name='TrunkId' type='xsd:unsignedByte'/>
                                  <xsd:element name='Qp' type='xsd:unsignedShort'/>
                                  <xsd:element name='Qs' type='xsd:unsignedShort'/>
                                  <xsd:element name='QStart' type='xsd:unsignedShort'/>
                                  <xsd:element name='MinimumFlowThreshold' type='xsd:unsignedShort'/>
                                  <xsd:element name='DtInsensitivityThreshold' type='MaxThreeType'/>
                                  <xsd:element name='CoolnessThreshold' type='MaxHundredType'/>
                                  <xsd:element name='Unit' type='TrpileValue'/>
                                  <xsd:element name='PulseOutputType' type='PulseOutputType'/>
                                  <xsd:element name='Dn' type='DNValue'/>
                                  <xsd:element name='WorkMode' type='TrpileValue'/>
                                  <xsd:element name='Location' type='DoubleValue'/>
                                  <xsd:element name='FlowTransducerCharacteristicArrey'>
                                  <xsd:complexType>
                                      <xsd:sequence>
                                         <xsd:element maxOccurs='unbounded' name='FlowTransducerCharacteristic'>
                                             <xsd:complexType>
                                                <xsd:sequence>
                                                    <xsd:element name='ClientId' type='xsd:nonNegativeInteger'/>
                                                    <xsd:element name='CharacteristicsNumber' type='xsd:unsignedByte'/>
                                                    <xsd:element name='LowerTemperature' type='xsd:byte'/>
                                                    <xsd:element name='HigherTemperature' type='xsd:byte'/>
                                                       <xsd:element name='Points'>
                                                            <xsd:complexType>
                                                                <xsd:sequence minOccurs='0'>
                                                                     <xsd:element maxOccurs='unbounded' name='CharacteristicPoint'>
                                                                          <xsd:complexType>
                                                                            <xsd:sequence>
                                                                               <xsd:element name='Rev' type='xsd:decimal'/>
                                                                               <xsd:element name='Volume' type='xsd:decimal'/>
                                                                             </xsd:sequence>
                                                                           </xsd:complexType>
                                                                       </xsd:element>
                                                                   </xsd:sequence>
                                                                </xsd:complexType>
                                                             </xsd:element>
                                                         </xsd:sequence>
                                                       </xsd:complexType>
                                                    </xsd:element>
                                                  </xsd:sequence>
                                                </xsd:complexType>
                                              </xsd:element>
                                            </xsd:sequence>
                                         </xsd:complexType>
                                        </xsd:element>
                                       </xs:schema>"
                    .Replace("'", @"""");

        /// <summary>
        /// Loads a model from a user-chosen XML file and writes it to the meter.
        /// </summary>
        private void TrySaveData()
        {
           string filePath = string.Empty;
           // Dispatcher.Invoke is synchronous, so filePath is set by the dialog callback before
           // the next line runs. A cancelled dialog leaves it empty and nothing happens.
           System.Windows.Application.Current.Dispatcher.Invoke((() =>{ DialogManager.Current.OnOpenFileDialog(("xml"), s => { filePath = s; });}));
            if (!string.IsNullOrEmpty(filePath))
            {
                ValidateOpenPath(filePath);
                DeserializeData(filePath);
            }
        }

        /// <summary>
        /// Reads the meter, asks for a target file and writes Frame to it as XML.
        /// </summary>
        private void TryGetData()
        {
            string filePath = GetDataAndFilePath();
            if (!string.IsNullOrEmpty(filePath))
            {
                ValidateSavePath(filePath);
                this.Serialize(this.Frame, filePath);
            }
        }

        private void TryCheckCalibration()
        {
            // Requests both the metrologic and the characteristics reads. Wait(5) then returns
            // only after both handlers report completion.
            HeatMeterManager.Current.FlowTransducerCharacteristicsRead();
            this.Wait(5);
            System.Windows.Application.Current.Dispatcher.Invoke((() =>
            {
                this.CheckCalibration = false;
                // The trunk is rebuilt from the freshly read Frame. Indexes 0 to 3 are safe here
                // because the characteristics handler installs the array only once it holds four
                // elements.
                Trunk trunk = new Trunk
                {
                    Dn = this.Frame.DnByte,
                    Qp = this.Frame.Qp.Value,
                    Qs = this.Frame.Qs.Value,
                    Qstart = this.Frame.QStart.Value,
                    TrunkId = this.Frame.TrunkId,
                    FlowTransducerCharacteristicOne = this.Frame.FlowTransducerCharacteristicArray[0],
                    FlowTransducerCharacteristicTwo = this.Frame.FlowTransducerCharacteristicArray[1],
                    FlowTransducerCharacteristicThree = this.Frame.FlowTransducerCharacteristicArray[2],
                    FlowTransducerCharacteristicBack = this.Frame.FlowTransducerCharacteristicArray[3]
                };
                // Membership uses Trunk's own equality, so the result depends on how Trunk
                // compares Dn, flows, id and the four characteristics.
                bool contains = this.AvailableTrunks.Contains(trunk);
                this.CheckResult = contains ? LanguageManager.Current.GetString(("Label_StandardCalibration")) : LanguageManager.Current.GetString(("Label_NotStandardCalibration"));
            }));
        }

        /// <summary>
        /// Only the metrologic parameters are read, so fields such as Unit, WorkMode and Location
        /// keep the meter's values. The trunk fields and the characteristics then come from
        /// SelectedTrunk.
        /// </summary>
        private void TrySetStandardCalibration()
        {
            
            // Cleared so the wait below needs a new answer, not one left over from an earlier read
            // in the same run.
            this._calibrationMetrologicServiceRead = false;
            HeatMeterManager.Current.OnlyMetrologicParameterRead();
            this.WaitForOnlyMetrologicParameter();
            this.SetDataFromTrunk();
            this._model = this.Frame;
            this.SaveModel();
        }

        private void SetDataFromTrunk()
        {
            // Guards against applying a standard calibration with no trunk chosen. The exception
            // ends the worker run and its message is shown.
            if (SelectedTrunk == null)
            {
                throw new ArgumentNullException(nameof(SelectedTrunk));
            }
            Frame.DnByte = SelectedTrunk.Dn;
            Frame.Qp = SelectedTrunk.Qp;
            Frame.Qs = SelectedTrunk.Qs;
            Frame.QStart = SelectedTrunk.Qstart;
            // The trunk id is narrowed to ushort for the frame.
            Frame.TrunkId = (ushort)SelectedTrunk.TrunkId;
            // Array order is One, Two, Three, Back. TryCheckCalibration reads the characteristics
            // back in the same order, and the write chain sends them in this order.
            Frame.FlowTransducerCharacteristicArray = new[]
            {
                SelectedTrunk.FlowTransducerCharacteristicOne,
                SelectedTrunk.FlowTransducerCharacteristicTwo,
                SelectedTrunk.FlowTransducerCharacteristicThree,
                SelectedTrunk.FlowTransducerCharacteristicBack
            };
        }

        private void DeserializeData(string filePath)
        {
            var xDocument = XDocument.Load(filePath);

            // The whole document is validated against the schema before deserializing. Only the
            // first error is reported, as an XsdValidationException, which OnAcceptCommand formats
            // with its line and position.
            var result = XsdValidator.XsdValidator.Current.Validate(xDocument.ToString(), GetXsdContent());
            if (result.Errors.Any())
            {
                var exception = result.Errors.First();
                throw new XsdValidationException(exception.Message, exception.SourceUri, exception.LineNumber, exception.LinePosition);
            }

            using (var reader = xDocument.CreateReader())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(FlowTransducerCharacteristicsModel));
                // CanDeserialize checks that the root element matches the model type. A valid
                // schema root that the serializer still rejects falls to the else branch.
                if (xmlSerializer.CanDeserialize(reader))
                {
                    this._model = (FlowTransducerCharacteristicsModel)xmlSerializer.Deserialize(reader);
                    // Starts the asynchronous write chain. This method returns before the meter
                    // confirms anything.
                    this.SaveModel();
                }
                else
                {
                    reader.Close();
                    throw new SerializationException(LanguageManager.Current.GetString(("Label_XdsValidationMessage")));
                }
            }
        }

        /// <summary>
        /// First link of the write chain. A fresh handler is attached to each returned request's
        /// Completed event.
        /// </summary>
        private void SaveModel() => HeatMeterManager.Current.SetMetrologicSerwiceService(this._model).Completed += this.SetMetrologicSerwiceServiceCompleted;

        /// <summary>
        /// Checks a path chosen for reading: not blank, ending in .xml (case-insensitive), and
        /// pointing to an existing file after resolving to a full path.
        /// </summary>
        private static void ValidateOpenPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath.Trim()))
            {
                throw new ArgumentNullException(LanguageManager.Current.GetString(("Exception_PathEmpty")));
            }

            if (!filePath.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException(LanguageManager.Current.GetString(("Exception_BadFileExtension")));
            }

            var fullPath = Path.GetFullPath(filePath);
            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException("File: \"" + fullPath + "\" not found");
            }
        }

        /// <summary>
        /// Reads the meter, then builds a default file name and shows the save dialog on the UI
        /// thread. It returns an empty string if the dialog is cancelled.
        /// </summary>
        private string GetDataAndFilePath()
        {
            var filePath = string.Empty;
            HeatMeterManager.Current.FlowTransducerCharacteristicsRead();
            this.Wait(5);
            // Yields null when the read trunk id matches no available trunk, which leaves that
            // part of the file name empty.
            var trunkName = GetTrunkNameById(this.Frame.TrunkId);
            System.Windows.Application.Current.Dispatcher.Invoke((() =>
            {
                // The serial number is used unless it is missing or 0. In that case the factory
                // number is used instead.
                var serialNumber = HeatMeterManager.Current?.Device?.SerialNumber == null || HeatMeterManager.Current.Device.SerialNumber == 0 ? HeatMeterManager.Current?.Device?.FactoryNumber : HeatMeterManager.Current.Device.SerialNumber;
                // Dots, colons, spaces, dashes and slashes are stripped from the current culture's
                // date-time text, so the resulting digits follow that culture's format.
                var currentDateTime = DateTime.Now.ToString().Replace(@".", "").Replace(@":", "")
                    .Replace(@" ", "").Replace(@"-", "")
                    .Replace(@"/", "");
               
                DialogManager.Current.OnSaveFileDialog(("xml"), $"#{serialNumber}_{trunkName}_flowTransducerCharacteristics_{currentDateTime}",
                    s => { filePath = s; });
            }));
            return filePath;
        }

        /// <summary>
        /// Writes the model as XML. FileMode.Create replaces any existing file at the path.
        /// </summary>
        private void Serialize(FlowTransducerCharacteristicsModel frame, string filePath)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(FlowTransducerCharacteristicsModel));
                using (Stream writer = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    xmlSerializer.Serialize(writer, this.Frame);
                }
            }
            catch (Exception e)
            {
                // The exception is rethrown as a plain Exception with the same message.
                // OnAcceptCommand shows that message in an alert.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Same checks as ValidateOpenPath, except existence, since the file is about to be
        /// created.
        /// </summary>
        private static void ValidateSavePath(string path)
        {
            if (string.IsNullOrEmpty(path.Trim()))
            {
                throw new ArgumentNullException(LanguageManager.Current.GetString(("Exception_PathEmpty")));
            }

            if (!path.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException(LanguageManager.Current.GetString(("Exception_BadFileExtension")));
            }
        }

        /// <summary>
        /// Blocks the worker thread until both read flags are set, polling every 200 ms. The
        /// timeout is ResponseTimeout times unitServiceCount, at least 2000 ms. For example, a 300
        /// ms response timeout with 5 units gives 1500, which is raised to 2000. A 1000 ms timeout
        /// gives 5000.
        /// </summary>
        private void Wait(int unitServiceCount)
        {
            long timeOut = CommunicationManager.Current.ResponseTimeout * unitServiceCount;
            if (timeOut < 2000)
            {
                timeOut = 2000;
            }

            while (!this._calibrationMetrologicServiceRead || !this._flowTransducerCharacteristicsServiceRead)
            {
                // _starDate is moved forward by each response, so this fires only after a gap of
                // timeOut with no progress.
                if (DateTime.Now.Subtract(this._starDate).TotalMilliseconds > timeOut)
                {
                    throw new Exception(LanguageManager.Current.GetString(("Exception_Read")));
                }

                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Like Wait, but it needs only the metrologic flag. It restarts the clock itself and
        /// allows a single ResponseTimeout, also at least 2000 ms.
        /// </summary>
        private void WaitForOnlyMetrologicParameter()
        {
            this._starDate = DateTime.Now;
            uint timeOut = CommunicationManager.Current.ResponseTimeout;
            if (timeOut < 2000)
            {
                timeOut = 2000;
            }

            while (!this._calibrationMetrologicServiceRead)
            {
                if (DateTime.Now.Subtract(this._starDate).TotalMilliseconds > timeOut)
                {
                    throw new Exception(LanguageManager.Current.GetString(("Exception_Read")));
                }

                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// First trunk with a matching id, or null if none matches.
        /// </summary>
        private static string GetTrunkNameById(int id) => HeatMeterManager.GetAvailableTrunk().Where(trunk => trunk.TrunkId == id).Select(trunk => trunk.TrunkName).FirstOrDefault();
        #endregion

        protected override void OnCancelCommand()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// On success, starts sending the metrologic model with _writeCounter set to -1. On
        /// failure, reports the error and the chain stops.
        /// </summary>
        private void SetMetrologicSerwiceServiceCompleted(ResponseEventArgs obj)
        {
            if (obj.ErrorCode == ErrorCodes.Ok)
            {
                this._writeCounter = -1;
                HeatMeterManager.Current.SetMetrologiclaModel(this._model).Completed += this.SetMetrologiclaModelCompleted;
            }
            else
            {
                this.ServiceCompleted(obj);
            }
        }

        #region EventHandlers

        private void MetrologicSerwiceService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Any response counts as progress for the wait timeout, even one of an unexpected
            // type.
            this._starDate = DateTime.Now;
            switch (responseEventArgs)
            {
                // Only a metrologic parameters answer fills Frame and sets the completion flag.
                // Other argument types are ignored.
                case MetrologicParametersReadEventArgs readArgs:
                    {
                        this._starDate = DateTime.Now;
                        this.Frame.Unit = readArgs.Unit;
                        this.Frame.PulseOutputType = readArgs.PulseOutputType;
                        this.Frame.Dn = readArgs.Dn;
                        this.Frame.WorkMode = readArgs.WorkMode;
                        this.Frame.Location = readArgs.Location;
                        this.Frame.DtInsensitivityThreshold = readArgs.DtInsensitivityThreshold;
                        this.Frame.CoolnessThreshold = readArgs.CoolnessThreshold;
                        this.Frame.Qp = readArgs.Qp;
                        this.Frame.Qs = readArgs.Qs;
                        this.Frame.QStart = readArgs.QStart;
                        this.Frame.MinimumFlowThreshold = readArgs.MinimumFlowThreshold;
                        this.Frame.TrunkId = readArgs.TrunkId;

                        this._calibrationMetrologicServiceRead = true;
                        break;
                    }
            }
        }

        private void FlowTransducerCharacteristicsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Every event is counted, whatever its type, while only characteristic answers are
            // stored. If a non-characteristic event arrives, the count reaches 4 with fewer than 4
            // elements and the flag is never set, so Wait times out.
            this._readCounter++;
            this._starDate = DateTime.Now;
            switch (responseEventArgs)
            {
                case FlowTransducerCharacteristicsReadEventArgs readArgs:
                    {
                        List<CharacteristicPoint> points = new List<CharacteristicPoint>();
                        points = readArgs.Points.Select(point => new CharacteristicPoint(point.Rev, point.Volume)).ToList();
                        // Elements are kept in arrival order, which becomes their index in
                        // FlowTransducerCharacteristicArray.
                        var element = new FlowTransducerCharacteristicElement(readArgs.ClientId, readArgs.CharacteristicsNumber, readArgs.LowerTemperature,
                            readArgs.HigherTemperature, points.ToArray());
                        this._characteristicses.Add(element);
                        break;
                    }
            }

            // Exactly four answers complete a read. Any later answers in the same run push the
            // counter past 4 and no longer update Frame.
            if (this._readCounter == 4 && this._characteristicses.Count == 4)
            {
                this.Frame.FlowTransducerCharacteristicArray = this._characteristicses.ToArray();
                this._flowTransducerCharacteristicsServiceRead = true;
            }
        }

        /// <summary>
        /// Each successful step sends the next characteristic. Starting from -1, the counter goes
        /// 0, 1, 2, 3, so four characteristics follow the metrologic model. The completion after
        /// index 3 ends the chain with a success message.
        /// </summary>
        private void SetMetrologiclaModelCompleted(ResponseEventArgs obj)
        {
            if (obj.ErrorCode == ErrorCodes.Ok)
            {
                if (this._writeCounter < 3)
                {
                    this._writeCounter++;
                    this._starDate = DateTime.Now;
                    // Waits the configured sending interval between consecutive writes to the
                    // meter.
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    HeatMeterManager.Current.SetFlowTransducerCharacteristicsModel(this._model.FlowTransducerCharacteristicArray[this._writeCounter]).Completed += this.SetMetrologiclaModelCompleted;
                }
                else
                {
                    this.ServiceCompleted(obj);
                }
            }
            else
            {
                this.ServiceCompleted(obj);
            }
        }

        /// <summary>
        /// Shows the success message, or a warning with the localized error code text.
        /// </summary>
        private void ServiceCompleted(ResponseEventArgs obj)
        {
            if (obj.ErrorCode == ErrorCodes.Ok)
            {
                DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.String(("Message_SucessTitleMessage")));
            }
            else
            {
                DialogManager.Current.OnShowMessage(LanguageManager.String(obj.ErrorCode), LanguageManager.String(("Warning")));
            }
        }

        private void SetFlowTransducerCharacteristicsModelCompleted(ResponseEventArgs obj)
        {
            if (obj.ErrorCode != ErrorCodes.Ok)
            {
                throw new Exception(LanguageManager.String(obj.ErrorCode));
            }

            this._writeCounter++;
        }

        #endregion
    }
}
