/*
 * Parses the mail file into the attachment folder and prints the sender, priority and body sizes,
 * then lists the files in that folder. It then briefly uses the maker, the LDAP client and the
 * TNEF parser, each in a using block so it is disposed. The exit code is 2 when arguments are
 * missing, 1 when parsing fails and 0 otherwise.
 */
using System;
using System.IO;
using TORVINIA.MailCarrier.AuxNet;

/// <summary>
/// Parses the mail file named first on the command line, saving its attachments into the folder
/// named second, and prints what the library reports; then uses the other public classes briefly.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: mono Example.exe <mail file> <attachment folder>");
            return 2;
        }
        using (AuxMailParser parser = new AuxMailParser())
        {
            if (!parser.ParseAll(args[0], args[1], "", AuxMailParser.AttachFlag.CREATE_FOLDER))
            {
                Console.Error.WriteLine("could not parse " + args[0]);
                return 1;
            }
            Console.WriteLine("From name:    " + parser.FromName);
            Console.WriteLine("From address: " + parser.FromAddress);
            Console.WriteLine("Priority:     " + parser.Priority);
            Console.WriteLine("Text size:    " + parser.TextContentSize);
            Console.WriteLine("Html size:    " + parser.HtmlContentSize);
            // Directory.GetFiles returns every file in the folder, so files that were already
            // there are listed alongside the ones this parse saved.
            foreach (string file in Directory.GetFiles(args[1]))
            {
                Console.WriteLine("Saved:        " + Path.GetFileName(file) + " (" + new FileInfo(file).Length + " bytes)");
            }
        }

        using (AuxMailMaker maker = new AuxMailMaker())
        {
            maker.Subject = "Hello";
            maker.To.Add(new AuxRcpt("bob@example.com", "Bob"));
            maker.AddExtHeader("X-Tag", "sample");
            Console.WriteLine("Maker:        " + maker.To.Count + " recipient, subject \"" + maker.Subject + "\"");
            // Prints the same values after Reset so the output shows what Reset changed.
            maker.Reset();
            Console.WriteLine("After Reset:  " + maker.To.Count + " recipients, subject \"" + maker.Subject + "\", priority " + maker.Priority);
        }

        using (McLdapClient ldap = new McLdapClient())
        {
            // Close runs before the using block's Dispose, which frees the native client only
            // while _ldap is non-null.
            ldap.Close();
            Console.WriteLine("LDAP client:  closed, last error " + ldap.LastErrorCode);
        }

        using (AuxTnefParser2 tnef = new AuxTnefParser2())
        {
            Console.WriteLine("TNEF parser:  " + tnef.Attachments.Count + " attachments");
        }
        return 0;
    }
}
