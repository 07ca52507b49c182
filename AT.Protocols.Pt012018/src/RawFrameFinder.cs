/*
 * Cuts a stream of byte blocks into frames. AddBlock queues each block, looks for a start byte
 * 0x4D or 0x53 and then for the stop byte 0x16, and raises FrameFound with the bytes from start to
 * stop inclusive. Extract assembles those bytes even when they span several blocks. The block and
 * index positions of the start and stop persist between calls, so an incomplete frame is resumed
 * when more data arrives. After each pass, blocks before the current start are removed, and bytes
 * outside any start-to-stop span are dropped.
 */
namespace AT.Protocols.Pt012018
{
    using System.Collections.Generic;
    using System.Threading;
    using AT.Core;
    using AT.Utils.Conversions;

    /// <summary>
    /// Класс находит во входном потоке данные, имеющие вид кадров модулей стека протоколов, по признакам начала
    /// и конца кадров.
    /// События:
    /// + FrameFound - Завершено обнаружение кадра
    /// </summary>
    public class RawFrameFinder : System.IDisposable
    {
        /// <summary>
        /// Очередь блоков данных
        /// </summary>
        private readonly List<byte[]> _dataBlocks = new List<byte[]>();

        /// <summary>
        /// Индекс первого байта очередного пакета
        /// </summary>
        private int _startIndex = -1;
        /// <summary>
        /// Индекс блока, в котором находится первый байт очередного пакета
        /// </summary>
        private int _startBlock = -1;
        /// <summary>
        /// Индекс последнего байта очередного пакета
        /// </summary>
        private int _stopIndex = -1;
        /// <summary>
        /// Индекс блока, в котором находится последний байт очередного пакета
        /// </summary>
        private int _stopBlock = -1;

        /// <summary>
        /// Уникальный признак того, что процессор находит кадры
        /// </summary>
        private int _isProcessing;

        #region События

        /// <summary>
        /// Raised synchronously from AddBlock, inside its lock, once for each completed frame.
        /// </summary>
        public event DataEventHandler FrameFound;

        #endregion

        #region Методы

        /// <summary>
        /// Запись данных в очередь сбора кадров
        /// </summary>
        /// <param name="block">Массив байтов данных</param>
        public void AddBlock(byte[] block)
        {
            if (block == null || block.Length == 0)
            {
                return;
            }
            lock (_dataBlocks)
            {
                _dataBlocks.Add(block);
                // Monitor locks are reentrant, so a FrameFound handler that calls AddBlock on the
                // same thread gets past the lock. This flag makes that nested call only queue its
                // block, and the running loop still reaches that block because its bounds read
                // _dataBlocks.Count.
                if (Interlocked.CompareExchange(ref _isProcessing, 1, 0) == 0)
                {
                    try
                    {
                        // A negative value means there is no scan state, so the search starts at
                        // the first byte of the first queued block.
                        if (_startIndex < 0)
                        {
                            _startIndex = 0;
                            _startBlock = 0;
                        }

                        while (_dataBlocks.Count > 0) // Цикл просмотра в поисках признака начала данных
                        {
                            // A negative stop block means no start marker is pending. Otherwise an
                            // earlier call has already found the start, and only the stop search
                            // resumes.
                            if (_stopBlock < 0)
                            {
                                // Ищем признак начала данных
                                var i = _startIndex;
                                _startIndex = -1;
                                for (; _startBlock < _dataBlocks.Count; _startBlock++, i = 0)
                                {
                                    for (; i < _dataBlocks[_startBlock].Length; i++)
                                    {
                                        if (_dataBlocks[_startBlock][i] == 0x4D || _dataBlocks[_startBlock][i] == 0x53)
                                        {
                                            _startIndex = i;
                                            break;
                                        }
                                    }
                                    if (_startIndex >= 0 && _startIndex < _dataBlocks[_startBlock].Length)
                                    {
                                        break;
                                    }
                                }
                                // No start marker was found anywhere: _startBlock now equals
                                // Count, so the cleanup below discards all queued blocks.
                                if (_startBlock >= _dataBlocks.Count)
                                {
                                    break;
                                }

                                _stopBlock = _startBlock;
                            }

                            for (; _stopBlock < _dataBlocks.Count; _stopBlock++)
                            {
                                for (var i = _startBlock == _stopBlock ? _startIndex + 1 : 0; i < _dataBlocks[_stopBlock].Length; i++)
                                {
                                    // A later start marker before any stop byte moves the frame
                                    // start to that marker. For example, the bytes 0x4D 0x01 0x53
                                    // 0x02 0x16 yield the frame 0x53 0x02 0x16.
                                    if (_dataBlocks[_stopBlock][i] == 0x4D || _dataBlocks[_stopBlock][i] == 0x53)
                                    {
                                        _startIndex = i;
                                        _startBlock = _stopBlock;
                                        continue;
                                    }
                                    if (_dataBlocks[_stopBlock][i] == 0x16)
                                    {
                                        _stopIndex = i;
                                        break;
                                    }
                                }
                                if (_stopIndex >= 0)
                                {
                                    break;
                                }
                            }
                            // The stop byte has not been seen yet, so _stopBlock stays at Count.
                            // The next AddBlock then skips the start search and looks for the stop
                            // from the first newly added block.
                            if (_stopBlock < 0 || _stopBlock >= _dataBlocks.Count || _stopIndex < 0)
                            {
                                break;
                            }

                            var frame = Extract();
                            // Positions move past the stop byte before the handler runs. The next
                            // search therefore starts after this frame, even if the handler
                            // throws.
                            _startBlock = _stopBlock;
                            _startIndex = _stopIndex + 1;
                            _stopBlock = -1;
                            _stopIndex = -1;

                            if (FrameFound != null)
                            {
                                FrameFound(this, frame);
                            }
                        }

                        // Blocks before the frame start are fully consumed, so they are removed
                        // and the indices are rebased to block 0. When the start search failed,
                        // _startBlock equals Count, so every block is removed and the positions
                        // are reset.
                        if (_startBlock >= 0 && _startBlock <= _dataBlocks.Count)
                        {
                            _dataBlocks.RemoveRange(0, _startBlock);
                            if (_stopBlock >= 0)
                            {
                                _stopBlock -= _startBlock;
                            }
                            if (_dataBlocks.Count == 0)
                            {
                                _startIndex = -1;
                                _startBlock = -1;
                            }
                            else
                            {
                                _startBlock = 0;
                            }
                        }
                    }
                    finally
                    {
                        // Reset in finally, so an exception from a handler does not stop later
                        // calls from scanning.
                        _isProcessing = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Освободить кадр из очереди блоков
        /// </summary>
        /// <returns>Кадр</returns>
        private byte[] Extract()
        {
            if (_startBlock == _stopBlock)
            {
                return _dataBlocks[_startBlock].GetSubArray(_startIndex, _stopIndex - _startIndex + 1);
            }
            else
            {
                // The length is the tail of the start block, plus every whole middle block, plus
                // the head of the stop block. With block lengths 5, 3 and 4, start index 3 and
                // stop index 1, that is 2 + 3 + 2 = 7 bytes.
                var frameLength = _dataBlocks[_startBlock].Length - _startIndex + _stopIndex + 1;
                for (var i = _startBlock + 1; i < _stopBlock; i++)
                {
                    frameLength += _dataBlocks[i].Length;
                }
                var framePayload = new byte[frameLength];
                System.Array.Copy(
                    _dataBlocks[_startBlock],
                    _startIndex,
                    framePayload,
                    0,
                    _dataBlocks[_startBlock].Length - _startIndex);
                var frameOffset = _dataBlocks[_startBlock].Length - _startIndex;
                for (var i = _startBlock + 1; i < _stopBlock; i++)
                {
                    System.Array.Copy(_dataBlocks[i], 0, framePayload, frameOffset, _dataBlocks[i].Length);
                    frameOffset += _dataBlocks[i].Length;
                }
                System.Array.Copy(_dataBlocks[_stopBlock], 0, framePayload, frameOffset, _stopIndex + 1);
                return framePayload;
            }
        }

        #endregion
        
        #region Члены IDisposable

        /// <summary>
        /// Освободить ресурсы
        /// </summary>
        public void Dispose()
        {
            // Returns to the no-scan state, with an empty queue and no FrameFound subscribers.
            _startIndex = -1;
            _stopIndex = -1;
            _startBlock = -1;
            _stopBlock = -1;
            _dataBlocks.Clear();
            FrameFound = null;
        }

        #endregion
    }
}
