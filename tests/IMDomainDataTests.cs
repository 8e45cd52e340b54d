/*
 * Checks the instant-messaging data layer in four ways. Packets are written to XML text and read
 * back into fresh instances. Message and profile objects go through MessageUtility's binary and
 * XML serializers. Packet and domain constructors and setters reject bad arguments. A file is
 * carried byte for byte in a packet body. The private helpers chain together: toXml produces a
 * reparsed document, roundTrip uses it to check that the packet's own type recognises and rebuilds
 * it, and copy wraps a binary serialize and deserialize pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Coversant.SoapBox.Base;
using QUAREVIA.IM.Domain.Data;
using QUAREVIA.IM.Domain.Data.Protocol;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 005: XMPP packets, file transfer, message serialization and the IM domain rules.
    /// </summary>
    public class IMDomainDataTests
    {
        #region Helpers

        /// <summary>
        /// Writes the packet's properties into a new document, then reparses its OuterXml, so later
        /// reads see only what survives as text and not in-memory node state.
        /// </summary>
        private static XmlDocument toXml(Packet packet)
        {
            var document = new XmlDocument();
            packet.GetProperties(document);
            var reparsed = new XmlDocument();
            reparsed.LoadXml(document.OuterXml);
            return reparsed;
        }

        private static T roundTrip<T>(T packet)
            where T : Packet
        {
            var document = toXml(packet);
            // CreateInstance must give the same concrete type, and that instance must recognise
            // the document through MatchesXML before SetProperties fills it; the test stops at
            // whichever of the three fails first.
            var read = packet.CreateInstance();
            Assert.IsType<T>(read);
            Assert.True(read.MatchesXML(document));
            read.SetProperties(document);
            return (T)read;
        }

        private static T copy<T>(T value)
        {
            // Serialize's result feeds straight into Deserialize, and the cast fails if a
            // different type comes back.
            return (T)MessageUtility.Deserialize(MessageUtility.Serialize(value));
        }

        #endregion

        [Fact]
        public void PacketsRoundTripThroughXmlText()
        {
            var service = new JabberID("svc@host/desk");
            var ann = new JabberID("ann@host/home");
            // ClientRequest's three arguments are read back as Id, RequestCategory and CsrNumber,
            // which the first assertion below checks.
            var command = roundTrip(new ChangeRequestStateCommand("svc@host/desk", new ClientRequest("g-1", 7, "CSR9"), "Closed"));
            // The response is built from the command, so it carries the command's ID and takes the
            // command's To address as its From.
            var response = roundTrip(new ChangeRequestStateResponse(command));
            var cached = roundTrip(new GetCachedMessagesRequest(ann, service));
            var delayed = roundTrip(new GetDelayedMessagesRequest(service, ann));
            var remove = roundTrip(new RemoveMessageFromCacheRequest(ann, "m1", service));

            Assert.Equal(new[] { "g-1", "Closed", "7", "CSR9", "svc@host/desk" }, new[] { command.Id, command.State, command.RequestCategory.ToString(), command.CsrNumber, command.To.ToString() });
            Assert.Equal(command.ID, response.ID);
            Assert.Equal("svc@host/desk", response.From.ToString());
            Assert.Equal("Bob B", roundTrip(new ChangeDisplayNameRequest("Bob B")).DisplayName);
            // CheckForServiceMessages keeps the bare address it was given, so JabberIDWithResource
            // holds no resource part.
            Assert.Equal("svc@host", roundTrip(new CheckForServiceMessages("svc@host")).To.JabberIDWithResource);
            // Recipient comes back without the "/home" resource, while ForUser on the next line
            // keeps it.
            Assert.Equal("ann@host", cached.Recipient);
            Assert.Equal("ann@host/home", delayed.ForUser);
            Assert.Equal(new[] { "ann@host", "m1" }, new[] { remove.Recipient, remove.MessageId });
            // Non-ASCII letters, the euro sign and a CRLF pair must survive the XML text round
            // trip unchanged.
            Assert.Equal("Aé€\r\n", roundTrip(new FileMessagePacket(ann) { Body = "Aé€\r\n" }).Body);

            // Each packet type must refuse a document written by a different packet type.
            Assert.False(new ChangeRequestStateCommand().MatchesXML(toXml(cached)));
            Assert.False(new CheckForServiceMessages().MatchesXML(toXml(remove)));
            Assert.False(new FileMessagePacket().MatchesXML(toXml(new ChangeDisplayNameRequest("x"))));
        }

        [Fact]
        public void PacketArgumentsAreCheckedAndBadCategoryReadsAsZero()
        {
            // An empty display name is refused; the lines below check which parameter each
            // constructor names when it throws.
            Assert.Throws<ArgumentException>(() => new ChangeDisplayNameRequest(""));
            Assert.Equal("request", Assert.Throws<ArgumentNullException>(() => new ChangeRequestStateCommand("s@h", null, "x")).ParamName);
            Assert.Equal("recipient", Assert.Throws<ArgumentException>(() => new GetCachedMessagesRequest(null, null)).ParamName);
            Assert.Equal("recipient", Assert.Throws<ArgumentException>(() => new RemoveMessageFromCacheRequest(null, "m", null)).ParamName);
            Assert.Equal("messageId", Assert.Throws<ArgumentException>(() => new RemoveMessageFromCacheRequest(new JabberID("a@h"), "", null)).ParamName);

            // The command is written with category 3, and then its RequestCategory text is
            // replaced in place under the query element.
            var document = toXml(new ChangeRequestStateCommand("s@h", new ClientRequest("g", 3, "c"), "Open"));
            // 99999999999 is beyond Int32.MaxValue (2147483647), so it cannot be read as an int.
            document.DocumentElement["query"]["RequestCategory"].InnerText = "99999999999";
            // Starting from 5 shows that the unreadable text overwrites the field with 0 rather
            // than leaving the old value.
            var read = new ChangeRequestStateCommand { RequestCategory = 5 };
            read.SetProperties(document);
            Assert.Equal(0, read.RequestCategory);
        }

        [Fact]
        public void FileIsCarriedInTheBodyByteForByte()
        {
            var source = Path.GetTempFileName();
            var target = Path.GetTempFileName();
            try
            {
                // Covers all 256 byte values, 0 through 255, so every possible byte passes through
                // the body.
                var bytes = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
                File.WriteAllBytes(source, bytes);
                var packet = new FileMessagePacket(new JabberID("ann@host"));

                // ReadFromFile puts the file into Body as one character per byte.
                packet.ReadFromFile(source);
                var received = roundTrip(packet);
                received.SaveToFile(target);

                // Byte 0x80 shows up in the body as '€', so the body holds text characters rather
                // than raw byte codes, yet the next assertion still gets every byte back.
                Assert.Equal('€', packet.Body[0x80]);
                Assert.Equal(bytes, File.ReadAllBytes(target));
            }
            finally
            {
                // Both temp files are removed even when an assertion fails.
                File.Delete(source);
                File.Delete(target);
            }
        }

        [Fact]
        public void MessagesAndProfilesSurviveBinarySerialization()
        {
            // Contact takes its arguments in this order: user id, display name, group, status and
            // a flag; DomainValuesKeepTheirRules checks the same order.
            var recipients = new List<Contact> { new Contact("ann", "Ann", "desk", UserStatus.Available, false) };
            var broadcast = copy(new BroadcastMessage(recipients, "cs@host", "closing"));
            var chat = copy(new ChatMessage("ann@host", "bob@host", "hi", "m7"));
            var file = copy(new FileMessage("ann@host", "bob@host", new FileInfo("/tmp/report.csv"), "report"));
            var user = copy(new User("ann", 3, "1.0", "ACME", "a@x", "Ann", "Lee", UserRole.Unknown, "desk", "Ann L"));
            var preferences = copy(new IMPreferences(false, "Ann", 30, false, new List<MessageTemplate> { new MessageTemplate("F2", "ok") }));
            var id = Guid.NewGuid();
            var protocol = copy(new ProtocolMessage { Id = id });

            Assert.Equal("ann", Assert.Single(broadcast.Recipients).UserId);
            Assert.Equal("closing", broadcast.Text);
            Assert.Equal(new[] { "ann@host", "bob@host", "hi", "m7" }, new[] { chat.To, chat.From, chat.Text, chat.MessageId });
            // The chat message's time comes back marked as UTC.
            Assert.Equal(DateTimeKind.Utc, chat.Time.Kind);
            // Only the FileInfo's name is compared, so the path need not exist.
            Assert.Equal("report.csv", file.File.Name);
            Assert.Equal("Lee", user.LastName);
            Assert.Equal("ok", preferences.MessageTemplates[0].Message);
            Assert.Equal(id, protocol.Id);
            Assert.Throws<ArgumentNullException>(() => MessageUtility.Serialize(null));
            Assert.Throws<ArgumentException>(() => MessageUtility.Deserialize(""));
            Assert.Throws<ArgumentException>(() => MessageUtility.Deserialize(null));
            // A StringBuilder passes through Serialize, but Deserialize throws
            // SerializationException for it.
            Assert.Throws<SerializationException>(() => MessageUtility.Deserialize(MessageUtility.Serialize(new StringBuilder("not a message"))));
        }

        [Fact]
        public void ProfilesSurviveXmlSerialization()
        {
            var user = new User("ann", 3, "1.0", "ACME", "a@x", "Ann", "Lee", UserRole.Unknown, "desk", "Ann L");
            var preferences = new IMPreferences(true, "Ann", 45, true, new List<MessageTemplate> { new MessageTemplate("F2", "ok") });
            // The first category is given no parent and reads back with ParentCategoryId 0; the
            // second names 1 as its parent.
            var categories = new List<RequestCategory> { new RequestCategory(1, "Billing"), new RequestCategory(2, "Refunds", 1) };
            var userXml = MessageUtility.SerializeToXml(user);

            var readUser = MessageUtility.DeserializeFromXml<User>(userXml);
            var readPreferences = MessageUtility.DeserializeFromXml<IMPreferences>(MessageUtility.SerializeToXml(preferences));
            var readCategories = MessageUtility.DeserializeFromXml<List<RequestCategory>>(MessageUtility.SerializeToXml(categories));

            // SystemId is compared as a uint, hence 3u.
            Assert.Equal(new object[] { "ann", 3u, "a@x", "Ann L" }, new object[] { readUser.UserId, readUser.SystemId, readUser.Email, readUser.DisplayName });
            Assert.Equal(45, readPreferences.BroadcastTimeout);
            Assert.Equal("F2", Assert.Single(readPreferences.MessageTemplates).KeyStroke);
            Assert.Equal(new[] { "1 Billing 0", "2 Refunds 1" }, readCategories.Select(c => c.Id + " " + c.Name + " " + c.ParentCategoryId));
            // The User XML is recognised only as a User: checking the same text as IMPreferences
            // returns false, malformed "<<" returns false, and empty text throws.
            Assert.True(MessageUtility.CanBeDeserializedFromXml<User>(userXml));
            Assert.False(MessageUtility.CanBeDeserializedFromXml<IMPreferences>(userXml));
            Assert.False(MessageUtility.CanBeDeserializedFromXml<User>("<<"));
            Assert.Throws<ArgumentException>(() => MessageUtility.CanBeDeserializedFromXml<User>(""));
            Assert.Throws<ArgumentException>(() => MessageUtility.DeserializeFromXml<User>(null));
            Assert.Throws<ArgumentNullException>(() => MessageUtility.SerializeToXml(null));
        }

        [Fact]
        public void DomainValuesKeepTheirRules()
        {
            Assert.Throws<ArgumentException>(() => new Contact("", "Ann", "g", UserStatus.Available, false));
            Assert.Throws<ArgumentException>(() => new Contact("ann", "", "g", UserStatus.Available, false));
            Assert.Throws<ArgumentException>(() => new Contact("ann", "Ann", null, UserStatus.Available, false));
            // 5 lies outside the UserStatus values, so the enum check throws instead of storing
            // it.
            Assert.Throws<InvalidEnumArgumentException>(() => new Contact("ann", "Ann", "g", (UserStatus)5, false));
            Assert.Equal("email", Assert.Throws<ArgumentNullException>(() => new User("ann", 1, "1", "c", null, "f", "l", UserRole.Unknown, "g", "d")).ParamName);
            Assert.Throws<InvalidEnumArgumentException>(() => new User { Role = (UserRole)5 });
            var user = new User { UserId = "ann" };
            // Setting UserId to "" is ignored and "ann" is kept, whereas the constructors throw on
            // bad input.
            user.UserId = "";
            Assert.Equal("ann", user.UserId);

            // An empty display name throws ArgumentNullException here, not ArgumentException; a
            // timeout of 0 is rejected in the same way as the -1 below.
            Assert.Throws<ArgumentNullException>(() => new IMPreferences(true, "", 10, true));
            Assert.Throws<ArgumentException>(() => new IMPreferences(true, "Ann", 0, true));
            var preferences = new IMPreferences(true, "Ann", 10, true, new List<MessageTemplate> { new MessageTemplate("F2", "ok") });
            Assert.Throws<ArgumentNullException>(() => preferences.DisplayName = null);
            Assert.Throws<ArgumentException>(() => preferences.BroadcastTimeout = -1);
            // Clone copies the template list and the display name, so clearing and renaming the
            // clone leaves the original untouched.
            var clone = (IMPreferences)preferences.Clone();
            clone.MessageTemplates.Clear();
            clone.DisplayName = "Bob";
            Assert.Equal("Ann", preferences.DisplayName);
            Assert.Single(preferences.MessageTemplates);
            // A default-constructed IMPreferences clones with an empty display name, not null.
            Assert.Equal("", ((IMPreferences)new IMPreferences().Clone()).DisplayName);
            var template = (MessageTemplate)preferences.MessageTemplates[0].Clone();
            Assert.NotSame(preferences.MessageTemplates[0], template);
            Assert.Equal("ok", template.Message);

            // A category made from a name alone is invalid; giving it an id such as 4 makes it
            // valid.
            Assert.False(new RequestCategory("New").IsValid);
            Assert.True(new RequestCategory(4, "Fx").IsValid);
            Assert.False(RequestCategory.Empty.IsValid);
            Assert.Equal("", RequestCategory.Empty.ToString());
            // A negative parent id is refused, and the exception names parentCategoryId.
            Assert.Equal("parentCategoryId", Assert.Throws<ArgumentException>(() => new RequestCategory(1, "x", -1)).ParamName);
        }
    }
}
