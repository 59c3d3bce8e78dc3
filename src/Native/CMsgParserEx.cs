using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using std;

/// <summary>
/// The native mail parser behind AuxMailParser. It follows a message's MIME structure, keeps the
/// sender, the priority and the sizes of the text and html bodies, and saves the attachments.
/// The block keeps the charset strings that Module1 sets at offsets 4, 32 and 96 (freed with the
/// parser) and the attachment list at 160; the parse results follow from 176.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 256)]
internal unsafe struct CMsgParserEx
{
    internal struct MailInfo
    {
        /// <summary>
        /// Decoded byte length of the first text/plain body.
        /// </summary>
        internal long textn_;

        /// <summary>
        /// Decoded byte length of the first text/html body.
        /// </summary>
        internal int htmln_;
    }

    [FieldOffset(4)]
    private WideString nameCharset_;

    [FieldOffset(32)]
    private WideString valueCharset_;

    [FieldOffset(96)]
    private WideString textCharset_;

    [FieldOffset(176)]
    internal MailInfo mailinfo_;

    [FieldOffset(192)]
    private WideString nameFrom_;

    [FieldOffset(220)]
    private WideString addrFrom_;

    [FieldOffset(248)]
    private int prio_;

    /// <summary>
    /// Reads from a file: the FILE pointer at offset 4 and the saved line position at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CInput { }

    /// <summary>
    /// Reads from memory: the start at offset 4, the read pointer at 8, the line start at 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct CMemInput { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CMimeParserOutput2 { }

    /// <summary>
    /// Saves a part to a file: the skip position at offset 8 and the saving flag at 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct CFileOutput { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CFileNoSaveOutput { }

    private const int CreateFolder = 0x1;

    private const int NameMangling = 0x2;

    private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    /// <summary>
    /// A new parser in the image's heap, with nothing parsed yet.
    /// </summary>
    internal static CMsgParserEx* CreateInstance(bool bEx)
    {
        CMsgParserEx* parser = (CMsgParserEx*)Module1.@new((uint)sizeof(CMsgParserEx));
        if (parser != null)
        {
            for (int i = 0; i < sizeof(CMsgParserEx); i++)
            {
                ((byte*)parser)[i] = 0;
            }
            Module1.AssignWideChars(&parser->nameFrom_, null, 0);
            Module1.AssignWideChars(&parser->addrFrom_, null, 0);
            parser->prio_ = 3;
        }
        return parser;
    }

    /// <summary>
    /// Frees the parser and the strings it holds.
    /// </summary>
    internal static void Release(CMsgParserEx* parser)
    {
        WideString.ReleaseBuffer(&parser->nameCharset_);
        WideString.ReleaseBuffer(&parser->valueCharset_);
        WideString.ReleaseBuffer(&parser->textCharset_);
        WideString.ReleaseBuffer(&parser->nameFrom_);
        WideString.ReleaseBuffer(&parser->addrFrom_);
        Module1.delete(parser);
    }

    internal char* get_name_from()
    {
        fixed (WideString* name = &nameFrom_)
        {
            return Module1.WideStringData(name);
        }
    }

    internal char* get_addr_from()
    {
        fixed (WideString* address = &addrFrom_)
        {
            return Module1.WideStringData(address);
        }
    }

    internal int get_prio()
    {
        return prio_;
    }

    private sealed class ParseState
    {
        internal string Folder;
        internal string Prefix;
        internal int Flags;
        internal bool NoSave;
        internal int Ordinal;
        internal bool TextSeen;
        internal bool HtmlSeen;
        internal long TextSize;
        internal int HtmlSize;
    }

    /// <summary>
    /// Parses the whole message in data, replacing what an earlier parse left. Attachments go
    /// into folder, each named prefix + its file name (or prefix + its ordinal + its extension
    /// with name mangling or without a file name); noSave writes none. Returns false when an attachment cannot be saved.
    /// </summary>
    internal bool Parse(byte[] data, string folder, string prefix, int flags, bool noSave)
    {
        prio_ = 3;
        int pos = 0;
        Dictionary<string, string> headers = ReadHeaders(data, ref pos, data.Length);
        string from;
        headers.TryGetValue("from", out from);
        SetSender(from ?? "");
        string priority;
        if (headers.TryGetValue("x-priority", out priority))
        {
            priority = priority.Trim();
            if (priority.Length > 0 && priority[0] >= '0' && priority[0] <= '9')
            {
                prio_ = priority[0] - '0';
            }
        }
        ParseState state = new ParseState { Folder = folder, Prefix = prefix ?? "", Flags = flags, NoSave = noSave };
        bool parsed = ParseEntity(data, headers, pos, data.Length, state);
        mailinfo_.textn_ = state.TextSize;
        mailinfo_.htmln_ = state.HtmlSize;
        return parsed;
    }

    /// <summary>
    /// The display name (quotes removed, encoded-words decoded) and the address inside &lt;&gt;,
    /// or the bare address.
    /// </summary>
    private void SetSender(string from)
    {
        string name = "";
        string address = from.Trim();
        int open = from.LastIndexOf('<');
        int close = open < 0 ? -1 : from.IndexOf('>', open);
        if (close > open)
        {
            address = from.Substring(open + 1, close - open - 1).Trim();
            name = from.Substring(0, open).Trim();
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"')
            {
                name = name.Substring(1, name.Length - 2).Replace("\\\"", "\"");
            }
            name = DecodeWords(name);
        }
        fixed (char* text = name)
        fixed (WideString* target = &nameFrom_)
        {
            Module1.AssignWideBuffer(target, text, (uint)name.Length);
        }
        fixed (char* text = address)
        fixed (WideString* target = &addrFrom_)
        {
            Module1.AssignWideBuffer(target, text, (uint)address.Length);
        }
    }

    /// <summary>
    /// The line that starts at pos (up to its line feed, or end), its line ending cut off by
    /// Module1.TrimLineEnding. next is where the following line starts.
    /// </summary>
    private static string ReadLine(byte[] data, int pos, int end, out int next)
    {
        int feed = Array.IndexOf(data, (byte)'\n', pos, end - pos);
        next = feed < 0 ? end : feed + 1;
        byte[] line = new byte[next - pos + 1];
        Buffer.BlockCopy(data, pos, line, 0, next - pos);
        fixed (byte* text = line)
        {
            Module1.TrimLineEnding(null, (sbyte*)text);
            int length = 0;
            while (text[length] != 0)
            {
                length++;
            }
            return Encoding.UTF8.GetString(line, 0, length);
        }
    }

    /// <summary>
    /// Reads the header lines from pos up to the blank line that ends them, unfolding continued
    /// lines. Names are lower-cased; the first of a repeated header is kept. pos is left at the
    /// body.
    /// </summary>
    private static Dictionary<string, string> ReadHeaders(byte[] data, ref int pos, int end)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        List<string> lines = new List<string>();
        while (pos < end)
        {
            int next;
            string line = ReadLine(data, pos, end, out next);
            pos = next;
            if (line.Length == 0)
            {
                break;
            }
            if ((line[0] == ' ' || line[0] == '\t') && lines.Count > 0)
            {
                lines[lines.Count - 1] += line;
            }
            else
            {
                lines.Add(line);
            }
        }
        foreach (string line in lines)
        {
            int colon = line.IndexOf(':');
            if (colon > 0)
            {
                string name = line.Substring(0, colon).Trim().ToLowerInvariant();
                if (!headers.ContainsKey(name))
                {
                    headers[name] = line.Substring(colon + 1).Trim();
                }
            }
        }
        return headers;
    }

    /// <summary>
    /// Splits a structured header into its value (lower-cased) and its parameters (names
    /// lower-cased, quotes removed).
    /// </summary>
    private static string SplitParameters(string header, Dictionary<string, string> parameters)
    {
        List<string> pieces = new List<string>();
        StringBuilder piece = new StringBuilder();
        bool quoted = false;
        foreach (char c in header ?? "")
        {
            if (c == '"')
            {
                quoted = !quoted;
            }
            if (c == ';' && !quoted)
            {
                pieces.Add(piece.ToString());
                piece.Clear();
            }
            else
            {
                piece.Append(c);
            }
        }
        pieces.Add(piece.ToString());
        for (int i = 1; i < pieces.Count; i++)
        {
            int equals = pieces[i].IndexOf('=');
            if (equals > 0)
            {
                string value = pieces[i].Substring(equals + 1).Trim();
                if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                {
                    value = value.Substring(1, value.Length - 2);
                }
                parameters[pieces[i].Substring(0, equals).Trim().ToLowerInvariant()] = value;
            }
        }
        return pieces[0].Trim().ToLowerInvariant();
    }

    /// <summary>
    /// Parses the entity whose headers have been read and whose body runs from bodyStart to end:
    /// a multipart one part by part, a single part by its content.
    /// </summary>
    private static bool ParseEntity(byte[] data, Dictionary<string, string> headers, int bodyStart, int end, ParseState state)
    {
        string header;
        Dictionary<string, string> typeParameters = new Dictionary<string, string>();
        string type = headers.TryGetValue("content-type", out header) ? SplitParameters(header, typeParameters) : "text/plain";
        string boundary;
        if (type.StartsWith("multipart/", StringComparison.Ordinal) && typeParameters.TryGetValue("boundary", out boundary))
        {
            return ParseMultipart(data, bodyStart, end, "--" + boundary, state);
        }
        Dictionary<string, string> dispositionParameters = new Dictionary<string, string>();
        string disposition = headers.TryGetValue("content-disposition", out header) ? SplitParameters(header, dispositionParameters) : "";
        string encoding = headers.TryGetValue("content-transfer-encoding", out header) ? header.Trim().ToLowerInvariant() : "";
        string fileName;
        if (!dispositionParameters.TryGetValue("filename", out fileName))
        {
            typeParameters.TryGetValue("name", out fileName);
        }
        byte[] content = Decode(data, bodyStart, end, encoding);
        if (disposition == "attachment" || !string.IsNullOrEmpty(fileName))
        {
            return SaveAttachment(content, DecodeWords(fileName ?? ""), state);
        }
        if (type == "text/plain" && !state.TextSeen)
        {
            state.TextSeen = true;
            state.TextSize = content.Length;
        }
        else if (type == "text/html" && !state.HtmlSeen)
        {
            state.HtmlSeen = true;
            state.HtmlSize = content.Length;
        }
        return true;
    }

    /// <summary>
    /// Parses the part between start and end: its headers, then its body.
    /// </summary>
    private static bool ParsePart(byte[] data, int start, int end, ParseState state)
    {
        int bodyStart = start;
        Dictionary<string, string> headers = ReadHeaders(data, ref bodyStart, end);
        return ParseEntity(data, headers, bodyStart, end, state);
    }

    /// <summary>
    /// Parses each part between the delimiter lines; the line break before a delimiter belongs to
    /// the delimiter. The close delimiter ends the parts.
    /// </summary>
    private static bool ParseMultipart(byte[] data, int start, int end, string delimiter, ParseState state)
    {
        int partStart = -1;
        int pos = start;
        while (pos < end)
        {
            int next;
            string line = ReadLine(data, pos, end, out next).TrimEnd();
            bool close = line == delimiter + "--";
            if (close || line == delimiter)
            {
                if (partStart >= 0)
                {
                    int partEnd = pos;
                    if (partEnd > partStart && data[partEnd - 1] == '\n')
                    {
                        partEnd--;
                    }
                    if (partEnd > partStart && data[partEnd - 1] == '\r')
                    {
                        partEnd--;
                    }
                    if (!ParsePart(data, partStart, partEnd, state))
                    {
                        return false;
                    }
                }
                if (close)
                {
                    return true;
                }
                partStart = next;
            }
            pos = next;
        }
        return partStart < 0 || ParsePart(data, partStart, end, state);
    }

    /// <summary>
    /// The content's bytes: base64 and quoted-printable decoded, anything else as it is.
    /// </summary>
    private static byte[] Decode(byte[] data, int start, int end, string encoding)
    {
        if (encoding == "base64")
        {
            StringBuilder text = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                char c = (char)data[i];
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '+' || c == '/')
                {
                    text.Append(c);
                }
            }
            if (text.Length % 4 == 1)
            {
                text.Length--;
            }
            text.Append('=', (4 - text.Length % 4) % 4);
            return Convert.FromBase64String(text.ToString());
        }
        if (encoding == "quoted-printable")
        {
            return DecodeQuotedPrintable(data, start, end, false);
        }
        byte[] content = new byte[end - start];
        Buffer.BlockCopy(data, start, content, 0, content.Length);
        return content;
    }

    /// <summary>
    /// Decodes =XX escapes (hex digits through Module1.HexDigitValue) and drops soft line breaks;
    /// in an encoded-word (underscores) an underscore is a space.
    /// </summary>
    private static byte[] DecodeQuotedPrintable(byte[] data, int start, int end, bool underscores)
    {
        MemoryStream decoded = new MemoryStream();
        for (int i = start; i < end; i++)
        {
            byte b = data[i];
            if (b == '=' && (i + 1 == end || data[i + 1] == '\n' || (data[i + 1] == '\r' && i + 2 < end && data[i + 2] == '\n')))
            {
                i += i + 1 < end && data[i + 1] == '\r' ? 2 : 1;
            }
            else if (b == '=' && i + 2 < end)
            {
                decoded.WriteByte((byte)(Module1.HexDigitValue(null, (char)data[i + 1]) * 16 + Module1.HexDigitValue(null, (char)data[i + 2])));
                i += 2;
            }
            else
            {
                decoded.WriteByte(underscores && b == '_' ? (byte)' ' : b);
            }
        }
        return decoded.ToArray();
    }

    /// <summary>
    /// Decodes the RFC 2047 encoded-words (B and Q) in text with their charsets; the white space
    /// between two encoded-words goes.
    /// </summary>
    private static string DecodeWords(string text)
    {
        StringBuilder result = new StringBuilder();
        int pos = 0;
        int lastWordEnd = -1;
        while (pos < text.Length)
        {
            int begin = text.IndexOf("=?", pos, StringComparison.Ordinal);
            int charsetEnd = begin < 0 ? -1 : text.IndexOf('?', begin + 2);
            int encodingEnd = charsetEnd < 0 ? -1 : text.IndexOf('?', charsetEnd + 1);
            int wordEnd = encodingEnd < 0 ? -1 : text.IndexOf("?=", encodingEnd + 1, StringComparison.Ordinal);
            if (wordEnd < 0 || encodingEnd != charsetEnd + 2)
            {
                break;
            }
            string between = text.Substring(pos, begin - pos);
            if (lastWordEnd != pos || between.Trim().Length > 0)
            {
                result.Append(between);
            }
            string charset = text.Substring(begin + 2, charsetEnd - begin - 2);
            char kind = char.ToUpperInvariant(text[charsetEnd + 1]);
            string encoded = text.Substring(encodingEnd + 1, wordEnd - encodingEnd - 1);
            try
            {
                byte[] bytes = kind == 'B'
                    ? Decode(Latin1.GetBytes(encoded), 0, encoded.Length, "base64")
                    : DecodeQuotedPrintable(Latin1.GetBytes(encoded), 0, encoded.Length, true);
                result.Append(Encoding.GetEncoding(charset).GetString(bytes));
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException)
            {
                result.Append(text, begin, wordEnd + 2 - begin);
            }
            pos = wordEnd + 2;
            lastWordEnd = pos;
        }
        result.Append(text, pos, text.Length - pos);
        return result.ToString();
    }

    /// <summary>
    /// Writes an attachment into the folder, creating the folder first with CREATE_FOLDER.
    /// </summary>
    private static bool SaveAttachment(byte[] content, string fileName, ParseState state)
    {
        state.Ordinal++;
        if (state.NoSave)
        {
            return true;
        }
        fileName = Path.GetFileName(fileName);
        string saveName = (state.Flags & NameMangling) != 0 || fileName.Length == 0
            ? state.Prefix + state.Ordinal + Path.GetExtension(fileName)
            : state.Prefix + fileName;
        try
        {
            if (!Directory.Exists(state.Folder))
            {
                if ((state.Flags & CreateFolder) == 0)
                {
                    return false;
                }
                Directory.CreateDirectory(state.Folder);
            }
            File.WriteAllBytes(Path.Combine(state.Folder, saveName), content);
            return true;
        }
        catch (IOException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
    }
}
