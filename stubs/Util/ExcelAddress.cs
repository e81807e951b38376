// Stand-in for Talrotro.Util's Excel reference types (ExcelAddress, Offset, IAddressResolver, ReferenceResolverExcel): written from how the wizard calls them.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Talrotro.Util
{
    /// <summary>A column/row displacement between two cells.</summary>
    public class Offset
    {
        /// <summary>Column displacement.</summary>
        public int col;
        /// <summary>Row displacement.</summary>
        public int row;

        /// <summary>Creates an offset of <paramref name="col"/> columns and <paramref name="row"/> rows.</summary>
        public Offset(int col, int row) { this.col = col; this.row = row; }

        /// <summary>Value equality on col and row.</summary>
        public override bool Equals(object obj) => obj is Offset o && o.col == col && o.row == row;
        /// <summary>Hash of col and row.</summary>
        public override int GetHashCode() => unchecked(col * 397 ^ row);
        /// <summary>Null-safe value equality.</summary>
        public static bool operator ==(Offset a, Offset b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));
        /// <summary>Null-safe value inequality.</summary>
        public static bool operator !=(Offset a, Offset b) => !(a == b);
        /// <summary>"(col,row)".</summary>
        public override string ToString() => "(" + col + "," + row + ")";
    }

    /// <summary>An immutable A1-style Excel reference (cell, range, whole rows or whole columns) with optional book and sheet.</summary>
    public class ExcelAddress
    {
        /// <summary>Number of columns on a sheet (XFD).</summary>
        public const int MaxColumns = 16384;
        /// <summary>Number of rows on a sheet.</summary>
        public const int MaxRows = 1048576;

        static readonly Regex CornerRx = new Regex(@"^(\$?)([A-Za-z]{0,3})(\$?)([0-9]{0,7})$", RegexOptions.CultureInvariant);
        static readonly char[] BadSheetChars = { '[', ']', ':', '*', '?', '/', '\\' };
        readonly int c1, r1, c2, r2;

        /// <summary>Parses an A1 reference.</summary>
        public ExcelAddress(string address) : this(address, false) { }

        /// <summary>Parses a reference; R1C1 notation (<paramref name="r1c1"/> true) is not supported.</summary>
        public ExcelAddress(string address, bool r1c1)
        {
            if (r1c1) throw new NotSupportedException("R1C1 notation is not supported.");
            if (string.IsNullOrWhiteSpace(address)) throw new ArgumentException("Address is empty.", nameof(address));
            if (!TryParseCore(address, out var a, out _, out _)) throw new FormatException("Not an Excel address: '" + address + "'.");
            Book = a.Book; Sheet = a.Sheet; c1 = a.c1; r1 = a.r1; c2 = a.c2; r2 = a.r2;
        }

        /// <summary>Builds from parts; null/"" book or sheet means none, empty column2/row2 means a single cell.</summary>
        public ExcelAddress(string book, string sheet, string column, string row, string column2, string row2)
        {
            book = string.IsNullOrEmpty(book) ? null : book;
            sheet = string.IsNullOrEmpty(sheet) ? null : sheet;
            if (!ValidPrefix(book, sheet, true)) throw new FormatException("Invalid book or sheet name.");
            if (!IsPart(column, true) || !IsPart(row, false) || !IsPart(column2, true) || !IsPart(row2, false))
                throw new FormatException("Invalid column or row.");
            string second = (column2 ?? "") + (row2 ?? "");
            string text = (column ?? "") + (row ?? "") + (second.Length > 0 ? ":" + second : "");
            if (!TryParseRef(text, out c1, out r1, out c2, out r2, out _, out _)) throw new FormatException("Invalid reference '" + text + "'.");
            Book = book; Sheet = sheet;
        }

        ExcelAddress(string book, string sheet, int c1, int r1, int c2, int r2)
        { Book = book; Sheet = sheet; this.c1 = c1; this.r1 = r1; this.c2 = c2; this.r2 = r2; }

        /// <summary>Parses an A1 reference without throwing.</summary>
        public static bool TryParse(string text, out ExcelAddress address) => TryParse(text, out address, false);

        /// <summary>Parses without throwing; always false for R1C1.</summary>
        public static bool TryParse(string text, out ExcelAddress address, bool r1c1)
        { address = null; return !r1c1 && TryParseCore(text, out address, out _, out _); }

        /// <summary>Workbook name, or null.</summary>
        public string Book { get; }
        /// <summary>Sheet name, or null.</summary>
        public string Sheet { get; }
        /// <summary>The same cells without book and sheet.</summary>
        public ExcelAddress LocalAddress => Book == null && Sheet == null ? this : new ExcelAddress(null, null, c1, r1, c2, r2);
        /// <summary>First column letters.</summary>
        public string Column => ColumnName(c1);
        /// <summary>First row number as text.</summary>
        public string Row => r1.ToString();
        /// <summary>Second-corner column letters ("XFD" when unbounded).</summary>
        public string Column2 => ColumnName(Math.Min(c2, MaxColumns));
        /// <summary>Second-corner row as text ("1048576" when unbounded).</summary>
        public string Row2 => Math.Min(r2, MaxRows).ToString();
        /// <summary>1-based first column.</summary>
        public int ColumnNum => c1;
        /// <summary>1-based first row.</summary>
        public int RowNum => r1;
        /// <summary>1-based second column (int.MaxValue for whole rows).</summary>
        public int Column2Num => c2;
        /// <summary>1-based second row (int.MaxValue for whole columns).</summary>
        public int Row2Num => r2;
        /// <summary>True when the reference is one cell.</summary>
        public bool IsSingleCell => c1 == c2 && r1 == r2;
        bool WholeRows => c2 == int.MaxValue;
        bool WholeColumns => r2 == int.MaxValue;

        /// <summary>Same top-left, book and sheet with a new size.</summary>
        public ExcelAddress Resize(int rows, int columns)
        {
            if (rows < 1) throw new ArgumentOutOfRangeException(nameof(rows));
            if (columns < 1) throw new ArgumentOutOfRangeException(nameof(columns));
            long nc2 = (long)c1 + columns - 1, nr2 = (long)r1 + rows - 1;
            if (nc2 > MaxColumns) throw new ArgumentOutOfRangeException(nameof(columns));
            if (nr2 > MaxRows) throw new ArgumentOutOfRangeException(nameof(rows));
            return new ExcelAddress(Book, Sheet, c1, r1, (int)nc2, (int)nr2);
        }

        /// <summary>Moves both corners; whole rows ignore the column move and whole columns the row move.</summary>
        public ExcelAddress OffsetBy(int columns, int rows)
        {
            long nc1 = c1, nc2 = c2, nr1 = r1, nr2 = r2;
            if (!WholeRows) { nc1 += columns; nc2 += columns; }
            if (!WholeColumns) { nr1 += rows; nr2 += rows; }
            if (nc1 < 1 || (!WholeRows && nc2 > MaxColumns)) throw new ArgumentOutOfRangeException(nameof(columns));
            if (nr1 < 1 || (!WholeColumns && nr2 > MaxRows)) throw new ArgumentOutOfRangeException(nameof(rows));
            return new ExcelAddress(Book, Sheet, (int)nc1, (int)nr1, (int)nc2, (int)nr2);
        }

        /// <summary>Offset of this top-left from <paramref name="other"/>'s top-left.</summary>
        public Offset GetOffsetFrom(ExcelAddress other) => other is null ? throw new ArgumentNullException(nameof(other))
            : new Offset(ColumnNum - other.ColumnNum, RowNum - other.RowNum);

        /// <summary>True when the rectangles overlap and neither sheets nor books (where both given) differ.</summary>
        public bool Intersects(ExcelAddress other)
        {
            if (other is null) throw new ArgumentNullException(nameof(other));
            if (Sheet != null && other.Sheet != null && !Same(Sheet, other.Sheet)) return false;
            if (Book != null && other.Book != null && !Same(Book, other.Book)) return false;
            return c1 <= other.c2 && other.c1 <= c2 && r1 <= other.r2 && other.r1 <= r2;
        }

        /// <summary>Equal when book and sheet match (case-insensitive) and the corners match.</summary>
        public override bool Equals(object obj) => obj is ExcelAddress o && Same(Book, o.Book) && Same(Sheet, o.Sheet)
            && c1 == o.c1 && r1 == o.r1 && c2 == o.c2 && r2 == o.r2;
        /// <summary>Hash consistent with Equals.</summary>
        public override int GetHashCode()
        {
            var cmp = StringComparer.OrdinalIgnoreCase;
            return unchecked((((((Book == null ? 0 : cmp.GetHashCode(Book)) * 31 + (Sheet == null ? 0 : cmp.GetHashCode(Sheet))) * 31
                + c1) * 31 + r1) * 31 + c2) * 31 + r2);
        }
        /// <summary>Null-safe equality.</summary>
        public static bool operator ==(ExcelAddress a, ExcelAddress b) => ReferenceEquals(a, b) || (!(a is null) && a.Equals(b));
        /// <summary>Null-safe inequality.</summary>
        public static bool operator !=(ExcelAddress a, ExcelAddress b) => !(a == b);

        /// <summary>Text that parses back to an equal address, without dollar signs.</summary>
        public override string ToString()
        {
            string r = WholeRows ? r1 + ":" + r2 : WholeColumns ? Column + ":" + Column2
                : IsSingleCell ? Column + Row : Column + Row + ":" + Column2 + Row2;
            return Prefix(Book, Sheet) + r;
        }

        /// <summary>Column letters of a 1-based column number (1 -> "A", 28 -> "AB").</summary>
        public static string ColumnName(int columnNumber)
        {
            if (columnNumber < 1) throw new ArgumentOutOfRangeException(nameof(columnNumber));
            var sb = new StringBuilder();
            for (int n = columnNumber; n > 0; n = (n - 1) / 26) sb.Insert(0, (char)('A' + (n - 1) % 26));
            return sb.ToString();
        }

        /// <summary>1-based column number of column letters, case-insensitive ("AB" -> 28).</summary>
        public static int ColumnNumber(string columnName)
        {
            if (string.IsNullOrEmpty(columnName) || columnName.Length > 6) throw new FormatException("Invalid column name '" + columnName + "'.");
            int n = 0;
            foreach (char u in columnName.ToUpperInvariant())
                n = u >= 'A' && u <= 'Z' ? n * 26 + (u - 'A' + 1) : throw new FormatException("Invalid column name '" + columnName + "'.");
            return n;
        }

        /// <summary>"Sheet1!", "[Book]Sheet1!" or the quoted form; "" when neither is set.</summary>
        internal static string Prefix(string book, string sheet)
        {
            if (book == null && sheet == null) return "";
            string inner = (book != null ? "[" + book + "]" : "") + sheet;
            bool quote = (book != null && !Plain(book)) || (sheet != null && !Plain(sheet));
            return (quote ? "'" + inner.Replace("'", "''") + "'" : inner) + "!";
        }

        /// <summary>Parses and reports whether the first corner had '$' before its row / column.</summary>
        internal static bool TryParseCore(string text, out ExcelAddress result, out bool rowAbs, out bool colAbs)
        {
            result = null; rowAbs = colAbs = false;
            if (string.IsNullOrWhiteSpace(text)) return false;
            string s = text.Trim(), book = null, sheet = null, reference = s;
            if (s[0] == '\'')
            {
                var sb = new StringBuilder(); int i = 1;
                for (; i < s.Length; i++)
                {
                    if (s[i] != '\'') sb.Append(s[i]);
                    else if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i++; }
                    else break;
                }
                if (i + 1 >= s.Length || s[i + 1] != '!' || !SplitPrefix(sb.ToString(), true, out book, out sheet)) return false;
                reference = s.Substring(i + 2);
            }
            else
            {
                int bang = s.LastIndexOf('!');
                if (bang >= 0 && !SplitPrefix(s.Substring(0, bang), false, out book, out sheet)) return false;
                if (bang >= 0) reference = s.Substring(bang + 1);
            }
            if (!TryParseRef(reference, out int a, out int b, out int c, out int d, out rowAbs, out colAbs)) return false;
            result = new ExcelAddress(book, sheet, a, b, c, d); return true;
        }

        static bool SplitPrefix(string p, bool quoted, out string book, out string sheet)
        {
            book = null; sheet = p;
            int close = p.StartsWith("[") ? p.IndexOf(']') : -1;
            if (p.StartsWith("[") && close < 2) return false;
            if (close > 0) { book = p.Substring(1, close - 1); sheet = p.Substring(close + 1); }
            return ValidPrefix(book, sheet, false) && (quoted || (Plain(sheet) && (book == null || Plain(book))));
        }

        static bool ValidPrefix(string book, string sheet, bool sheetOptional)
        {
            if (book != null && (book.IndexOf('[') >= 0 || book.IndexOf(']') >= 0)) return false;
            if (sheet == null) return book == null && sheetOptional;
            return sheet.Length > 0 && sheet.IndexOfAny(BadSheetChars) < 0;
        }

        static bool TryParseRef(string text, out int c1, out int r1, out int c2, out int r2, out bool rowAbs, out bool colAbs)
        {
            c1 = r1 = c2 = r2 = 0; rowAbs = colAbs = false;
            string[] parts = text.Split(':');
            if (parts.Length > 2 || !Corner(parts[0], out int ca, out int ra, out rowAbs, out colAbs)) return false;
            if (parts.Length == 1) { c1 = c2 = ca; r1 = r2 = ra; return ca > 0 && ra > 0; }
            if (!Corner(parts[1], out int cb, out int rb, out _, out _)) return false;
            if (ca > 0 && ra > 0 && cb > 0 && rb > 0)
            { c1 = Math.Min(ca, cb); c2 = Math.Max(ca, cb); r1 = Math.Min(ra, rb); r2 = Math.Max(ra, rb); }
            else if (ca == 0 && cb == 0 && ra > 0 && rb > 0)
            { c1 = 1; c2 = int.MaxValue; r1 = Math.Min(ra, rb); r2 = Math.Max(ra, rb); }
            else if (ra == 0 && rb == 0 && ca > 0 && cb > 0)
            { r1 = 1; r2 = int.MaxValue; c1 = Math.Min(ca, cb); c2 = Math.Max(ca, cb); }
            else return false;
            return true;
        }

        static bool Corner(string p, out int col, out int row, out bool rowAbs, out bool colAbs)
        {
            col = row = 0; rowAbs = colAbs = false;
            Match m = CornerRx.Match(p);
            if (!m.Success) return false;
            string d1 = m.Groups[1].Value, letters = m.Groups[2].Value, d2 = m.Groups[3].Value, digits = m.Groups[4].Value;
            if (letters.Length == 0) { if (d1.Length + d2.Length > 1) return false; d2 += d1; d1 = ""; }
            if ((letters.Length == 0 && digits.Length == 0) || (digits.Length == 0 && d2.Length > 0)) return false;
            if (letters.Length > 0 && (col = ColumnNumber(letters)) > MaxColumns) return false;
            if (digits.Length > 0 && (!int.TryParse(digits, out row) || row < 1 || row > MaxRows)) return false;
            colAbs = d1.Length > 0; rowAbs = d2.Length > 0;
            return true;
        }

        static bool IsPart(string s, bool letters)
        {
            if (string.IsNullOrEmpty(s)) return true;
            string t = s.Replace("$", "");
            if (t.Length == 0 || s.Length - t.Length > 1 || (s.IndexOf('$') > 0)) return false;
            foreach (char ch in t) if (letters ? !((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z')) : !(ch >= '0' && ch <= '9')) return false;
            return true;
        }

        static bool Plain(string s)
        {
            foreach (char ch in s) if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.') return false;
            return true;
        }

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Turns a cell address into an offset from a resolver's top-left cell.</summary>
    public interface IAddressResolver
    {
        /// <summary>Offset of the address's first cell from the top-left, or null when the text isn't an address.</summary>
        Offset ResolveAddress(string address, out bool rowAbsolute, out bool columnAbsolute);
    }

    /// <summary>Resolves offsets to A1 addresses (and back) relative to a top-left cell.</summary>
    public class ReferenceResolverExcel : IAddressResolver
    {
        readonly ExcelAddress topLeft;

        /// <summary>Uses the top-left cell, book and sheet of <paramref name="topLeft"/>.</summary>
        public ReferenceResolverExcel(ExcelAddress topLeft)
            => this.topLeft = topLeft?.Resize(1, 1) ?? throw new ArgumentNullException(nameof(topLeft));

        /// <summary>Address of the cell at top-left + offset, with the top-left's prefix and '$' per the flags.</summary>
        public string Resolve(Offset offset, bool rowAbsolute, bool columnAbsolute)
            => ExcelAddress.Prefix(topLeft.Book, topLeft.Sheet) + Cell(offset, rowAbsolute, columnAbsolute);

        /// <summary>"Sheet1!B2:C4"-style range between two offsets, with '$' per the flags on both corners.</summary>
        public string ResolveRange(Offset topLeft, Offset bottomRight, bool rowAbsolute, bool columnAbsolute)
            => ExcelAddress.Prefix(this.topLeft.Book, this.topLeft.Sheet) + Cell(topLeft, rowAbsolute, columnAbsolute)
               + ":" + Cell(bottomRight, rowAbsolute, columnAbsolute);

        /// <summary>Offset of the address's first cell from the top-left; null when unparsable or on another sheet/book.</summary>
        public Offset ResolveAddress(string address, out bool rowAbsolute, out bool columnAbsolute)
        {
            if (!ExcelAddress.TryParseCore(address, out var a, out rowAbsolute, out columnAbsolute)) return null;
            if (a.Sheet != null && topLeft.Sheet != null && !string.Equals(a.Sheet, topLeft.Sheet, StringComparison.OrdinalIgnoreCase)) return null;
            if (a.Book != null && topLeft.Book != null && !string.Equals(a.Book, topLeft.Book, StringComparison.OrdinalIgnoreCase)) return null;
            return a.GetOffsetFrom(topLeft);
        }

        string Cell(Offset offset, bool rowAbsolute, bool columnAbsolute)
        {
            if (offset is null) throw new ArgumentNullException(nameof(offset));
            ExcelAddress c = topLeft.OffsetBy(offset.col, offset.row);
            return (columnAbsolute ? "$" : "") + c.Column + (rowAbsolute ? "$" : "") + c.Row;
        }
    }
}
