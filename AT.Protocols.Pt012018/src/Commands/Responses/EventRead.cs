/*
 * Holds the answer to an event state request as nineteen event objects, and converts them to and
 * from one fixed block of bytes. The value constructor stores the events and then calls
 * EncodeContent. The byte-array constructor goes through the base class, and OnDecode rebuilds
 * each event from consecutive offsets. OnEncode writes the same events, in the same order, into a
 * new 214-byte buffer. The order in OnDecode and OnEncode is the wire layout, so adding, removing
 * or reordering an event in one method means making the same change in the other.
 */
using AT.Protocols.Pt012018.Data.Events;
using System;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Представляет ответ на запрос состояния событий.
    /// </summary>
    public class EventRead : ResponseBase
    {
        /// <summary>
        /// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventRead.
        /// </summary>
        public EventRead() : base(CommandCodes.EventRead) { }

        /// <summary>
        /// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventRead
        /// определённым кодом ошибки.
        /// </summary>
        /// <param name="errorCode">Код ошибки.</param>
        public EventRead(ErrorCodes errorCode) : base(errorCode, CommandCodes.EventRead) { }

        /// <summary>
        /// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventRead
        /// на основании массива закодированных данных.
        /// </summary>
        /// <param name="data">Массив закодированных данных.</param>
        public EventRead(byte[] data) : base(data, CommandCodes.EventRead) { }

        /// <summary>
        /// Инициализирует экземпляр класса AT.Protocols.Pt012018.Commands.Responses.EventRead
        /// заданными событиями.
        /// </summary>
        /// <param name="minimumFlowEvent">Геркон расхода (минимальный расход более 10 минут).</param>
        /// <param name="flowMeterDamagedEvent">Повреждение преобразователя расхода.</param>
        /// <param name="returnTemperatureErrorEvent">Обрыв/замыкание датчика t2 на обратном трубопроводе.</param>
        /// <param name="supplyTemperatureErrorEvent">Обрыв/замыкание датчика t1 на подающем трубопроводе.</param>
        /// <param name="temperatureDifferenceErrorEvent">Дельта t(2-1) ниже минимальной.</param>
        /// <param name="maximumFlowEvent">Геркон расхода (максимальный расход более 10 минут).</param>
        /// <param name="memoryDamagedEvent">Повреждение памяти.</param>
        /// <param name="lowBatteryVoltageEvent">Низкое напряжение батареи.</param>
        /// <param name="dayQpOverflowEvent">Переполнение Qp суточное.</param>
        /// <param name="yearQpOverflowEvent">Переполнение Qp годовое.</param>
        /// <param name="tooLowTemperatureDifferenceEvent">Дельта t(2-1) очень низкая.</param>
        /// <param name="crcErrorEvent">Ошибка в блоке заводских данных.</param>
        /// <param name="flashCrcErrorEvent">Ошибка бэкапа EEPROM при старте прибора.</param>
        /// <param name="criticalBatteryVoltageEvent">Критическое напряжения батареи.</param>
        /// <param name="processorTemperatureExceededEvent">Температура процессора прведена определённый диапазон.</param>
        /// <param name="uartLimitExceededEvent">Превышено количество принимаемых байт за определённое время.</param>
        /// <param name="measurementTrackErrorEvent">Ошибка слежения за температурой в катушке преобразователя
        /// расхода.</param>
        /// <param name="coilDamagedEvent">Повреждена катушка.</param>
        /// <param name="reverseFlowEvent">Обратное направление потока.</param>
        public EventRead(
            MinimumFlowEvent minimumFlowEvent,
            FlowMeterDamagedEvent flowMeterDamagedEvent,
            ReturnTemperatureErrorEvent returnTemperatureErrorEvent,
            SupplyTemperatureErrorEvent supplyTemperatureErrorEvent,
            TemperatureDifferenceErrorEvent temperatureDifferenceErrorEvent,
            MaximumFlowEvent maximumFlowEvent,
            MemoryDamagedEvent memoryDamagedEvent,
            LowBatteryVoltageEvent lowBatteryVoltageEvent,
            DayQpOverflowEvent dayQpOverflowEvent,
            YearQpOverflowEvent yearQpOverflowEvent,
            TooLowTemperatureDifferenceEvent tooLowTemperatureDifferenceEvent,
            CrcErrorEvent crcErrorEvent,
            FlashCrcErrorEvent flashCrcErrorEvent,
            CriticalBatteryVoltageEvent criticalBatteryVoltageEvent,
            ProcessorTemperatureExceededEvent processorTemperatureExceededEvent,
            UartLimitExceededEvent uartLimitExceededEvent,
            MeasurementTrackErrorEvent measurementTrackErrorEvent,
            CoilDamagedEvent coilDamagedEvent,
            ReverseFlowEvent reverseFlowEvent
            ) : base(CommandCodes.EventRead)
        {
            // Every property is assigned before EncodeContent runs, because OnEncode below reads
            // all nineteen of them and would fail on any that is still null.
            this.MinimumFlowEvent = minimumFlowEvent;
            this.FlowMeterDamagedEvent = flowMeterDamagedEvent;
            this.ReturnTemperatureErrorEvent = returnTemperatureErrorEvent;
            this.SupplyTemperatureErrorEvent = supplyTemperatureErrorEvent;
            this.TemperatureDifferenceErrorEvent = temperatureDifferenceErrorEvent;
            this.MaximumFlowEvent = maximumFlowEvent;
            this.MemoryDamagedEvent = memoryDamagedEvent;
            this.LowBatteryVoltageEvent = lowBatteryVoltageEvent;
            // The two Qp overflow events sit between the battery events, so the assignment order
            // follows the parameter list and not any grouping by topic.
            this.DayQpOverflowEvent = dayQpOverflowEvent;
            this.YearQpOverflowEvent = yearQpOverflowEvent;
            this.TooLowTemperatureDifferenceEvent = tooLowTemperatureDifferenceEvent;
            this.CrcErrorEvent = crcErrorEvent;
            this.FlashCrcErrorEvent = flashCrcErrorEvent;
            this.CriticalBatteryVoltageEvent = criticalBatteryVoltageEvent;
            this.ProcessorTemperatureExceededEvent = processorTemperatureExceededEvent;
            this.UartLimitExceededEvent = uartLimitExceededEvent;
            this.MeasurementTrackErrorEvent = measurementTrackErrorEvent;
            this.CoilDamagedEvent = coilDamagedEvent;
            this.ReverseFlowEvent = reverseFlowEvent;

            // The encoding is built once, from the values just assigned, and the properties have
            // private setters. The stored bytes can therefore only drift from the properties if a
            // later decode changes them.
            this.EncodeContent();
        }

        /// <summary>
        /// Получает геркон расхода (минимальный расход более 10 минут).
        /// </summary>
        public MinimumFlowEvent MinimumFlowEvent { get; private set; }
        /// <summary>
        /// Получает повреждение преобразователя расхода.
        /// </summary>
        public FlowMeterDamagedEvent FlowMeterDamagedEvent { get; private set; }
        /// <summary>
        /// Получает обрыв/замыкание датчика t2 на обратном трубопроводе.
        /// </summary>
        public ReturnTemperatureErrorEvent ReturnTemperatureErrorEvent { get; private set; }
        /// <summary>
        /// Получает обрыв/замыкание датчика t1 на подающем трубопроводе.
        /// </summary>
        public SupplyTemperatureErrorEvent SupplyTemperatureErrorEvent { get; private set; }
        /// <summary>
        /// Получает дельта t(2-1) ниже минимальной.
        /// </summary>
        public TemperatureDifferenceErrorEvent TemperatureDifferenceErrorEvent { get; private set; }
        /// <summary>
        /// Получает геркон расхода (максимальный расход более 10 минут).
        /// </summary>
        public MaximumFlowEvent MaximumFlowEvent { get; private set; }
        /// <summary>
        /// Получает повреждение памяти.
        /// </summary>
        public MemoryDamagedEvent MemoryDamagedEvent { get; private set; }
        /// <summary>
        /// Получает низкое напряжение батареи.
        /// </summary>
        public LowBatteryVoltageEvent LowBatteryVoltageEvent { get; private set; }
        /// <summary>
        /// Получает переполнение Qp суточное.
        /// </summary>
        public DayQpOverflowEvent DayQpOverflowEvent { get; private set; }
        /// <summary>
        /// Получает переполнение Qp годовое.
        /// </summary>
        public YearQpOverflowEvent YearQpOverflowEvent { get; private set; }
        /// <summary>
        /// Получает дельта t(2-1) очень низкая.
        /// </summary>
        public TooLowTemperatureDifferenceEvent TooLowTemperatureDifferenceEvent { get; private set; }
        /// <summary>
        /// Получает ошибка в блоке заводских данных.
        /// </summary>
        public CrcErrorEvent CrcErrorEvent { get; private set; }
        /// <summary>
        /// Получает ошибка бэкапа EEPROM при старте прибора.
        /// </summary>
        public FlashCrcErrorEvent FlashCrcErrorEvent { get; private set; }
        /// <summary>
        /// Получает критическое напряжения батареи.
        /// </summary>
        public CriticalBatteryVoltageEvent CriticalBatteryVoltageEvent { get; private set; }
        /// <summary>
        /// Получает температура процессора прведена определённый диапазон.
        /// </summary>
        public ProcessorTemperatureExceededEvent ProcessorTemperatureExceededEvent { get; private set; }
        /// <summary>
        /// Получает превышено количество принимаемых байт за определённое время.
        /// </summary>
        public UartLimitExceededEvent UartLimitExceededEvent { get; private set; }
        /// <summary>
        /// Получает ошибка слежения за температурой в катушке преобразователя расхода.
        /// </summary>
        public MeasurementTrackErrorEvent MeasurementTrackErrorEvent { get; private set; }
        /// <summary>
        /// Получает повреждена катушка.
        /// </summary>
        public CoilDamagedEvent CoilDamagedEvent { get; private set; }
        /// <summary>
        /// Получает обратное направление потока.
        /// </summary>
        public ReverseFlowEvent ReverseFlowEvent { get; private set; }

        /// <summary>
        /// Rebuilds all nineteen properties from one payload by walking it with a running offset.
        /// Each event is created empty and reached through IInternalEvent for Decode and Length.
        /// The cursor then moves forward by that event's own Length, and the object is cast back to
        /// its concrete type for the property. The method returns null, so the decoded result lives
        /// only in the properties.
        /// </summary>
        protected override object OnDecode(byte[] encodedData)
        {
            // A null payload is rejected before any length test, so the caller gets
            // ArgumentNullException instead of a NullReferenceException from encodedData.Length.
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");
            // 214 is the same size that OnEncode allocates. Any shorter array is rejected here
            // whatever its status, because this method never hands short error payloads to
            // base.OnDecode. Bytes past what the events consume are not read.
            if (encodedData.Length < 214)
                throw new ArgumentOutOfRangeException("encodedData");

            // Заполняем свойства.
            int offset = 0;
            // The pattern below repeats for each event: decode at the current offset, then add the
            // Length. For example, if this first event reports a Length of 4, the next event
            // decodes starting at byte 4, and a wrong Length in any event shifts every event after
            // it.
            var minimumFlowEvent = new MinimumFlowEvent() as IInternalEvent;
            minimumFlowEvent.Decode(encodedData, offset);
            offset += minimumFlowEvent.Length;
            // The cast back to the concrete type succeeds because the object was created as
            // MinimumFlowEvent just above, and the as conversion only changed the static type.
            this.MinimumFlowEvent = (MinimumFlowEvent)minimumFlowEvent;

            var flowMeterDamagedEvent = new FlowMeterDamagedEvent() as IInternalEvent;
            flowMeterDamagedEvent.Decode(encodedData, offset);
            offset += flowMeterDamagedEvent.Length;
            this.FlowMeterDamagedEvent = (FlowMeterDamagedEvent)flowMeterDamagedEvent;

            // In the layout, the return-pipe (t2) sensor event comes before the supply-pipe (t1)
            // event, and OnEncode keeps the same order.
            var returnTemperatureErrorEvent = new ReturnTemperatureErrorEvent() as IInternalEvent;
            returnTemperatureErrorEvent.Decode(encodedData, offset);
            offset += returnTemperatureErrorEvent.Length;
            this.ReturnTemperatureErrorEvent = (ReturnTemperatureErrorEvent)returnTemperatureErrorEvent;

            var supplyTemperatureErrorEvent = new SupplyTemperatureErrorEvent() as IInternalEvent;
            supplyTemperatureErrorEvent.Decode(encodedData, offset);
            offset += supplyTemperatureErrorEvent.Length;
            this.SupplyTemperatureErrorEvent = (SupplyTemperatureErrorEvent)supplyTemperatureErrorEvent;

            var temperatureDifferenceErrorEvent = new TemperatureDifferenceErrorEvent() as IInternalEvent;
            temperatureDifferenceErrorEvent.Decode(encodedData, offset);
            offset += temperatureDifferenceErrorEvent.Length;
            this.TemperatureDifferenceErrorEvent = (TemperatureDifferenceErrorEvent)temperatureDifferenceErrorEvent;

            // The maximum-flow event is sixth, not next to the minimum-flow event at offset zero,
            // so its offset is the sum of the five lengths before it.
            var maximumFlowEvent = new MaximumFlowEvent() as IInternalEvent;
            maximumFlowEvent.Decode(encodedData, offset);
            offset += maximumFlowEvent.Length;
            this.MaximumFlowEvent = (MaximumFlowEvent)maximumFlowEvent;

            var memoryDamagedEvent = new MemoryDamagedEvent() as IInternalEvent;
            memoryDamagedEvent.Decode(encodedData, offset);
            offset += memoryDamagedEvent.Length;
            this.MemoryDamagedEvent = (MemoryDamagedEvent)memoryDamagedEvent;

            var lowBatteryVoltageEvent = new LowBatteryVoltageEvent() as IInternalEvent;
            lowBatteryVoltageEvent.Decode(encodedData, offset);
            offset += lowBatteryVoltageEvent.Length;
            this.LowBatteryVoltageEvent = (LowBatteryVoltageEvent)lowBatteryVoltageEvent;

            var dayQpOverflowEvent = new DayQpOverflowEvent() as IInternalEvent;
            dayQpOverflowEvent.Decode(encodedData, offset);
            offset += dayQpOverflowEvent.Length;
            this.DayQpOverflowEvent = (DayQpOverflowEvent)dayQpOverflowEvent;

            var yearQpOverflowEvent = new YearQpOverflowEvent() as IInternalEvent;
            yearQpOverflowEvent.Decode(encodedData, offset);
            offset += yearQpOverflowEvent.Length;
            this.YearQpOverflowEvent = (YearQpOverflowEvent)yearQpOverflowEvent;

            // The too-low temperature difference event is a separate entry from the temperature
            // difference event decoded earlier, and each takes its own slot.
            var tooLowTemperatureDifferenceEvent = new TooLowTemperatureDifferenceEvent() as IInternalEvent;
            tooLowTemperatureDifferenceEvent.Decode(encodedData, offset);
            offset += tooLowTemperatureDifferenceEvent.Length;
            this.TooLowTemperatureDifferenceEvent = (TooLowTemperatureDifferenceEvent)tooLowTemperatureDifferenceEvent;

            var crcErrorEvent = new CrcErrorEvent() as IInternalEvent;
            crcErrorEvent.Decode(encodedData, offset);
            offset += crcErrorEvent.Length;
            this.CrcErrorEvent = (CrcErrorEvent)crcErrorEvent;

            var flashCrcErrorEvent = new FlashCrcErrorEvent() as IInternalEvent;
            flashCrcErrorEvent.Decode(encodedData, offset);
            offset += flashCrcErrorEvent.Length;
            this.FlashCrcErrorEvent = (FlashCrcErrorEvent)flashCrcErrorEvent;

            var criticalBatteryVoltageEvent = new CriticalBatteryVoltageEvent() as IInternalEvent;
            criticalBatteryVoltageEvent.Decode(encodedData, offset);
            offset += criticalBatteryVoltageEvent.Length;
            this.CriticalBatteryVoltageEvent = (CriticalBatteryVoltageEvent)criticalBatteryVoltageEvent;

            // From this point on, each event's offset depends on all fourteen preceding lengths,
            // so a mistake earlier in the sequence shows up here as misread data, not as an
            // exception.
            var processorTemperatureExceededEvent = new ProcessorTemperatureExceededEvent() as IInternalEvent;
            processorTemperatureExceededEvent.Decode(encodedData, offset);
            offset += processorTemperatureExceededEvent.Length;
            this.ProcessorTemperatureExceededEvent = (ProcessorTemperatureExceededEvent)processorTemperatureExceededEvent;

            var uartLimitExceededEvent = new UartLimitExceededEvent() as IInternalEvent;
            uartLimitExceededEvent.Decode(encodedData, offset);
            offset += uartLimitExceededEvent.Length;
            this.UartLimitExceededEvent = (UartLimitExceededEvent)uartLimitExceededEvent;

            var measurementTrackErrorEvent = new MeasurementTrackErrorEvent() as IInternalEvent;
            measurementTrackErrorEvent.Decode(encodedData, offset);
            offset += measurementTrackErrorEvent.Length;
            this.MeasurementTrackErrorEvent = (MeasurementTrackErrorEvent)measurementTrackErrorEvent;

            var coilDamagedEvent = new CoilDamagedEvent() as IInternalEvent;
            coilDamagedEvent.Decode(encodedData, offset);
            offset += coilDamagedEvent.Length;
            this.CoilDamagedEvent = (CoilDamagedEvent)coilDamagedEvent;

            // This is the last event in the block, so the offset is not advanced after it because
            // nothing else is read.
            var reverseFlowEvent = new ReverseFlowEvent() as IInternalEvent;
            reverseFlowEvent.Decode(encodedData, offset);
            this.ReverseFlowEvent = (ReverseFlowEvent)reverseFlowEvent;

            // Null is returned on purpose, because every decoded value has already been written to
            // this instance's properties.
            return null;
        }

        /// <summary>
        /// Serialises the nineteen events into a 214-byte array, in the exact order OnDecode reads
        /// them. Each event writes itself at the running offset through IInternalEvent.Encode, and
        /// the offset then grows by that event's Length.
        /// </summary>
        protected override byte[] OnEncode(object value)
        {
            // A response that carries an error code has no event block, so its encoding is left to
            // the base class and none of the event properties is touched.
            if (this.StatusCode != ErrorCodes.Success)
                return base.OnEncode(value);

            // Создаём массив.
            var encodedData = new byte[214];
            // The writing order here must stay identical to OnDecode, because the two methods
            // share no table of offsets and each works out positions only from the event lengths.
            int offset = 0;
            // The as conversion keeps null, so a null MinimumFlowEvent would fail on the Encode
            // call. A successful response therefore needs every property to be set, as the value
            // constructor and OnDecode both do.
            var minimumFlowEvent = MinimumFlowEvent as IInternalEvent;
            minimumFlowEvent.Encode(encodedData, offset);
            offset += minimumFlowEvent.Length;

            var flowMeterDamagedEvent = FlowMeterDamagedEvent as IInternalEvent;
            flowMeterDamagedEvent.Encode(encodedData, offset);
            offset += flowMeterDamagedEvent.Length;

            var returnTemperatureErrorEvent = ReturnTemperatureErrorEvent as IInternalEvent;
            returnTemperatureErrorEvent.Encode(encodedData, offset);
            offset += returnTemperatureErrorEvent.Length;

            var supplyTemperatureErrorEvent = SupplyTemperatureErrorEvent as IInternalEvent;
            supplyTemperatureErrorEvent.Encode(encodedData, offset);
            offset += supplyTemperatureErrorEvent.Length;

            var temperatureDifferenceErrorEvent = TemperatureDifferenceErrorEvent as IInternalEvent;
            temperatureDifferenceErrorEvent.Encode(encodedData, offset);
            offset += temperatureDifferenceErrorEvent.Length;

            // MaximumFlowEvent is written after TemperatureDifferenceErrorEvent, as the sixth
            // entry, to match its position in OnDecode.
            var maximumFlowEvent = MaximumFlowEvent as IInternalEvent;
            maximumFlowEvent.Encode(encodedData, offset);
            offset += maximumFlowEvent.Length;

            var memoryDamagedEvent = MemoryDamagedEvent as IInternalEvent;
            memoryDamagedEvent.Encode(encodedData, offset);
            offset += memoryDamagedEvent.Length;

            var lowBatteryVoltageEvent = LowBatteryVoltageEvent as IInternalEvent;
            lowBatteryVoltageEvent.Encode(encodedData, offset);
            offset += lowBatteryVoltageEvent.Length;

            var dayQpOverflowEvent = DayQpOverflowEvent as IInternalEvent;
            dayQpOverflowEvent.Encode(encodedData, offset);
            offset += dayQpOverflowEvent.Length;

            var yearQpOverflowEvent = YearQpOverflowEvent as IInternalEvent;
            yearQpOverflowEvent.Encode(encodedData, offset);
            offset += yearQpOverflowEvent.Length;

            var tooLowTemperatureDifferenceEvent = TooLowTemperatureDifferenceEvent as IInternalEvent;
            tooLowTemperatureDifferenceEvent.Encode(encodedData, offset);
            offset += tooLowTemperatureDifferenceEvent.Length;

            var crcErrorEvent = CrcErrorEvent as IInternalEvent;
            crcErrorEvent.Encode(encodedData, offset);
            offset += crcErrorEvent.Length;

            var flashCrcErrorEvent = FlashCrcErrorEvent as IInternalEvent;
            flashCrcErrorEvent.Encode(encodedData, offset);
            offset += flashCrcErrorEvent.Length;

            // The battery events are split: LowBatteryVoltageEvent is eighth and
            // CriticalBatteryVoltageEvent is fourteenth, each in its own slot.
            var criticalBatteryVoltageEvent = CriticalBatteryVoltageEvent as IInternalEvent;
            criticalBatteryVoltageEvent.Encode(encodedData, offset);
            offset += criticalBatteryVoltageEvent.Length;

            var processorTemperatureExceededEvent = ProcessorTemperatureExceededEvent as IInternalEvent;
            processorTemperatureExceededEvent.Encode(encodedData, offset);
            offset += processorTemperatureExceededEvent.Length;

            var uartLimitExceededEvent = UartLimitExceededEvent as IInternalEvent;
            uartLimitExceededEvent.Encode(encodedData, offset);
            offset += uartLimitExceededEvent.Length;

            var measurementTrackErrorEvent = MeasurementTrackErrorEvent as IInternalEvent;
            measurementTrackErrorEvent.Encode(encodedData, offset);
            offset += measurementTrackErrorEvent.Length;

            var coilDamagedEvent = CoilDamagedEvent as IInternalEvent;
            coilDamagedEvent.Encode(encodedData, offset);
            offset += coilDamagedEvent.Length;

            // The final event is written without moving the offset, mirroring the last step of
            // OnDecode.
            var reverseFlowEvent = ReverseFlowEvent as IInternalEvent;
            reverseFlowEvent.Encode(encodedData, offset);

            // The array is always 214 bytes long. Any bytes that the summed event lengths leave
            // unused stay zero, as newly created .NET arrays are zero-filled.
            return encodedData;
        }
    }
}
