/*
 * Reads a semicolon-separated CSV file into items of type T, creating one new item per row, after
 * checking that the path is non-blank, ends in .csv and exists. When a header is expected, the
 * first row goes to the item's CheckHeader and is not returned; every later row fills an item
 * through SetProperties.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Interfaces;
using Microsoft.VisualBasic.FileIO;
using System;
using System.IO;
using System.Collections.Generic;

namespace At.Application.Elf2Serwis.SerialOperations.DataAccess
{
    public class SerialOperationsReposytoryGeneric<T> where T : ISerialOperationItem, new()
    {
        private static void ValidatePath(string path)
        {
            if (string.IsNullOrEmpty(path.Trim()))
            {
                throw new ArgumentNullException(LanguageManager.Current.GetString("Exception_PathEmpty"));
            }

            // The extension check ignores case, so "DATA.CSV" passes.
            if (!path.EndsWith(".csv", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ArgumentException(LanguageManager.Current.GetString("Exception_BadFileExtension"));
            }

            string fullPath = Path.GetFullPath(path);

            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException($"File: \"{fullPath}\" not found");
            }
        }
        public IEnumerable<T> ReadData(string path, bool hasHeader = true)
        {
            // Because the method is an iterator, this check and opening the file run only when
            // enumeration begins, not when the method is called.
            ValidatePath(path);

            bool first = true;
            using (TextFieldParser parser = new TextFieldParser(path))
            {
                parser.TrimWhiteSpace = true;
                parser.Delimiters = new string[] { ";" };
                while (!parser.EndOfData)
                {
                    T item = new T();

                    if (hasHeader && first)
                    {
                        item.CheckHeader(parser.ReadFields());
                        first = false;

                        // The header item is discarded, so only data rows are yielded.
                        continue;
                    }
                    else
                    {
                        item.SetProperties(parser.ReadFields());
                    }
                    yield return item;
                }
            }
        }
    }
}
