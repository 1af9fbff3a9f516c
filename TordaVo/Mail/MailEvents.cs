/*
 * Builds and sends one notification email for a configured mail event tied to a single record,
 * either an HQMS_COAPrintHeader or an HQMS_Results row, whose key is ParentObjectID. SendEmail
 * drives the flow. It loads that record into a shared field and gathers To, CC and BCC lists
 * through GenerateEmailAddressesToSendTo. It then reads SMTP settings from the setup record with
 * key 1, can attach the finalized PDF, and fills {Property.Path} macros in the subject and the
 * rich-text body by reflection on the loaded record. Failures in the sending step come back
 * through the return value and ErrorMessage instead of being thrown.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;

namespace TordaVo.Mail
{
    public class MailEvents
    {
        /// <summary>
        /// Record for the COAPrintFinalize event, loaded by SendEmail and again by macro
        /// replacement; GetAttachments reads it, so SendEmail must set it before attaching.
        /// </summary>
        SELVOZODev.HQMS_COAPrintHeader printHeader;
        /// <summary>
        /// Record for the AllInOneResultsFailure event, loaded the same way as printHeader.
        /// </summary>
        SELVOZODev.HQMS_Results resultDetail;
        string errorMessage;        
        private HQMS_MailEvent _mailEvent;
        /// <summary>
        /// Defaults to false, so SendEmail sends nothing and returns true unless the caller sets
        /// this first.
        /// </summary>
        public bool LicenseKeyContainsEventAlerts { get; set; } = false;
        /// <summary>
        /// One session per instance, shared by record loading, macro replacement, recipient
        /// filtering and the customer address lookup.
        /// </summary>
        DevExpress.Xpo.Session session = new DevExpress.Xpo.Session();
        public MailEvents(SELVOZODev.HQMS_MailEvent MailEvent)
        {            
            _mailEvent = MailEvent;            
        }

        /// <summary>
        /// Key of the record the event refers to, used both to load it and to limit each recipient
        /// filter to that single record.
        /// </summary>
        public int ParentObjectID { get; set; }

        public string EmailFrom { get; set; }
        
     

        /// <summary>
        /// Extra comma-separated addresses appended to the To list after any customer addresses.
        /// </summary>
        public string EmailTo { get; set; }

  


        public string ErrorMessage { get { return errorMessage; } }

        /// <summary>
        /// Comma-separated lists built by GenerateEmailAddressesToSendTo; MailAddressCollection.Add
        /// splits such a list into separate addresses.
        /// </summary>
        public string Email_To { get; private set; }
        public string Email_CC { get; private set; }
        public string Email_BCC { get; private set; }

        public bool SendEmail()
        {
            // Cleared on every call so ErrorMessage only ever reflects the latest attempt.
            errorMessage = string.Empty;
            bool retVal = true;

            if (LicenseKeyContainsEventAlerts)
            {

                if (_mailEvent.IsActive)
                {


                    // The record is loaded before the recipients and attachments are built because
                    // GetAttachments reads printHeader without loading it.
                    if (_mailEvent.MailEventSID.SysCodesID == (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize)
                    {
                        printHeader = session.GetObjectByKey<SELVOZODev.HQMS_COAPrintHeader>(ParentObjectID);
                    }
                    if (_mailEvent.MailEventSID.SysCodesID == (int)Enums_Listing.EmailEventNumbers.AllInOneResultsFailure)
                    {
                        resultDetail = session.GetObjectByKey<SELVOZODev.HQMS_Results>(ParentObjectID);
                    }

                    // Called outside the try, so an exception from a recipient filter or a
                    // database lookup reaches the caller instead of ErrorMessage.
                    GenerateEmailAddressesToSendTo();
                    try
                    {



                        using DevExpress.Xpo.Session setupSession = new DevExpress.Xpo.Session();

                        // SMTP settings and the sender address come from the setup record with key
                        // 1, read through a separate session that is disposed when the try block
                        // ends.
                        SELVOZODev.HQMS_Setup setup = setupSession.GetObjectByKey<SELVOZODev.HQMS_Setup>(1);


                        using MailMessage mail = new MailMessage();
                        using SmtpClient smtpClient = new SmtpClient();
                        mail.From = new MailAddress(setup.EmailFrom);
                        // Empty lists are skipped because adding an empty string to a
                        // MailAddressCollection throws.
                        if (!string.IsNullOrWhiteSpace(Email_To )) mail.To.Add(Email_To);
                        if (!string.IsNullOrWhiteSpace(Email_BCC)) mail.Bcc.Add(Email_BCC);
                        if (!string.IsNullOrWhiteSpace(Email_CC)) mail.CC.Add(Email_CC);

                        
                        if (_mailEvent.SendAttachment)
                        {
                            GetAttachments(mail);

                        }
                        
                        // The subject goes through the same macro replacement as the body.
                        mail.Subject = ReplaceCurlyBracketsWithData(_mailEvent.MailTemplateSubject);

                        mail.IsBodyHtml = true;
                        // The stored body is a rich-text document converted to HTML, which is why
                        // IsBodyHtml is set.
                        mail.Body = GenerateEmailBody(_mailEvent.BodyBinary);


                        smtpClient.Port = setup.SmtpServerPort;
                        smtpClient.Host = setup.SmtpServerName;

                        smtpClient.EnableSsl = setup.SmtpEnableSSL;
                        smtpClient.UseDefaultCredentials = false;

                        // Explicit credentials from the setup record replace the default Windows
                        // credentials, which were switched off on the line above.
                        smtpClient.Credentials = new NetworkCredential(setup.SmtpUserName, setup.SmtpPassword);
                        smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                        smtpClient.Send(mail);


                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or sending, including a bad address or an
                        // SMTP error, ends here: only the message text is kept and false is
                        // returned.
                        errorMessage = ex.Message;
                        retVal = false;

                    }
                }
            }
            // Also true when alerts are not licensed or the event is inactive, even though nothing
            // was sent in those cases.
            return retVal;
        }

        private string GenerateEmailBody(System.Byte[] bodyBinary)
        {
            // A null body gives an empty string, so the email is sent with an empty body instead
            // of failing.
            string returnFromRichEditControl = string.Empty;

            if (bodyBinary != null)
            {

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bodyBinary))
                {
                    using DevExpress.XtraRichEdit.RichEditControl ec = new DevExpress.XtraRichEdit.RichEditControl();
                    // The bytes are read as an OpenXml (docx) document and exported as HTML
                    // through HtmlText.
                    ec.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                    returnFromRichEditControl = ec.HtmlText;



                }
            }
            // Macros are filled after the HTML export, so the macros must survive the conversion
            // as plain {Path} text.
            return ReplaceCurlyBracketsWithData(returnFromRichEditControl);
            
        }

        /// <summary>
        /// Returns the text between each start marker and the next end marker after it, in order.
        /// For example, "Lot {LotNo} of {CustomerID1.Name}" gives ["LotNo", "CustomerID1.Name"].
        /// A start marker with no end marker after it ends the list.
        /// </summary>
        static List<string> ExtractFromText(string body, string start, string end)
        {

            // Each pass finds the first start marker in what is left of the body, takes the text
            // up to the first end marker after it, then cuts the body past that end marker.
            List<string> list = new List<string>();
            int pFrom = 0;
            int pTo = 0;


            bool testComplete = false;
            while (!testComplete)
            {
                pFrom = body.IndexOf(start);
                // An end marker that only appears before the start marker does not count, so "}{"
                // gives no match.
                if (pFrom != -1 && body.IndexOf(end, pFrom) != -1)
                {
                    // The index is found in the substring and shifted back by pFrom; for
                    // "a{X}b{Y}", pFrom is 1, the end marker is 2 chars into "{X}b{Y}", pTo is 3
                    // and the text is "X".
                    pTo = pFrom + body.Substring(pFrom).IndexOf(end);
                    // With nested brackets the inner start marker is kept; "{a{b}" gives "a{b",
                    // which the caller's pattern then rejects.
                    list.Add(body.Substring(pFrom + start.Length, pTo - pFrom - start.Length));

                    // Dropping the text already scanned makes the next IndexOf find the next
                    // macro; without this cut the same first match would repeat forever.
                    body = body.Substring(pTo + end.Length);
                }
                else
                {
                    testComplete = true;
                }


            }

            return list;

        }

        /// <summary>
        /// Each {path} is replaced with the value at that property path on the event's record.
        /// String.Replace changes every occurrence, so a repeated macro is filled in on its first
        /// pass. Event codes other than 3700 and 3701 leave macros untouched. Bracketed text that is
        /// no property path, such as a CSS rule of the body's style block, is no macro and stays.
        /// </summary>
        private string ReplaceCurlyBracketsWithData(string textToReplace)
        {
            string replacedValueString = textToReplace;
            // Macros are taken from the original text, so a value inserted during replacement is
            // never scanned again as a macro.
            var bracketedMacros = ExtractFromText(textToReplace, "{", "}");
            // Only names made of word characters and dots count as property paths.
            foreach (var v in bracketedMacros.Where(m => Regex.IsMatch(m, @"^[\w.]+$")))
            {

                switch (_mailEvent.MailEventSID.SysCodesID)
                {
                    case (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize:

                        printHeader = session.GetObjectByKey<SELVOZODev.HQMS_COAPrintHeader>(ParentObjectID);                            
                        // A path that does not resolve gives null, which Convert.ToString turns
                        // into an empty string, so the macro disappears; an exception here is not
                        // caught locally and ends in SendEmail's catch.
                        replacedValueString = replacedValueString.Replace("{" + v + "}", Convert.ToString(GetValue(printHeader, v)));

                        break;
                    case (int)Enums_Listing.EmailEventNumbers.AllInOneResultsFailure:
                        try
                        {
                            resultDetail = session.GetObjectByKey<SELVOZODev.HQMS_Results>(ParentObjectID);
                            replacedValueString = replacedValueString.Replace("{" + v + "}", Convert.ToString(GetValue(resultDetail, v)));
                        }
                        catch(Exception)
                        {
                            // A failed lookup leaves the visible marker {ErrorConverting}; it is
                            // not replaced later because the macro list was built before any
                            // replacement.
                            replacedValueString = replacedValueString.Replace("{" + v + "}", "{ErrorConverting}");
                        }
                        break;
                }
            }
            return replacedValueString;
        }
        private object GetValue(object source, string path)
        {
            // Each dot-separated segment reads a public property of the previous value; for
            // "CustomerID1.Name" it reads CustomerID1 on the record and then Name on that object,
            // and a missing property or a null step gives null for the whole path.
            return path.Split('.').Aggregate(source, (o, s) => o?.GetType().GetProperty(s)?.GetValue(o));
        }

        public static object ReflectPropertyValue(object source, string property)
        {
            // Reads a single property with no null handling, so a null source or an unknown
            // property name throws.
            return source.GetType().GetProperty(property).GetValue(source, null);
        }

        private void GetAttachments(MailMessage message)
        {
            switch (_mailEvent.MailEventSID.SysCodesID)
            {
                case (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize:

                    // Only the COA event attaches anything, and only when a finalized report
                    // exists.
                    if (printHeader.FinalizedReportImage != null)
                    {
                        // The stream stays open because the attachment reads it at send time;
                        // disposing the MailMessage in SendEmail disposes the attachment and its
                        // stream.
                        MemoryStream stream = new MemoryStream(printHeader.FinalizedReportImage);
                        stream.Position = 0;
                        ContentType type = new ContentType("application/pdf");
                        Attachment item = new Attachment(stream, type);
                        // Without a file name the PDF would arrive unnamed.
                        item.ContentDisposition.FileName = "COA.pdf";

                        message.Attachments.Add(item);
                    }
                    break;

                default:

                    break;
            }
        }

        private string GetMailAddressesFromCOACustomer()
        {
            string retVal = string.Empty;
            
            HQMS_COAPrintHeader header = session.GetObjectByKey<SELVOZODev.HQMS_COAPrintHeader>(ParentObjectID);
            // Returns null when CustomerID1 or its EmailAddresses is null, and empty when there is
            // no header or no CustomerID.
            if (header?.CustomerID != null)
            {
                // Semicolons become commas so MailAddressCollection can split the list.
                retVal = header.CustomerID1?.EmailAddresses?.Replace(';', ',');
            }
            return retVal;
        }

        public  void GenerateEmailAddressesToSendTo()
        {
            // Reset first so repeated calls rebuild the lists instead of appending to earlier
            // results.
            Email_To = string.Empty;
            Email_CC = string.Empty;
            Email_BCC = string.Empty;

            if (_mailEvent.MailAddressFromDatabase)
            {
                if (_mailEvent.MailEventSID.SysCodesID == (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize)
                {
                    //COA Gets from Customer
                    Email_To = Email_To + "," + GetMailAddressesFromCOACustomer();
                    // An empty or null customer list leaves only the separator, e.g. "," + "" is
                    // ",", whose length 1 means no customer addresses were found.
                    if (Email_To.Length == 1) Email_To = string.Empty;
                }
            }



            if (!string.IsNullOrWhiteSpace(EmailTo))
            {
                // Manual addresses go after the database ones; duplicates across sources are kept
                // as they are.
                Email_To = Email_To + "," + EmailTo;
            }


            foreach (var emailTO in _mailEvent.HQMS_MailEventTOs)
            {
                if (emailTO.IsActive)
                {
                    // A row with filter criteria gets the email only if the current record
                    // matches. For other event codes no switch case runs, so that row is skipped.
                    if (emailTO.FilterCriteria != null)
                    {
                        switch (_mailEvent.MailEventSID.SysCodesID)
                        {
                            case (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize:

                                // The row's criteria is joined with the record's key and counted;
                                // for criteria "X = 1" and key 42 the filter becomes "X = 1 AND
                                // COAPrintHeaderID = 42", and a count above zero means this record
                                // matches.
                                int count = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_COAPrintHeader), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailTO.FilterCriteria + " AND COAPrintHeaderID = " + Convert.ToString(ParentObjectID))));
                                if (count > 0)
                                {
                                    Email_To = Email_To + "," + emailTO.ApprovedEmailID.EmailAddress;
                                }
                                break;

                            case (int)Enums_Listing.EmailEventNumbers.AllInOneResultsFailure:
                                // Same check against HQMS_Results, restricted by ResultsID.
                                int count1 = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_Results), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailTO.FilterCriteria + " AND ResultsID = " + Convert.ToString(ParentObjectID))));
                                if (count1 > 0)
                                {
                                    Email_To = Email_To + "," + emailTO.ApprovedEmailID.EmailAddress;
                                }
                                break;
                        }

                        
                    }
                    else
                    {
                        // A row with no criteria always receives the email.
                        Email_To = Email_To + "," + emailTO.ApprovedEmailID.EmailAddress;
                    }
                }
            }


            // CC rows follow the same activity and criteria rules as the To rows.
            foreach (var emailCC in _mailEvent.HQMS_MailEventCCs)
            {
                if (emailCC.IsActive)
                {
                    if (emailCC.FilterCriteria != null)
                    {
                        switch (_mailEvent.MailEventSID.SysCodesID)
                        {
                            case (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize:

                                int count = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_COAPrintHeader), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailCC.FilterCriteria + " AND COAPrintHeaderID = " + Convert.ToString(ParentObjectID))));
                                if (count > 0)
                                {
                                    Email_CC = Email_CC + "," + emailCC.ApprovedEmailID.EmailAddress;
                                }
                                break;

                            case (int)Enums_Listing.EmailEventNumbers.AllInOneResultsFailure:
                                int count1 = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_Results), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailCC.FilterCriteria + " AND ResultsID = " + Convert.ToString(ParentObjectID))));
                                if (count1 > 0)
                                {
                                    Email_CC = Email_CC + "," + emailCC.ApprovedEmailID.EmailAddress;
                                }
                                break;                    
                        }//switch

                    }
                    else
                    {
                        Email_CC = Email_CC + "," + emailCC.ApprovedEmailID.EmailAddress;
                    }
                }
            }



            // BCC rows follow the same rules again.
            foreach (var emailBCC in _mailEvent.HQMS_MailEventBCCs)
            {
                if (emailBCC.IsActive)
                {
                    if (emailBCC.FilterCriteria != null)
                    {
                        switch (_mailEvent.MailEventSID.SysCodesID)
                        {
                            case (int)Enums_Listing.EmailEventNumbers.COAPrintFinalize:

                                int count = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_COAPrintHeader), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailBCC.FilterCriteria + " AND COAPrintHeaderID = " + Convert.ToString(ParentObjectID))));
                                if (count > 0)
                                {
                                    Email_BCC = Email_BCC + "," + emailBCC.ApprovedEmailID.EmailAddress;
                                }
                                break;

                            case (int)Enums_Listing.EmailEventNumbers.AllInOneResultsFailure:
                                int count1 = Convert.ToInt32(session.Evaluate(typeof(SELVOZODev.HQMS_Results), CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(emailBCC.FilterCriteria + " AND ResultsID = " + Convert.ToString(ParentObjectID))));
                                if (count1 > 0)
                                {
                                    Email_BCC = Email_BCC + "," + emailBCC.ApprovedEmailID.EmailAddress;
                                }
                                break;

                        }



                    }
                    else
                    {
                        Email_BCC = Email_BCC + "," + emailBCC.ApprovedEmailID.EmailAddress;
                    }
                }
            }

            // Every address is added with a leading comma, so only the first separator needs
            // dropping: ",a@x,b@y" becomes "a@x,b@y".
            if (Email_To.StartsWith(","))
            {
                Email_To = Email_To.Substring(1);
            }
            if (Email_CC.StartsWith(","))
            {
                Email_CC = Email_CC.Substring(1);
            }
            if (Email_BCC.StartsWith(","))
            {
                Email_BCC = Email_BCC.Substring(1);
            }


        }
    }
}
