/*
 * Checks how three library types behave from construction to teardown. An LDAP client must survive
 * repeated Close and Dispose with no session open. A TNEF parser's attachment list must start
 * empty. A mail builder's Reset must restore defaults and empty its lists without replacing them.
 */
using System;
using System.Collections.Generic;
using TORVINIA.MailCarrier.AuxNet;
using Xunit;

public class LifecycleTests
{
    [Fact]
    public void LdapClientClosesWithoutSessionAndDisposesOnce()
    {
        McLdapClient client = new McLdapClient();
        Assert.Equal(0, client.LastErrorCode);
        // Close is called twice before any connection exists, then Dispose twice; the test passes
        // only if no call throws.
        client.Close();
        client.Close();
        client.Dispose();
        client.Dispose();
    }

    [Fact]
    public void TnefParserStartsEmptyAndDisposesOnce()
    {
        AuxTnefParser2 parser = new AuxTnefParser2();
        Assert.Empty(parser.Attachments);
        // Each read of Attachments returns a distinct object rather than one shared list.
        Assert.NotSame(parser.Attachments, parser.Attachments);
        parser.Dispose();
        parser.Dispose();
    }

    [Fact]
    public void MailMakerResetRestoresDefaultsAndKeepsLists()
    {
        HeaderProbe maker = new HeaderProbe();
        // These references are taken before Reset so the later Assert.Same checks can show that
        // Reset empties the lists in place instead of allocating new ones.
        List<AuxRcpt> to = maker.To;
        List<AuxAttachFile> files = maker.AttachFiles;
        maker.Subject = "s";
        maker.Body = "b";
        maker.Priority = AuxMailMaker.PriorityType.High;
        maker.Encoding = AuxMailMaker.EncodingType.QuotedPrintable;
        maker.BodyFormat = AuxMailMaker.BodyFormatType.Html;
        maker.ScheduleTime = new DateTime(2020, 5, 6);
        to.Add(new AuxRcpt("a@example.com"));
        maker.Cc.Add(new AuxRcpt("c@example.com"));
        files.Add(new AuxAttachFile("f", "f"));
        maker.RelateFiles.Add(new AuxAttachFile("r", "r"));
        maker.AddExtHeader("X-Mailer", "other");

        maker.Reset();

        Assert.Equal("", maker.Subject);
        Assert.Equal("", maker.Body);
        Assert.Equal(AuxMailMaker.PriorityType.Normal, maker.Priority);
        Assert.Equal(AuxMailMaker.EncodingType.Base64, maker.Encoding);
        Assert.Equal(AuxMailMaker.BodyFormatType.Text, maker.BodyFormat);
        Assert.Equal(new DateTime(1900, 1, 1), maker.ScheduleTime);
        Assert.Same(to, maker.To);
        Assert.Same(files, maker.AttachFiles);
        Assert.Empty(maker.To);
        Assert.Empty(maker.Cc);
        Assert.Empty(maker.AttachFiles);
        Assert.Empty(maker.RelateFiles);
        // Reset drops the added header and reseeds the extension headers with exactly one X-Mailer
        // entry; the dictionary comparison fails on any extra or missing key.
        Assert.Equal(new Dictionary<string, string> { { "X-Mailer", "MailCarrier Mail Server" } }, maker.Headers);
        maker.Dispose();
    }

    /// <summary>
    /// The subclass exposes the inherited _extHeaders field so the test can read what Reset leaves
    /// behind.
    /// </summary>
    private class HeaderProbe : AuxMailMaker
    {
        public Dictionary<string, string> Headers => _extHeaders;
    }
}
