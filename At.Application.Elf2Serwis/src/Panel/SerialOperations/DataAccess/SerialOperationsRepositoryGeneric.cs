/*
 * Reads a semicolon-delimited .csv file lazily into items of type T, one per data row. After the
 * path is checked, each row goes to a new T. When a header is expected, the first row goes to
 * CheckHeader and that item is dropped. Every other row goes to SetProperties and the item is
 * yielded. An exception from either method ends the enumeration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Interfaces;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.DataAccess {

    public class SerialOperationsRepositoryGeneric<T>
        where T : ISerialOperationItem, new() {

        /// <summary>
        /// Because this is an iterator, nothing here runs, not even ValidatePath, until the caller
        /// starts enumerating. With hasHeader false, every row is treated as data.
        /// </summary>
        public IEnumerable<T> ReadData(string path, bool hasHeader = true)
        {
            ValidatePath(path);
            bool isFirstLine = true;
            using (var reader = new TextFieldParser(path) { TrimWhiteSpace = true, Delimiters = new[] { ";" } }) {
                while (!reader.EndOfData) {
                    T item = new T();

                    if (hasHeader & isFirstLine) {
                        item.CheckHeader(reader.ReadFields());
                        isFirstLine = false;
                    }
                    else {
                        item.SetProperties(reader.ReadFields());

                        yield return item;
                    }
                }
            }
        }


        /// <summary>
        /// Rejects a blank path, a name not ending in .csv in any letter case, and a file that does
        /// not exist at its resolved full path.
        /// </summary>
        private static void ValidatePath(string path)
        {
            if (string.IsNullOrEmpty(path.Trim())) {
                throw new ArgumentNullException(LanguageManager.Current.GetString("Exception_PathEmpty", false));
            }

            if (!path.EndsWith(".csv", StringComparison.CurrentCultureIgnoreCase)) {
                throw new ArgumentException(LanguageManager.Current.GetString("Exception_BadFileExtension", false));
            }

            string fullPath = Path.GetFullPath(path);

            if (!File.Exists(fullPath)) {
                throw new FileNotFoundException("File: \"" + fullPath + "\" not found");
            }
        }
    }
}
