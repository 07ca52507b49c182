/*
 * Holds a protocol parameter in two forms, a typed Value and its RawBytes, and converts between
 * them through the OnDecode and OnEncode hooks that subclasses supply. Each conversion first
 * passes null to OnExceptionEvent, resets the stored state, calls the hook, and passes any
 * exception to OnExceptionEvent instead of throwing. Callers then read Value or RawBytes
 * afterwards, and the byte and value constructors run these same paths.
 */
using System;

namespace AT.Protocols
{
    /// <summary>报文参数基类</summary>
    /// <typeparam name="TValue">数据类型</typeparam>
    public abstract class EncodedDataBase<TValue> : AT.Core.ExceptionObjectBase
    {
        /// <summary>解码</summary>
        /// <param name="dataBytes">编码后的字符数据</param>
        /// <returns>解码后数据包值</returns>
        protected abstract TValue OnDecode(byte[] dataBytes);

        /// <summary>编码</summary>
        /// <param name="value">需要编码的数据</param>
        /// <returns>编码后的字符数据</returns>
        protected abstract byte[] OnEncode(TValue value);

        /// <summary>有效值</summary>
        public TValue Value { get; private set; }

        /// <summary>原始编码数据</summary>
        public byte[] RawBytes { get; private set; }

        /// <summary>数据长度</summary>
        public int Length { get { return RawBytes == null ? 0 : RawBytes.Length; } }

        #region 构造函数

        /// <summary>构造函数</summary>
        protected EncodedDataBase() { }

        /// <summary>构造函数</summary>
        /// <param name="dataBytes">待解码字符串</param>
        protected EncodedDataBase(byte[] dataBytes)
        {
            // The OnDecode hook runs from the base constructor, so the subclass constructor body
            // has not yet run when it executes.
            DecodeRawBytes(dataBytes);
        }

        /// <summary>构造函数</summary>
        /// <param name="value">待编码数据</param>
        protected EncodedDataBase(TValue value)
        {
            EncodeContent(value);
        }
        #endregion

        /// <summary>析构函数</summary>
        ~EncodedDataBase()
        {
            Dispose(false);
        }

        /// <summary>解码</summary>
        /// <param name="dataBytes">待解码ASCII码字符</param>
        /// <returns>解码后的参数数据</returns>
        public TValue DecodeRawBytes(byte[] dataBytes)
        {
            try
            {
                OnExceptionEvent(null);
                // Value is reset and RawBytes stored before decoding, so if OnDecode throws, the
                // object keeps the input bytes with a default Value.
                Value = default(TValue);
                RawBytes = dataBytes;
                Value = OnDecode(dataBytes);
                return Value;
            }
            catch (Exception ex)
            {
                OnExceptionEvent(ex);
            }
            // Reached only after a failure, and returns the default Value set before the hook was
            // called.
            return Value;
        }

        /// <summary>编码</summary>
        /// <param name="value">待编码的参数数据</param>
        /// <returns>编码后的ASCII码字符</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public byte[] EncodeContent(TValue value)
        {
            try
            {
                OnExceptionEvent(null);
                // RawBytes is cleared first, so a failed OnEncode leaves it null while Value
                // already holds the new input, and the method returns null.
                RawBytes = null;
                Value = value;
                RawBytes = OnEncode(value);
            }
            catch (Exception ex)
            {
                OnExceptionEvent(ex);
            }

            return RawBytes;
        }

        /// <summary>编码数据</summary>
        /// <returns>返回编码后的字符数据(ASCII)</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public byte[] EncodeContent() { return EncodeContent(Value); }

        /// <summary>返回值</summary>
        /// <returns>返回值</returns>
        public override string ToString()
        {
            // A null Value, such as from a failed decode of a reference type, yields an empty
            // string instead of throwing.
            return Value == null ? string.Empty : Value.ToString();
        }

        /// <summary>释放资源</summary>
        /// <param name="disposing">释放：true；或是非托管资源释放：false</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
