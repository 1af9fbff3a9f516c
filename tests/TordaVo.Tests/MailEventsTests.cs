/*
 * Sends COA mail events through a local netDumbster SMTP server and checks the recipients,
 * subject, body and attachment. Seed points the setup mail settings at the server's port and
 * creates a COA header for a customer with two addresses. It also creates a mail event with
 * templated subject and body, filtered TO rows, an active CC and an inactive BCC. MailEvents is
 * bound to that header through ParentObjectID. The tests show that nothing is sent while
 * LicenseKeyContainsEventAlerts is left unset.
 */
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using DocumentFormat.OpenXml.Packaging;
using netDumbster.smtp;
using TordaVo.Mail;
using TordaVo.SELVOZODev;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace TordaVo.Tests
{
    [Collection("store")]
    public class MailEventsTests
    {
        private static (MailEvents events, HQMS_COAPrintHeader header) Seed(int port)
        {
            var uow = TestStore.Connect();
            var setup = uow.GetObjectByKey<HQMS_Setup>(1);
            setup.EmailFrom = "qa@localhost";
            setup.SmtpServerName = "localhost";
            setup.SmtpServerPort = port;
            var header = new HQMS_COAPrintHeader(uow)
            {
                CRTNumber = "CRT-7", FinalizedReportImage = new byte[] { 37, 80, 68, 70 },
                CustomerID1 = new HQMS_Customer_1(uow) { CustomerID = "C1", Name = "Acme", EmailAddresses = "buyer@acme.test;qc@acme.test" }
            };
            // 3700 is the seeded COA Print Finalize code. The subject and the Word body hold
            // placeholders filled from the header, including the nested CustomerID1.Name.
            var mailEvent = new HQMS_MailEvent(uow)
            {
                MailEventSID = uow.GetObjectByKey<HQMS_SysCodes>(3700), IsActive = true, SendAttachment = true,
                MailAddressFromDatabase = true, MailTemplateSubject = "COA {CRTNumber}", BodyBinary = Docx("p{margin:0} Certificate {CRTNumber} for {CustomerID1.Name}")
            };
            HQMS_MailEventAddressList Address(string email) => new HQMS_MailEventAddressList(uow) { EmailAddress = email };
            // Each filter is applied to the header, so only the CRT-7 row adds its address; the
            // BCC row is inactive and adds none.
            new HQMS_MailEventTO(uow) { MailEventID = mailEvent, IsActive = true, ApprovedEmailID = Address("lab@q.test"), FilterCriteria = "CRTNumber = 'CRT-7'" };
            new HQMS_MailEventTO(uow) { MailEventID = mailEvent, IsActive = true, ApprovedEmailID = Address("other@q.test"), FilterCriteria = "CRTNumber = 'CRT-8'" };
            new HQMS_MailEventCC(uow) { MailEventID = mailEvent, IsActive = true, ApprovedEmailID = Address("cc@q.test") };
            new HQMS_MailEventBCC(uow) { MailEventID = mailEvent, IsActive = false, ApprovedEmailID = Address("off@q.test") };
            uow.CommitChanges();
            // The key is read after the commit, when the header has its stored key.
            return (new MailEvents(mailEvent) { ParentObjectID = header.COAPrintHeaderID }, header);
        }

        private static byte[] Docx(string text)
        {
            var stream = new MemoryStream();
            // The document is disposed before ToArray so that its package is written to the
            // stream.
            using (var document = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                document.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text(text)))));
            return stream.ToArray();
        }

        [Fact]
        public void LicensedEventSendsOneMessageToMatchingRecipientsWithBodyAndAttachment()
        {
            using var server = SimpleSmtpServer.Start(Configuration.Configure().WithRandomPort().Port);
            var (events, _) = Seed(server.Configuration.Port);
            events.LicenseKeyContainsEventAlerts = true;

            Assert.True(events.SendEmail(), events.ErrorMessage);

            // The customer's semicolon-separated addresses come first, joined by commas, followed
            // by the list address that passed its filter; all three go in the one message.
            Assert.Equal("buyer@acme.test,qc@acme.test,lab@q.test", events.Email_To);
            Assert.Equal("cc@q.test", events.Email_CC);
            Assert.Equal(string.Empty, events.Email_BCC);
            var message = Assert.Single(server.ReceivedEmail);
            Assert.Equal("COA CRT-7", message.Headers["Subject"]);
            Assert.Equal(3, message.ToAddresses.Length);
            Assert.Equal("cc@q.test", message.Headers["Cc"]);
            // The plain brace text in the body is kept as written, while both placeholders are
            // replaced; the report goes out as an attachment named COA.pdf.
            Assert.Contains(message.MessageParts, p => p.BodyData.Contains("p{margin:0} Certificate CRT-7 for Acme"));
            Assert.Contains(message.MessageParts, p => p.HeaderData.Contains("COA.pdf"));
        }

        [Fact]
        public void ACustomerWithoutAddressesLeavesTheListRecipients()
        {
            using var server = SimpleSmtpServer.Start(Configuration.Configure().WithRandomPort().Port);
            var (events, header) = Seed(server.Configuration.Port);
            // Clears the customer's addresses and commits them through the header's own UnitOfWork
            // before sending.
            header.CustomerID1.EmailAddresses = null;
            ((UnitOfWork)header.Session).CommitChanges();
            events.LicenseKeyContainsEventAlerts = true;

            Assert.True(events.SendEmail(), events.ErrorMessage);
            Assert.Equal("lab@q.test", events.Email_To);
        }

        [Fact]
        public void WithoutTheLicenceNothingIsSent()
        {
            using var server = SimpleSmtpServer.Start(Configuration.Configure().WithRandomPort().Port);
            var (events, _) = Seed(server.Configuration.Port);

            // Without the licence flag, SendEmail still returns true, yet no message arrives and
            // Email_To is never filled.
            Assert.True(events.SendEmail());
            Assert.Empty(server.ReceivedEmail);
            Assert.Null(events.Email_To);
        }
    }
}
