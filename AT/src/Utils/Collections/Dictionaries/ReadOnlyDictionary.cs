using System;
using System.Collections.Generic;

namespace AT.Utils.Collections.Dictionaries
{
    /// <summary>
    /// Read-only dictionary.
    /// </summary>
    /// <typeparam name="TKey">The type of the key.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// The _wrapped dicitionary
        /// </summary>
        private readonly IDictionary<TKey, TValue> _wrappedDicitionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ReadOnlyDictionary"/> class.
        /// </summary>
        /// <param name="wrappedDicitionary">The wrapped dicitionary.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ReadOnlyDictionary(IDictionary<TKey, TValue> wrappedDicitionary)
        {
            if (wrappedDicitionary == null)
            {
                throw new ArgumentNullException("wrappedDicitionary");
            }

            _wrappedDicitionary = wrappedDicitionary;
        }

        /// <summary>
        /// Gets or sets the <see cref="ReadOnlyDictionary{TKey, TValue}"/> with the specified key.
        /// </summary>
        /// <value>
        /// The <see cref="ReadOnlyDictionary{TKey, TValue}"/>.
        /// </value>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">Collection is readonly.</exception>
        public TValue this[TKey key]
        {
            get
            {
                return _wrappedDicitionary[key];
            }
            set
            {
                throw new NotSupportedException("Collection is readonly.");
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        public int Count
        {
            get
            {
                return (_wrappedDicitionary).Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        /// <returns>
        /// true if the <see cref="System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets an <see cref="System.Collections.Generic.ICollection`1"/> containing the keys of the <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.ICollection`1"/> containing the keys of the object that implements <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </returns>
        public ICollection<TKey> Keys
        {
            get
            {
                return _wrappedDicitionary.Keys;
            }
        }

        /// <summary>
        /// Gets an <see cref="System.Collections.Generic.ICollection`1"/> containing the values in the <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.ICollection`1"/> containing the values in the object that implements <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </returns>
        public ICollection<TValue> Values
        {
            get
            {
                return _wrappedDicitionary.Values;
            }
        }

        /// <summary>
        /// Adds an item to the <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="System.NotSupportedException">Collection is readonly</exception>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException("Collection is readonly");
        }

        /// <summary>
        /// Adds an element with the provided key and value to the <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        /// <exception cref="System.NotSupportedException">Collection is readonly</exception>
        public void Add(TKey key, TValue value)
        {
            throw new NotSupportedException("Collection is readonly");
        }

        /// <summary>
        /// Removes all items from the <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <exception cref="System.NotSupportedException">Collection is readonly</exception>
        public void Clear()
        {
            throw new NotSupportedException("Collection is readonly");
        }

        /// <summary>
        /// Determines whether the <see cref="System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="System.Collections.Generic.ICollection`1"/>.</param>
        /// <returns>
        /// true if <paramref name="item"/> is found in the <see cref="System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return (_wrappedDicitionary).Contains(item);
        }

        /// <summary>
        /// Determines whether the <see cref="System.Collections.Generic.IDictionary`2"/> contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="System.Collections.Generic.IDictionary`2"/>.</param>
        /// <returns>
        /// true if the <see cref="System.Collections.Generic.IDictionary`2"/> contains an element with the key; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">key` is null.</exception>
        public bool ContainsKey(TKey key)
        {
            return _wrappedDicitionary.ContainsKey(key);
        }

        /// <summary>
        /// Copies the elements of the <see cref="System.Collections.Generic.ICollection`1"/> to an <see cref="T:System.Array"/>, starting at a particular <see cref="T:System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from <see cref="System.Collections.Generic.ICollection`1"/>. The <see cref="T:System.Array"/> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> is less than 0.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="array"/> is multidimensional.
        /// -or-
        /// <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.
        /// -or-
        /// The number of elements in the source <see cref="System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.
        /// -or-
        /// Type <paramref name="TKey"/> cannot be cast automatically to the type of the destination <paramref name="array"/>.
        /// </exception>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            (_wrappedDicitionary).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return (_wrappedDicitionary).GetEnumerator();
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="System.Collections.Generic.ICollection`1"/>.</param>
        /// <returns>
        /// true if <paramref name="item"/> was successfully removed from the <see cref="System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <exception cref="System.NotSupportedException">Collection is readonly</exception>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException("Collection is readonly");
        }

        /// <summary>
        /// Removes the element with the specified key from the <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns>
        /// true if the element is successfully removed; otherwise, false.  This method also returns false if <paramref name="key"/> was not found in the original <see cref="System.Collections.Generic.IDictionary`2"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="key"/> is null.
        /// </exception>
        /// <exception cref="System.NotSupportedException">Collection is readonly</exception>
        public bool Remove(TKey key)
        {
            throw new NotSupportedException("Collection is readonly");
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="value"/> parameter. This parameter is passed uninitialized.</param>
        /// <returns>
        /// true if the object that implements <see cref="System.Collections.Generic.IDictionary`2"/> contains an element with the specified key; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="key"/> is null.
        /// </exception>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return _wrappedDicitionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (_wrappedDicitionary).GetEnumerator();
        }
    }
}
