/*
 * Encryption and decryption engine with a template method: the public Encrypt and Decrypt forward
 * their arguments unchanged to abstract hooks that a subclass implements, and add no checks of
 * their own.
 */
namespace AT.Cryptograhy
{
    public abstract class CryptoEngineBase
    {
        #region protected methods

        /// <summary>
        /// A subclass must handle null or wrongly sized data, keys and init vectors itself, because
        /// Decrypt passes them through unchecked.
        /// </summary>
        protected abstract byte[] OnDecrypt(byte[] encyptedData, byte[] key, byte[] initVector);

        protected abstract byte[] OnEncrypt(byte[] decryptedData, byte[] key, byte[] initVector);
        
        #endregion protected methods
    
        #region public methods

        public byte[] Decrypt(byte[] encyptedData, byte[] key, byte[] initVector)
        {
            return this.OnDecrypt(encyptedData, key, initVector);
        }

        public byte[] Encrypt(byte[] decryptedData, byte[] key, byte[] initVector)
        {
            return this.OnEncrypt(decryptedData, key, initVector);
        }

        #endregion public methods
    }
}
