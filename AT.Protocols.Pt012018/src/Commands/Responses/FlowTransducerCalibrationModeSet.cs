using AT.Protocols.Pt012018.Data;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Представляет ответ на запрос уст-ки режима калибровки преобразователя расхода.
    /// </summary>
    public class FlowTransducerCalibrationModeSet : ResponseBase
    {
        /// <summary>
        /// Инициализирует экземпляр класса 
        /// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCalibrationModeSet.
        /// </summary>
        public FlowTransducerCalibrationModeSet() : base(CommandCodes.FlowTransducerCalibrationModeSet) { }

        /// <summary>
        /// Инициализирует экземпляр класса 
        /// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCalibrationModeSet
        /// на основании массива закодированных данных.
        /// </summary>
        /// <param name="data">Массив закодированных данных.</param>
        public FlowTransducerCalibrationModeSet(byte[] data) 
            : base(data, CommandCodes.FlowTransducerCalibrationModeSet) { }

        /// <summary>
        /// Инициализирует экземпляр класса 
        /// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerCalibrationModeSet
        /// определённым кодом ошибки.
        /// </summary>
        /// <param name="errorCode">Код ошибки.</param>
        public FlowTransducerCalibrationModeSet(ErrorCodes errorCode) 
            : base(errorCode, CommandCodes.FlowTransducerCalibrationModeSet) { }
    }
}
