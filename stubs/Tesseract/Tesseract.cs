// Stand-in for the Tesseract .NET wrapper (NuGet "Tesseract", not served here).
// It keeps the members TordaVo's PayslipExtractor calls and hands the work to Debian's
// tesseract-ocr command line: the bitmap goes out as PNG, the text lines and their boxes come back as TSV.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Tesseract
{
    // values as tesseract's --oem
    public enum EngineMode
    {
        Default = 3
    }

    // values as tesseract's --psm
    public enum PageSegMode
    {
        SingleColumn = 4,
        SingleBlock = 6
    }

    public enum PageIteratorLevel
    {
        TextLine = 2
    }

    public class TesseractException : Exception
    {
        public TesseractException(string message) : base(message)
        {
        }
    }

    public struct Rect
    {
        public Rect(int x, int y, int width, int height)
        {
            X1 = x;
            Y1 = y;
            Width = width;
            Height = height;
        }

        public int X1 { get; }
        public int Y1 { get; }
        public int Width { get; }
        public int Height { get; }
    }

    public class TesseractEngine : IDisposable
    {
        private readonly string _dataPath;
        private readonly string _language;
        private readonly EngineMode _engineMode;
        private readonly Dictionary<string, string> _variables = new Dictionary<string, string>();

        public TesseractEngine(string datapath, string language, EngineMode engineMode)
        {
            // callers written for Windows name the folder with backslashes
            _dataPath = datapath.Replace('\\', '/').TrimEnd('/');
            if (!File.Exists(Path.Combine(_dataPath, language + ".traineddata")))
                throw new TesseractException($"Failed to initialise tesseract engine: {language}.traineddata not found in '{_dataPath}'");
            _language = language;
            _engineMode = engineMode;
        }

        public bool SetVariable(string name, string value)
        {
            _variables[name] = value;
            return true;
        }

        public Page Process(Bitmap image, PageSegMode? pageSegMode = null)
        {
            string imagePath = Path.Combine(Path.GetTempPath(), "tess_" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                image.Save(imagePath, ImageFormat.Png);
                var arguments = new StringBuilder($"\"{imagePath}\" stdout --tessdata-dir \"{_dataPath}\" -l {_language} --oem {(int)_engineMode}");
                if (pageSegMode.HasValue)
                    arguments.Append(" --psm " + (int)pageSegMode.Value);
                foreach (var variable in _variables)
                    arguments.Append($" -c {variable.Key}={variable.Value}");
                arguments.Append(" -c tessedit_create_tsv=1");

                var info = new ProcessStartInfo("tesseract", arguments.ToString())
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = System.Diagnostics.Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string tsv = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new TesseractException("tesseract failed: " + error.Result);
                    return new Page(ReadLines(tsv));
                }
            }
            finally
            {
                File.Delete(imagePath);
            }
        }

        // TSV: level page block par line word left top width height conf text; level 4 = line, 5 = word
        private static List<TextLine> ReadLines(string tsv)
        {
            var lines = new List<TextLine>();
            foreach (var row in tsv.Split('\n').Skip(1).Select(r => r.TrimEnd('\r').Split('\t')).Where(r => r.Length >= 12))
            {
                if (row[0] == "4")
                    lines.Add(new TextLine(new Rect(int.Parse(row[6]), int.Parse(row[7]), int.Parse(row[8]), int.Parse(row[9]))));
                else if (row[0] == "5" && lines.Count > 0 && row[11].Trim().Length > 0)
                    lines[lines.Count - 1].Words.Add(row[11]);
            }
            return lines;
        }

        public void Dispose()
        {
        }
    }

    internal class TextLine
    {
        public TextLine(Rect box)
        {
            Box = box;
        }

        public Rect Box { get; }
        public List<string> Words { get; } = new List<string>();
        public string Text => string.Join(" ", Words) + "\n";
    }

    public class Page : IDisposable
    {
        private readonly List<TextLine> _lines;

        internal Page(List<TextLine> lines)
        {
            _lines = lines;
        }

        public string GetText()
        {
            return string.Concat(_lines.Select(l => l.Text));
        }

        public ResultIterator GetIterator()
        {
            return new ResultIterator(_lines);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Walks the text lines of a page (this stand-in knows lines only, whatever level is asked)
    /// </summary>
    public class ResultIterator : IDisposable
    {
        private readonly List<TextLine> _lines;
        private int _index;

        internal ResultIterator(List<TextLine> lines)
        {
            _lines = lines;
        }

        public string GetText(PageIteratorLevel level)
        {
            return _index < _lines.Count ? _lines[_index].Text : null;
        }

        public bool TryGetBoundingBox(PageIteratorLevel level, out Rect bounds)
        {
            bounds = _index < _lines.Count ? _lines[_index].Box : default(Rect);
            return _index < _lines.Count;
        }

        public bool Next(PageIteratorLevel level)
        {
            return ++_index < _lines.Count;
        }

        public void Dispose()
        {
        }
    }
}
