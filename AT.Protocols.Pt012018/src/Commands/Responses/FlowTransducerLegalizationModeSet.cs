namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запрос уст-ки режима легализации преобразователя расхода.
	/// </summary>
	public class FlowTransducerLegalizationModeSet : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса 
		/// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerLegalizationModeSet.
		/// </summary>
		public FlowTransducerLegalizationModeSet() : base(CommandCodes.FlowTransducerLegalizationModeSet) { }

		/// <summary>
		/// Инициализирует экземпляр класса 
		/// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerLegalizationModeSet
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public FlowTransducerLegalizationModeSet(byte[] data) 
			: base(data, CommandCodes.FlowTransducerLegalizationModeSet) { }

		/// <summary>
		/// Инициализирует экземпляр класса 
		/// AT.Protocols.Pt012018.Commands.Responses.FlowTransducerLegalizationModeSet
		/// определённым кодом ошибки.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		public FlowTransducerLegalizationModeSet(ErrorCodes errorCode) 
			: base(errorCode, CommandCodes.FlowTransducerLegalizationModeSet) { }
	}
}
