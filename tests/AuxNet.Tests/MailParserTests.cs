/*
 * Runs the mail parser over raw MIME text, read from a file by ParseAll or passed as a string to
 * ParseAllEx. It checks the decoded sender, the priority, the text and HTML body sizes, and the
 * attachment files written to a folder. Each test instance owns its own temporary directory, which
 * xUnit's call to Dispose deletes recursively afterwards. AttachFlag values choose how attachment
 * files are named and whether a missing target folder may be created.
 */
using System;
using System.IO;
using TORVINIA.MailCarrier.AuxNet;
using Xunit;

public class MailParserTests : IDisposable
{
    /// <summary>
    /// The "N" format gives a hyphen-free GUID suffix, so concurrently running instances get
    /// separate directories.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "auxnet-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(_dir))
        {
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>
    /// Builds one base64 part of the b1 multipart: it opens with the "--b1" delimiter line and ends
    /// with CRLF.
    /// </summary>
    private static string Attachment(string name, string base64) =>
        "--b1\r\nContent-Type: application/octet-stream; name=\"" + name + "\"\r\n" +
        "Content-Transfer-Encoding: base64\r\n\r\n" + base64 + "\r\n";

    /// <summary>
    /// from is prepended verbatim, so a non-empty value must end with CRLF; the closing "--b1--"
    /// delimiter ends the multipart.
    /// </summary>
    private static string Message(string from, params string[] parts) =>
        from + "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n" + string.Concat(parts) + "--b1--\r\n";

    [Fact]
    public void ParseAllReadsSenderPriorityBodiesAndSavesAttachment()
    {
        Directory.CreateDirectory(_dir);
        string path = Path.Combine(_dir, "mail.eml");
        // The boundary parameter is folded onto a continuation line, and the plain and HTML
        // alternatives sit in a nested b2 multipart, so the parser must unfold headers and descend
        // into inner parts.
        File.WriteAllText(path,
            "From: \"=?utf-8?B?7ZWc6rWt?=\" <kim@example.com>\r\nX-Priority: 5 (Lowest)\r\n" +
            "Content-Type: multipart/mixed;\r\n boundary=\"b1\"\r\n\r\npreamble\r\n" +
            "--b1\r\nContent-Type: multipart/alternative; boundary=b2\r\n\r\n" +
            "--b2\r\nContent-Type: text/plain\r\n\r\nplain text\r\n" +
            "--b2\r\nContent-Type: text/html\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\n<b>html</b>=\r\n--b2--\r\n" +
            "--b1\r\nContent-Type: text/plain\r\nContent-Disposition: attachment; filename=\"a.txt\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n\r\naGVs\r\nbG8=\r\n--b1--\r\n");
        string folder = Path.Combine(_dir, "out");
        Directory.CreateDirectory(folder);

        using (AuxMailParser parser = new AuxMailParser())
        {
            Assert.True(parser.ParseAll(path, folder, "p_", AuxMailParser.AttachFlag.ATTACH_FILENAME));
            Assert.Equal("한국", parser.FromName);
            Assert.Equal("kim@example.com", parser.FromAddress);
            Assert.Equal(5, parser.Priority);
            // "plain text" is 10 characters, and "<b>html</b>" is 11 once quoted-printable
            // decoding removes the trailing soft break "=".
            Assert.Equal(10, parser.TextContentSize);
            Assert.Equal(11, parser.HtmlContentSize);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "p_a.txt")));
        }
    }

    [Fact]
    public void ParseAllExDecodesQuotedPrintableAndReplacesEarlierResults()
    {
        using (AuxMailParser parser = new AuxMailParser())
        {
            Assert.True(parser.ParseAllEx("From: a@example.com\r\nX-Priority: 1\r\nContent-Type: text/plain\r\n\r\nabc", _dir, "", 0));
            Assert.Equal(1, parser.Priority);
            Assert.Equal(3, parser.TextContentSize);

            // This second call on the same parser uses bare LF line endings. The asserts below
            // show that earlier results are replaced: with no From header the name and address are
            // empty, and with no X-Priority the priority reads 3.
            Assert.True(parser.ParseAllEx("Content-Type: text/html\nContent-Transfer-Encoding: quoted-printable\n\n" +
                "<p>caf=C3=A9 =\nau lait</p>", _dir, "", 0));
            Assert.Equal("", parser.FromName);
            Assert.Equal("", parser.FromAddress);
            Assert.Equal(3, parser.Priority);
            Assert.Equal(0, parser.TextContentSize);
            // "=\n" joins the two lines and "=C3=A9" is é, two bytes in UTF-8, so the expected
            // size is the character length plus one, which matches a byte count.
            Assert.Equal("<p>café au lait</p>".Length + 1, parser.HtmlContentSize);
        }
    }

    /// <summary>
    /// The cases are a Q-encoded word, two adjacent B-encoded words in different Korean charsets
    /// joined into one name, raw non-ASCII text, a bare address with no display name, and an
    /// unknown charset whose encoded word comes back unchanged.
    /// </summary>
    [Theory]
    [InlineData("From: =?iso-8859-1?Q?Andr=E9_M?= <a@x>\r\n", "André M", "a@x")]
    [InlineData("From: =?euc-kr?B?x9GxuQ==?= =?ks_c_5601-1987?B?vu4=?= <k@x>\r\n", "한국어", "k@x")]
    [InlineData("From: 김철수 <kim@x.kr>\r\n", "김철수", "kim@x.kr")]
    [InlineData("From: plain@x\r\n", "", "plain@x")]
    [InlineData("From: =?x-none?B?YQ==?= <u@x>\r\n", "=?x-none?B?YQ==?=", "u@x")]
    public void FromGivesDecodedNameAndAddress(string from, string name, string address)
    {
        using (AuxMailParser parser = new AuxMailParser())
        {
            Assert.True(parser.ParseAllEx(from + "\r\nbody", _dir, "", 0));
            Assert.Equal(name, parser.FromName);
            Assert.Equal(address, parser.FromAddress);
        }
    }

    [Fact]
    public void UnreadableFileFails()
    {
        using (AuxMailParser parser = new AuxMailParser())
        {
            // A nonexistent path and an empty path both make ParseAll return false rather than
            // throw.
            Assert.False(parser.ParseAll(Path.Combine(_dir, "missing.eml"), _dir, "", 0));
            Assert.False(parser.ParseAll("", _dir, "", 0));
        }
    }

    [Fact]
    public void MissingFolderFailsUnlessCreateFolder()
    {
        // The first part is an attachment with no file name, which the final asserts show is saved
        // as "1".
        string mail = Message("", "--b1\r\nContent-Disposition: attachment\r\n\r\nnameless\r\n", Attachment("x.bin", "AAEC"));
        string folder = Path.Combine(_dir, "a", "b");
        using (AuxMailParser parser = new AuxMailParser())
        {
            // Without CREATE_FOLDER the missing nested folder makes the call fail and nothing is
            // created; with it, both levels are created and the files written.
            Assert.False(parser.ParseAllEx(mail, folder, "", AuxMailParser.AttachFlag.ATTACH_FILENAME));
            Assert.False(Directory.Exists(folder));
            Assert.True(parser.ParseAllEx(mail, folder, "", AuxMailParser.AttachFlag.CREATE_FOLDER));
            Assert.Equal("nameless", File.ReadAllText(Path.Combine(folder, "1")));
            Assert.Equal(new byte[] { 0, 1, 2 }, File.ReadAllBytes(Path.Combine(folder, "x.bin")));
        }
    }

    [Fact]
    public void NameManglingKeepsSameNamedAttachments()
    {
        string mail = Message("", Attachment("=?utf-8?Q?r=C3=A9sum=C3=A9.doc?=", "AQ=="), Attachment("=?utf-8?Q?r=C3=A9sum=C3=A9.doc?=", "AgI="));
        using (AuxMailParser parser = new AuxMailParser())
        {
            // Name mangling builds each file name from the prefix, a running number and the
            // original extension, so the two identically named attachments land in m1.doc and
            // m2.doc.
            Assert.True(parser.ParseAllEx(mail, _dir, "m", AuxMailParser.AttachFlag.CREATE_FOLDER | AuxMailParser.AttachFlag.ATTACH_NAMEMANGLING));
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(_dir, "m1.doc")));
            Assert.Equal(new byte[] { 2, 2 }, File.ReadAllBytes(Path.Combine(_dir, "m2.doc")));

            // ATTACH_FILENAME uses the decoded name, so the second attachment overwrites the first
            // and the file holds the last payload.
            Assert.True(parser.ParseAllEx(mail, _dir, "n", AuxMailParser.AttachFlag.ATTACH_FILENAME));
            Assert.Equal(new byte[] { 2, 2 }, File.ReadAllBytes(Path.Combine(_dir, "nrésumé.doc")));
        }
    }

    [Fact]
    public void FifthArgumentWritesNothing()
    {
        string folder = Path.Combine(_dir, "none");
        using (AuxMailParser parser = new AuxMailParser())
        {
            // With the extra true argument the call still reports success, yet even with
            // CREATE_FOLDER set the folder is never made.
            Assert.True(parser.ParseAllEx(Message("", Attachment("x.bin", "AAEC")), folder, "", AuxMailParser.AttachFlag.CREATE_FOLDER, true));
            Assert.False(Directory.Exists(folder));
        }
    }
}
