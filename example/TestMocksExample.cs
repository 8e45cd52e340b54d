/*
 * Exercises each framework test double in turn and prints what it returns or throws: a
 * configuration reader that finds configuration by type and instance name, an in-memory instance
 * configuration, an objects loader fed registered results, an email sender and a mail manager
 * reporting through an event and a callback, an enablement manager, and an ini file. The steps
 * share no state besides args.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MailPriority = System.Net.Mail.MailPriority;
using QUAREVIA.Framework.Service.DataAccessLayerContract;
using QUAREVIA.Framework.Service.IniFileContract;
using QUAREVIA.Framework.Service.MailManagerContract;
using QUAREVIA.Framework.Test.Mocks.Components;
using QUAREVIA.Framework.Test.Mocks.Configuration;
using QUAREVIA.Framework.Test.Mocks.DataAccessLayer;
using QUAREVIA.Framework.Test.Mocks.EmailSender;
using QUAREVIA.Framework.Test.Mocks.EnablementManager;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 002: the framework test doubles; "002 ini" also shows the ini file's message box.
    /// </summary>
    internal static class TestMocksExample
    {
        #region Caller's types

        /// <summary>
        /// Named so that its configuration resource, BrokenConfig.xml, holds invalid XML.
        /// </summary>
        private static class Broken
        {
        }

        #endregion

        #region Run

        public static void Run(string[] args)
        {
            // Looks up the "quotes" instance in the configuration found for this class's type.
            var configuration = new ConfigurationReader(typeof(TestMocksExample)).GetInstanceConfiguration("quotes");
            Console.WriteLine("1. arguments: {0}", string.Join(", ", configuration.Arguments));
            Console.WriteLine("   configuration: {0}", configuration.Configuration.InnerXml);
            // The default's type sets each result's type, so Count comes back numeric and "+ 1" is
            // arithmetic. A Count of 4 would print 5. Missing prints "default" unless the
            // configuration defines it.
            Console.WriteLine("   Count {0}, Timeout {1}, Mode {2}, Missing {3}", configuration.GetOptionalArgument("Count", 0) + 1,
                configuration.GetOptionalArgument("Timeout", TimeSpan.Zero).TotalSeconds, configuration.GetOptionalArgument("Mode", MappingAccess.Field),
                configuration.GetOptionalArgument("Missing", "default"));
            // Three lookups that are expected to fail: an unknown instance name, a type with no
            // configuration, and the type whose configuration is invalid. Only
            // ConfigurationNotFoundException is caught; any other exception escapes Run.
            foreach (Action read in new Action[]
                {
                    () => new ConfigurationReader(typeof(TestMocksExample)).GetInstanceConfiguration("orders"),
                    () => new ConfigurationReader(typeof(Program)),
                    () => new ConfigurationReader(typeof(Broken))
                })
            {
                try
                {
                    read();
                }
                catch (ConfigurationNotFoundException e)
                {
                    Console.WriteLine("   ConfigurationNotFoundException: {0}", e.Message);
                }
            }
            // Entries are separated by \0, and the second entry holds two '=' signs. The printed
            // arguments show how "b=x=y" is split.
            var inMemory = new MockInstanceConfiguration("a=1\0b=x=y");
            Console.WriteLine("   from \"a=1\\0b=x=y\": {0}", string.Join(", ", inMemory.Arguments));

            var loader = new ObjectsLoaderMockImpl();
            // Both results are registered before the calls that consume them. The second also
            // supplies an output value keyed by the parameter name "@total".
            loader.AddResult<string>(new[] { "EURUSD", "USDJPY" });
            loader.AddResult(new Dictionary<Type, IList> { { typeof(int), new ArrayList { 7 } } }, new Dictionary<string, object> { { "@total", 7 } });
            Console.WriteLine("2. LoadObjects<string>: {0}", string.Join(", ", loader.LoadObjects<string>("dbo.symbols")));
            var total = new SqlParameter("@total", SqlDbType.Int) { Direction = ParameterDirection.Output };
            var loaded = loader.LoadObjects(new[] { typeof(int) }, "dbo.count", total);
            // total.Value prints 7 only if the loader writes the registered output value into the
            // SqlParameter whose name matches.
            Console.WriteLine("   LoadObjects: {0}; output @total = {1}", loaded[typeof(int)][0], total.Value);
            // Once the exception is set, even the single-object LoadObject call throws it. The
            // message printed is the one given here.
            loader.ThrowLoadObjectsException = new DataAccessLayerLoadingException("database is down");
            try
            {
                loader.LoadObject<int>("dbo.count");
            }
            catch (DataAccessLayerLoadingException e)
            {
                Console.WriteLine("   with ThrowLoadObjectsException: {0}", e.Message);
            }

            var sender = new EmailSenderMockImpl();
            // The handler prints recipient, subject and body for each of the three sends below:
            // plain, with a priority, and HTML.
            sender.OnEmailSend += (s, e) => Console.WriteLine("3. OnEmailSend: to {0}, subject {1}, body {2}", e.Recipient, e.Subject, e.Body);
            sender.SendEmail("desk@example.org", "fill", "EURUSD bought");
            sender.SendEmail("desk@example.org", "fill", "USDJPY sold", MailPriority.High);
            sender.SendHtmlEmail("desk@example.org", "report", "<b>done</b>", MailPriority.Low);

            var mailManager = new MailManagerMockImpl();
            var message = new MailMessage();
            // The callback checks the message by reference. After ResetCallback, the second Send
            // prints nothing from it.
            mailManager.SetCallback(m => Console.WriteLine("4. callback got the message sent: {0}", ReferenceEquals(m, message)));
            mailManager.Send(message);
            mailManager.ResetCallback();
            mailManager.Send(message);
            IMailManager manager = mailManager;
            // Read through the IMailManager interface, so these are the values the double reports
            // to contract callers.
            Console.WriteLine("   SMTP {0}:{1}, valid {2}, address valid {3}", manager.SmtpSettings.ServerName, manager.SmtpSettings.Port, manager.IsSmtpSettingsValid, manager.CheckForValidMailAddress("x"));

            var enablements = new EnablementManagerMock();
            // The subscription is an observer; its last value and state status are printed.
            var chart = enablements.SubscribeForChartEnablement();
            Console.WriteLine("5. chart enabled: {0} ({1})", chart.GetLast(), chart.GetState().Status);
            // The price-alert subscription throws NotImplementedException, which is caught so Run
            // can continue.
            try
            {
                enablements.SubscribeForPriceAlertEnablement();
            }
            catch (NotImplementedException)
            {
                Console.WriteLine("   price alert enablement: NotImplementedException");
            }

            var iniFile = new IniFileMockImpl();
            Console.WriteLine("6. ini GetValue: {0}, section entries: {1}", iniFile.GetValue("Trading", "Confirm", "no", IniFileIdentifier.Default), iniFile.GetSectionEntries("Trading", IniFileIdentifier.Default).Count);
            // The length check guards the index. SetValue runs only when the second argument is
            // "ini".
            if (args.Length > 1 && args[1] == "ini")
            {
                iniFile.SetValue("Trading", "Confirm", "no", IniFileIdentifier.Default);
            }
        }

        #endregion
    }
}
