/*
 * Exercises the framework's test doubles: a configuration reader that loads instance settings from
 * an embedded XML resource and converts optional arguments, a data loader that hands back queued
 * results in order, mail and email senders that report sends through events or callbacks, an
 * enablement manager and an INI file stub. Each test builds its double directly and checks it only
 * through its public calls. The tests share no state, except that one changes the thread culture
 * and puts it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Xml;
using QUAREVIA.Framework.Service.DataAccessLayerContract;
using QUAREVIA.Framework.Service.IniFileContract;
using QUAREVIA.Framework.Service.MailManagerContract;
using QUAREVIA.Framework.Domain.DataContract.Observers;
using QUAREVIA.Framework.Test.Mocks.Components;
using QUAREVIA.Framework.Test.Mocks.Configuration;
using QUAREVIA.Framework.Test.Mocks.DataAccessLayer;
using QUAREVIA.Framework.Test.Mocks.EmailSender;
using QUAREVIA.Framework.Test.Mocks.EnablementManager;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 002: the framework test doubles and the configuration they read.
    /// </summary>
    public class TestMocksTests
    {
        #region Helpers

        /// <summary>
        /// Has no members; it is only the type whose resource the reader looks up, and the
        /// assertions below show that this resource is not well-formed XML.
        /// </summary>
        private static class Broken
        {
        }

        #endregion

        [Fact]
        public void ConfigurationIsReadFromTheEmbeddedResource()
        {
            // The reader finds its XML by the given type; the resource for this test class defines
            // instances named feed and bare but not orders.
            var reader = new ConfigurationReader(typeof(TestMocksTests));

            var configuration = reader.GetInstanceConfiguration("feed");

            // The feed instance carries three arguments, and its Configuration maps element names
            // to XML elements, here a server element whose port attribute is 1.
            Assert.Equal(3, configuration.Arguments.Count);
            Assert.Equal("1", configuration.Configuration["server"].GetAttribute("port"));
            // An instance without nested XML gives a null Configuration rather than an empty one,
            // and an unknown name throws with that name quoted in the message.
            Assert.Null(reader.GetInstanceConfiguration("bare").Configuration);
            Assert.Contains("'orders'", Assert.Throws<ConfigurationNotFoundException>(() => reader.GetInstanceConfiguration("orders")).Message);
            // Without a matching resource the constructor itself throws. A malformed resource
            // found by type is wrapped, so the XmlException becomes the InnerException, whereas
            // naming the resource explicitly lets the XmlException escape unwrapped.
            Assert.Contains("Could not find resource", Assert.Throws<ConfigurationNotFoundException>(() => new ConfigurationReader(typeof(ConfigurationReader))).Message);
            Assert.IsType<XmlException>(Assert.Throws<ConfigurationNotFoundException>(() => new ConfigurationReader(typeof(Broken))).InnerException);
            Assert.Throws<XmlException>(() => new ConfigurationReader(typeof(Broken), "BrokenConfig.xml"));

            // The in-memory form separates entries with a NUL character and splits each entry only
            // at its first equals sign, so b keeps x=y; an entry with no equals sign throws
            // IndexOutOfRangeException.
            var inMemory = new MockInstanceConfiguration("a=1\0b=x=y");
            Assert.Equal("1", inMemory.Arguments["a"]);
            Assert.Equal("x=y", inMemory.Arguments["b"]);
            Assert.Throws<IndexOutOfRangeException>(() => new MockInstanceConfiguration("novalue"));
        }

        [Fact]
        public void OptionalArgumentsConvertInTheInvariantCultureOrFallBack()
        {
            // The thread culture stays set for later code on this thread, so it is saved here and
            // restored in the finally block even when an assertion fails.
            var culture = Thread.CurrentThread.CurrentCulture;
            // German uses a comma as the decimal separator, so reading 1.5 as 1.5 rather than 15
            // or a failure proves that the conversion uses the invariant culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var configuration = new ConfigurationReader(typeof(TestMocksTests)).GetInstanceConfiguration("feed");

                // One stored string converts to several target types: double, decimal? (the
                // nullable's underlying type is used even with a null default) and the raw string
                // itself.
                Assert.Equal(1.5, configuration.GetOptionalArgument("Rate", 0.0));
                Assert.True(configuration.GetOptionalArgument("Enabled", false));
                // Enum values are parsed by name, so Access yields Constructor instead of the
                // Field default.
                Assert.Equal(MappingAccess.Constructor, configuration.GetOptionalArgument("Access", MappingAccess.Field));
                Assert.Equal(1.5m, configuration.GetOptionalArgument<decimal?>("Rate", null));
                Assert.Equal("1.5", configuration.GetOptionalArgument("Rate", "none"));
                // A missing key returns the default, and so does a failed conversion: Enabled
                // holds text that converts to a boolean but not to an int, so the call returns 7.
                Assert.Equal("none", configuration.GetOptionalArgument("Missing", "none"));
                Assert.Equal(7, configuration.GetOptionalArgument("Enabled", 7));
                int value;
                // The out form reports failure with false and leaves value at 0, both for an
                // unconvertible value and for a missing key.
                Assert.False(configuration.GetOptionalArgument("Access", out value));
                Assert.Equal(0, value);
                Assert.False(configuration.GetOptionalArgument("Missing", out value));

                // Arguments is writable and GetOptionalArgument reads it back; the padded text
                // shows that surrounding blanks are tolerated when parsing a TimeSpan.
                configuration.Arguments["Wait"] = " 00:00:30 ";
                TimeSpan wait;
                Assert.True(configuration.GetOptionalArgument("Wait", out wait));
                Assert.Equal(TimeSpan.FromSeconds(30), wait);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ObjectsLoaderGivesQueuedResultsInOrder()
        {
            // Each AddResult queues one result, and each load call takes the next one in order,
            // whatever type it asks for.
            var loader = new ObjectsLoaderMockImpl();
            loader.AddResult<string>(new[] { "a", "b" });
            // This result also carries output values keyed by parameter name; only parameters
            // whose name appears there are overwritten.
            loader.AddResult(new Dictionary<Type, IList> { { typeof(int), new ArrayList { 5, 6 } }, { typeof(string), new ArrayList() } }, new Dictionary<string, object> { { "@total", 2 } });
            loader.AddResult(new Dictionary<Type, IList> { { typeof(string), new ArrayList() }, { typeof(int), new ArrayList { 9 } } });
            var total = new SqlParameter("@total", 0);
            var other = new SqlParameter("@other", 1);

            Assert.Equal(new[] { "a", "b" }, loader.LoadObjects<string>("p"));
            Assert.Equal(new ArrayList { 5, 6 }, loader.LoadObjects(new[] { typeof(int) }, "p", 30, total, other)[typeof(int)]);
            // total takes 2 from the queued outputs, while other is absent from them and keeps 1.
            Assert.Equal(2, total.Value);
            Assert.Equal(1, other.Value);
            // LoadObject returns the single item of the int list in the third result; the empty
            // string list beside it is ignored.
            Assert.Equal(9, loader.LoadObject<int>("p"));
            // With all three results consumed, a further load throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => loader.LoadObjects<int>("p"));

            loader.AddResult<int>(new[] { 1 });
            // While an exception is set, every load overload throws it without consuming the
            // queued result.
            loader.ThrowLoadObjectsException = new DataAccessLayerLoadingException("down");
            Assert.Throws<DataAccessLayerLoadingException>(() => loader.LoadObjects(new[] { typeof(int) }, "p", true));
            Assert.Throws<DataAccessLayerLoadingException>(() => loader.LoadObject<int>("p"));
            loader.ThrowLoadObjectsException = null;
            // The int-only result is still queued after the two failed calls, so asking it for
            // strings fails on the missing type key rather than on an empty queue.
            Assert.Throws<KeyNotFoundException>(() => loader.LoadObjects<string>("p"));
        }

        [Fact]
        public void EmailSenderRaisesOnEmailSendForEveryOverload()
        {
            var sender = new EmailSenderMockImpl();
            var sent = new List<string>();
            // Every overload raises OnEmailSend with recipient, subject and body; priority and
            // attachments do not appear in the recorded text.
            sender.OnEmailSend += (s, e) => sent.Add(e.Recipient + "|" + e.Subject + "|" + e.Body);

            sender.SendEmail("a@x", "s1", "b1");
            sender.SendEmail("b@x", "s2", "b2", System.Net.Mail.MailPriority.High, new List<string> { "f" });
            sender.SendHtmlEmail("c@x", "s3", "<b/>", System.Net.Mail.MailPriority.Low);

            Assert.Equal(new[] { "a@x|s1|b1", "b@x|s2|b2", "c@x|s3|<b/>" }, sent);
        }

        [Fact]
        public void MailManagerCallsItsCallbackUntilReset()
        {
            var mailManager = new MailManagerMockImpl();
            var sent = new List<MailMessage>();
            var message = new MailMessage();

            // Before a callback is set, Send records nothing.
            mailManager.Send(message);
            mailManager.SetCallback(sent.Add);
            mailManager.Send(message);
            ((IMailManager)mailManager).SendSmtp(message);
            mailManager.ResetCallback();
            mailManager.Send(message);

            // Only the Send between SetCallback and ResetCallback was recorded; SendSmtp through
            // the interface did not invoke the callback.
            Assert.Same(message, Assert.Single(sent));
            // A null callback is rejected; ResetCallback is the way to clear it.
            Assert.Equal("onMailSentCallback", Assert.Throws<ArgumentNullException>(() => mailManager.SetCallback(null)).ParamName);
            IMailManager manager = mailManager;
            // The SMTP settings are fixed values, and both the settings check and the address
            // check answer true, even for a string that is not an address.
            Assert.Equal("TestServerName", manager.SmtpSettings.ServerName);
            Assert.Equal(0, manager.SmtpSettings.Port);
            Assert.True(manager.IsSmtpSettingsValid);
            Assert.True(manager.CheckForValidMailAddress("not an address"));
        }

        [Fact]
        public void EnablementManagerAnswersOnlyTheDisplaySubscriptions()
        {
            var enablements = new EnablementManagerMock();

            // Each of the three display subscriptions returns an observer that already holds true
            // with Received status and still answers true after Release.
            foreach (var observer in new[] { enablements.SubscribeForChartEnablement(), enablements.SubscribeForChartInCalendarEnablement(), enablements.SubscribeForSpreadMatrixEnablement() })
            {
                Assert.True(observer.GetLast());
                Assert.Equal(ObserverStatus.Received, observer.GetState().Status);
                observer.Release();
                Assert.True(observer.GetLast());
            }
            // The other enablement calls throw NotImplementedException.
            Assert.Throws<NotImplementedException>(() => enablements.SubscribeForTradingInMonitorEnablement());
            Assert.Throws<NotImplementedException>(() => enablements.GetAnalyticsInMonitorEnablement());
            Assert.Throws<NotImplementedException>(() => enablements.SubscribeForClientEnablementsUpdate());
        }

        [Fact]
        public void IniFileAnswersYesAndNoEntries()
        {
            var iniFile = new IniFileMockImpl();

            // GetValue answers yes for this section, key and a default of no, and the section
            // lists no entries.
            Assert.Equal("yes", iniFile.GetValue("s", "k", "no", IniFileIdentifier.Default));
            Assert.Empty(iniFile.GetSectionEntries("s", IniFileIdentifier.Default));
        }
    }
}
