namespace AT.Protocols.Pt012018.Commands.Responses
{
	/// <summary>
	/// Представляет ответ на запись заводского номера.
	/// </summary>
	public class FactoryNumberWrite : ResponseBase
	{
		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryNumberWrite.
		/// </summary>
		public FactoryNumberWrite() : base(CommandCodes.FactoryNumberWrite) { }

		/// <summary>
		/// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.FactoryNumberWrite
		/// на основании массива закодированных данных.
		/// </summary>
		/// <param name="data">Массив закодированных данных.</param>
		public FactoryNumberWrite(byte[] data) : base(data, CommandCodes.FactoryNumberWrite) { }

		public FactoryNumberWrite(ErrorCodes errorCode) : base(errorCode, CommandCodes.FactoryNumberWrite) { }
	}
}
