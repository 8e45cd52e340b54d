/*
 * Walks the instant-messaging data types through their serialized forms and their argument checks.
 * Each XMPP packet is written to XML by reparse, then read into a fresh instance by roundTrip. The
 * roundTrip output prints whether the fresh instance accepts the XML and what the XML text was. A
 * 256-byte file goes through a FileMessagePacket body and back to disk. Messages, users,
 * preferences and categories go through MessageUtility's binary and XML forms. Invalid constructor
 * and setter arguments are fed through caught, which turns the expected exceptions into one line
 * of text each. The temporary files are deleted only if every earlier step returns normally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Coversant.SoapBox.Base;
using QUAREVIA.IM.Domain.Data;
using QUAREVIA.IM.Domain.Data.Protocol;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 005: XMPP packets through XML text, file transfer, message serialization and the domain rules.
    /// </summary>
    internal static class IMDomainDataExample
    {
        #region Run

        public static void Run(string[] args)
        {
            var command = new ChangeRequestStateCommand("svc@host/desk", new ClientRequest("g-1", 7, "CSR9"), "Closed");
            // Casting the result back works only if CreateInstance gave the packet's own type.
            var readCommand = (ChangeRequestStateCommand)roundTrip(command);
            Console.WriteLine("   -> {0} {1} category {2} {3}", readCommand.Id, readCommand.State, readCommand.RequestCategory, readCommand.CsrNumber);
            var response = (ChangeRequestStateResponse)roundTrip(new ChangeRequestStateResponse(readCommand));
            // The response is built from the read-back command, and comparing its ID with the
            // original command's ID shows whether the ID survived both round trips.
            Console.WriteLine("   -> answers {0}: {1}", command.ID, response.ID == command.ID);
            Console.WriteLine("   -> {0}", ((ChangeDisplayNameRequest)roundTrip(new ChangeDisplayNameRequest("Bob B"))).DisplayName);
            Console.WriteLine("   -> to {0}", roundTrip(new CheckForServiceMessages("svc@host")).To);
            Console.WriteLine("   -> {0}", ((GetCachedMessagesRequest)roundTrip(new GetCachedMessagesRequest(new JabberID("ann@host/desk"), new JabberID("svc@host")))).Recipient);
            Console.WriteLine("   -> {0}", ((GetDelayedMessagesRequest)roundTrip(new GetDelayedMessagesRequest(new JabberID("svc@host"), new JabberID("ann@host/desk")))).ForUser);
            var remove = (RemoveMessageFromCacheRequest)roundTrip(new RemoveMessageFromCacheRequest(new JabberID("ann@host/desk"), "m1", new JabberID("svc@host")));
            Console.WriteLine("   -> {0} {1}", remove.Recipient, remove.MessageId);
            // The body holds non-ASCII characters, which must come through the XML text unchanged.
            Console.WriteLine("   -> {0}", ((FileMessagePacket)roundTrip(new FileMessagePacket(new JabberID("ann@host")) { Body = "Aé€" })).Body);
            // A fresh command is tested against XML written by a different packet type.
            Console.WriteLine("   a cached-messages request matches a state command: {0}", new ChangeRequestStateCommand().MatchesXML(reparse(new GetCachedMessagesRequest(new JabberID("a@h"), new JabberID("s@h")))));
            // Each lambda passes an empty or null argument; caught prints the exception it raised,
            // or "no exception".
            foreach (Action check in new Action[] { () => new ChangeDisplayNameRequest(""), () => new ChangeRequestStateCommand("s@h", null, "x"), () => new GetCachedMessagesRequest(null, null), () => new RemoveMessageFromCacheRequest(new JabberID("a@h"), "", null) })
            {
                Console.WriteLine("   {0}", caught(check));
            }

            // GetTempFileName creates each file empty, so both paths exist before they are
            // written.
            var source = Path.GetTempFileName();
            var target = Path.GetTempFileName();
            // The source holds the values 0 to 255 once each, so the transfer must carry every
            // byte value.
            File.WriteAllBytes(source, Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
            var packet = new FileMessagePacket(new JabberID("ann@host"));
            packet.ReadFromFile(source);
            // A new instance filled from reparsed XML plays the receiving side; it never shares
            // state with the sending packet.
            var received = (FileMessagePacket)packet.CreateInstance();
            received.SetProperties(reparse(packet));
            received.SaveToFile(target);
            // The byte-for-byte comparison, not the lengths, decides "identical".
            Console.WriteLine("2. {0} bytes sent as a {1}-character body, saved back identical: {2}", new FileInfo(source).Length, packet.Body.Length, File.ReadAllBytes(source).SequenceEqual(File.ReadAllBytes(target)));

            var recipients = new List<Contact> { new Contact("ann", "Ann", "desk", UserStatus.Available, false), new Contact("bob", "Bob", "desk", UserStatus.Unavailable, true) };
            var broadcast = (BroadcastMessage)MessageUtility.Deserialize(MessageUtility.Serialize(new BroadcastMessage(recipients, "cs@host", "Market closes early")));
            Console.WriteLine("3. broadcast: {0} to {1}", broadcast.Text, string.Join(", ", broadcast.Recipients.Select(c => c.DisplayName + " (" + c.Status + ")")));
            var chat = (ChatMessage)MessageUtility.Deserialize(MessageUtility.Serialize(new ChatMessage("ann@host", "bob@host", "hi", "m7")));
            var file = (FileMessage)MessageUtility.Deserialize(MessageUtility.Serialize(new FileMessage("ann@host", new FileInfo(source))));
            Console.WriteLine("   chat {0} from {1}: {2}; file {3}", chat.MessageId, chat.From, chat.Text, file.File.Name == Path.GetFileName(source));
            var user = new User("ann", 3, "1.0", "ACME", "ann@acme.example", "Ann", "Lee", UserRole.Unknown, "desk", "Ann L");
            var preferences = new IMPreferences(true, "Ann L", 30, false, new List<MessageTemplate> { new MessageTemplate("F2", "On my way") });
            Console.WriteLine("   binary: user {0}, preferences timeout {1}", ((User)MessageUtility.Deserialize(MessageUtility.Serialize(user))).LastName, ((IMPreferences)MessageUtility.Deserialize(MessageUtility.Serialize(preferences))).BroadcastTimeout);
            var xmlUser = MessageUtility.DeserializeFromXml<User>(MessageUtility.SerializeToXml(user));
            var xmlPreferences = MessageUtility.DeserializeFromXml<IMPreferences>(MessageUtility.SerializeToXml(preferences));
            var categories = MessageUtility.DeserializeFromXml<List<RequestCategory>>(MessageUtility.SerializeToXml(new List<RequestCategory> { new RequestCategory(1, "Billing"), new RequestCategory(2, "Refunds", 1) }));
            Console.WriteLine("   xml: user {0} {1}; template {2} = {3}; categories {4}", xmlUser.UserId, xmlUser.Email, xmlPreferences.MessageTemplates[0].KeyStroke, xmlPreferences.MessageTemplates[0].Message, string.Join(", ", categories.Select(c => c.Id + ":" + c + "<" + c.ParentCategoryId)));
            // The second check reads user XML as IMPreferences, and "<<" is not well-formed XML,
            // so both test the negative answer.
            Console.WriteLine("   user xml is a User {0}, is IMPreferences {1}, \"<<\" is a User {2}", MessageUtility.CanBeDeserializedFromXml<User>(MessageUtility.SerializeToXml(user)), MessageUtility.CanBeDeserializedFromXml<IMPreferences>(MessageUtility.SerializeToXml(user)), MessageUtility.CanBeDeserializedFromXml<User>("<<"));
            // Only the exception types caught accepts are turned into text; any other type thrown
            // by Deserialize ends Run here.
            Console.WriteLine("   {0}", caught(() => MessageUtility.Deserialize("")));
            File.Delete(source);
            File.Delete(target);

            Console.WriteLine("4. {0}", caught(() => new Contact("", "Ann", "desk", UserStatus.Available, false)));
            // C# allows casting any int to an enum type, so the cast itself does not fail.
            Console.WriteLine("   {0}", caught(() => new Contact("ann", "Ann", "desk", (UserStatus)9, false)));
            Console.WriteLine("   {0}", caught(() => user.Role = (UserRole)9));
            Console.WriteLine("   {0}", caught(() => new IMPreferences(true, "Ann", 0, true)));
            Console.WriteLine("   {0}", caught(() => preferences.DisplayName = null));
            Console.WriteLine("   category 0 valid {0}, category 4 valid {1}, Empty \"{2}\"; {3}", new RequestCategory("New").IsValid, new RequestCategory(4, "Fx").IsValid, RequestCategory.Empty, caught(() => new RequestCategory(-1, "x")));
            // The clone's template list is cleared and the original's count is printed, which
            // shows whether Clone copied the list or shares it.
            var clone = (IMPreferences)preferences.Clone();
            clone.MessageTemplates.Clear();
            var template = (MessageTemplate)preferences.MessageTemplates[0].Clone();
            Console.WriteLine("   clone {0} {1}s, original keeps {2} template(s); template clone {3} = {4}", clone.DisplayName, clone.BroadcastTimeout, preferences.MessageTemplates.Count, template.KeyStroke, template.Message);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// GetProperties writes the packet into the first document; reloading its OuterXml gives a
        /// document parsed from plain text, as a receiver would get it.
        /// </summary>
        private static XmlDocument reparse(Packet packet)
        {
            var document = new XmlDocument();
            packet.GetProperties(document);
            var reparsed = new XmlDocument();
            reparsed.LoadXml(document.OuterXml);
            return reparsed;
        }

        /// <summary>
        /// MatchesXML is tested before SetProperties, so the printout shows whether the new
        /// instance would accept this XML.
        /// </summary>
        private static Packet roundTrip(Packet packet)
        {
            var document = reparse(packet);
            var read = packet.CreateInstance();
            // Only the command packet's line gets "1.", so the packets in the first section share
            // one number.
            Console.WriteLine("{0} {1}: {2}", packet is ChangeRequestStateCommand ? "1." : "  ", read.MatchesXML(document) ? "matches" : "does not match", document.OuterXml);
            read.SetProperties(document);
            return read;
        }

        /// <summary>
        /// The filter also admits subclasses of ArgumentException, such as ArgumentNullException
        /// and ArgumentOutOfRangeException.
        /// </summary>
        private static string caught(Action action)
        {
            try
            {
                action();
                return "no exception";
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidEnumArgumentException || e is FormatException)
            {
                // Newlines are replaced because an argument exception's message can put the
                // parameter name on its own line.
                return e.GetType().Name + ": " + e.Message.Replace(Environment.NewLine, " ");
            }
        }

        #endregion
    }
}
