/*
 * Reads a whole text file into memory and serves its lines by index or one after another. All
 * ReadLine and ReadNextLine overloads end in ReadLine(filename, encoding, index). That method
 * reloads the file when the name differs from FileName, sets LineIndex and EOF, and returns an
 * empty string past either end.
 */
using System;
using System.Text;
using System.IO;

namespace ObteLix
{
    public class TextFile
    {
        private string _FileName;
        private int _LineIndex;
        private Encoding _FileEncoding;
        private string[] _lines;
        private bool _eof;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public int LineIndex
        {
            get { return _LineIndex; }
            set { _LineIndex = value; }
        }

        public Encoding FileEncoding
        {
            get { return _FileEncoding; }
            set { _FileEncoding = value; }
        }

        public bool EOF
        {
            get { return _eof; }
            set { _eof = value; }
        }

        public TextFile()
        {
            _FileName = "";
            _LineIndex = -1;
            _FileEncoding = Encoding.UTF8;
            _eof = true;
        }

        public TextFile(string filename)
            : this()
        {
            if ((filename != null))
            {
                Open(filename);
            }
        }

        public void Open(string filename, Encoding encoding)
        {
            FileName = filename;
            FileEncoding = encoding;

            string str = File.ReadAllText(_FileName, FileEncoding);
            // Only the full Environment.NewLine sequence separates lines, and empty entries are
            // removed. Blank lines are therefore never returned and indexes count only non-empty
            // lines; a file using another line ending stays one line.
            _lines = str.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // GetUpperBound(0) is -1 for an empty array, so a file with no non-empty lines starts
            // at EOF.
            if (_lines.GetUpperBound(0) >= 0)
            {
                LineIndex = -1;
                EOF = false;
            }
            else
            {
                EOF = true;
            }
        }

        public void Open(string filename)
        {
            Open(filename, FileEncoding);
        }

        public string ReadLine(string filename, Encoding encoding)
        {
            return ReadLine(filename, encoding, LineIndex);
        }

        public string ReadLine(string filename)
        {
            return ReadLine(filename, FileEncoding);
        }

        public string ReadLine()
        {
            return ReadLine(FileName);
        }

        public string ReadLine(string filename, int index)
        {
            return ReadLine(filename, FileEncoding, index);
        }

        public string ReadLine(int index)
        {
            return ReadLine(FileName, index);
        }

        public string ReadLine(string filename, Encoding encoding, int index)
        {
            if (FileName == "" | FileName != filename)
            {
                Open(filename, encoding);
            }

            LineIndex = index;

            // Because empty lines were removed when loading, an empty return only means the index
            // is outside the lines.
            if (LineIndex >= 0 && LineIndex < _lines.Length)
            {
                EOF = false;
                return _lines[LineIndex];
            }
            else
            {
                EOF = true;
                return "";
            }
        }

        public string ReadNextLine(string filename, Encoding encoding)
        {
            return ReadLine(filename, encoding, FileName != filename ? 0 : LineIndex + 1);
        }

        public string ReadNextLine(string filename)
        {
            return ReadNextLine(filename, FileEncoding);
        }

        public string ReadNextLine()
        {
            return ReadNextLine(FileName);
        }
    }
}
