/*
 * Picks a text encoding from a file's first four bytes by matching known byte-order marks, and
 * falls back to Encoding.Default when none match. CSVParser uses it to read files before parsing
 * and updating them.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;

using Belmetia.Core.Entities;
using Belmetia.Core.Extensions;
using Belmetia.Core.Exceptions;

namespace Belmetia.Core.Utils
{
    public static class FileUtils
    {
        public static Encoding GetEncoding(String filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            // UTF-32LE is tested before UTF-16LE because its mark starts with the same two bytes.
            // In a file shorter than four bytes, the unread bytes stay zero.
            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32; //UTF-32LE
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
            return Encoding.Default;
        }
    }
}
