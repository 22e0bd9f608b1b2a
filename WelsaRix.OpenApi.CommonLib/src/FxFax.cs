/*
 * Turns fax job details either into a send request through the FXCManager or into an XML file on
 * disk. Both Send overloads copy the sender and option fields into an InnerRequest and add a
 * single tracking entry. They then map each FxRecipient and each AttachDoc into the request's
 * collections and return the message ID from the manager's response. GenerateXml instead writes
 * similar details, plus an auth token and a cover page name, as flat child elements under one
 * FaxDetails root. The manager is created once per FxFax instance and reused by every Send call on
 * it.
 */
using WelsaRix.OpenApi.CommonLib.Managers;
using WelsaRix.OpenApi.CommonLib.Models.MessageSend;
using System;
using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    public class FxFax
    {

        /// <summary>
        /// Built in the constructor and shared by both Send overloads; whether it was given a token
        /// depends on which constructor ran.
        /// </summary>
        private FXCManager _fxcManager;

        public FxFax()
        {
            _fxcManager = new FXCManager();
        }

        /// <summary>
        /// Passes the token to the manager; the parameterless constructor builds the manager with
        /// no token.
        /// </summary>
        public FxFax(string token)
        {
            _fxcManager = new FXCManager(token);
        }

        /// <summary>
        /// Sends one message carrying every recipient and document passed in. A null recipients or
        /// documents list throws NullReferenceException when its loop starts, and the catch below
        /// rethrows it.
        /// </summary>
        public string Send(string uid, string senderName, string senderCompany, string subject, string note, string billing, int priority, string schedule, 
            bool onHold, bool mss, bool msf, bool defaultNotification, bool defaultCP, 
            List<AttachDoc> documents, List<FxRecipient> recipients, string tracking)
        {
            try
            {
                Request request = new Request();
                // onHold is sent as Preview, mss as NotifyOnSuccess and msf as NotifyOnFailure;
                // priority and schedule pass through unchanged.
                request.Message = new InnerRequest
                {
                    SenderName = senderName,
                    SenderCompany = senderCompany,
                    Subject = subject,
                    Note = note,
                    BillingCode = billing,
                    Priority = priority,
                    ScheduleDate = schedule,
                    Preview = onHold,
                    NotifyOnSuccess = mss,
                    NotifyOnFailure = msf
                };

                // Exactly one tracking entry is added per call, always under the label
                // TrackingKey, with the caller's tracking string as its value.
                request.Message.Trackings.Add(new Models.TrackingInfo
                {
                    Label = "TrackingKey",
                    Value = tracking
                });

                // Recipients keep list order; RecipientFax becomes the Address and IsRaw becomes
                // IsRawFax, while RecipientEmail, RecipientNotifyEmail and AddressID are not
                // carried over.
                foreach (var rp in recipients)
                {
                    Models.Recipient recipient = new Models.Recipient
                    {
                        IsRawFax = rp.IsRaw,
                        Address = rp.RecipientFax,
                        Company = rp.RecipientCompany,
                        Name = rp.RecipientName
                    };
                    request.Message.Recipients.Add(recipient);
                }

                // Each AttachDoc becomes a Document from its CoverPageName, CoverPagePath and
                // IsMergeDoc, and CoverPageID is not sent. An empty list yields a request with no
                // documents.
                foreach (var d in documents)
                {
                    Models.Document doc = new Models.Document
                    {
                        Name = d.CoverPageName,
                        Path = d.CoverPagePath,
                        IsMerge = d.IsMergeDoc
                    };

                    request.Message.Documents.Add(doc);
                }

                var response = _fxcManager.SendMessage(request);
                // The null-conditional makes the result null instead of throwing when the response
                // carries no Data.
                return response.Data?.MessageID;
            }
            catch (Exception ex)
            {
                // Any failure while building or sending the request reaches the caller, so Send
                // either returns an ID, possibly null, or throws.
                throw ex;
            }
        }


        /// <summary>
        /// Same as the first overload, except that notifyEmail is set as NotifyAddress on every
        /// recipient. All recipients therefore share one notification address, whatever each
        /// FxRecipient holds in RecipientNotifyEmail.
        /// </summary>
        public string Send(string uid, string senderName, string senderCompany, string subject, string note, string billing, int priority, string schedule,
            bool onHold, bool mss, bool msf, bool defaultNotification, bool defaultCP,
            List<AttachDoc> documents, List<FxRecipient> recipients, string tracking, string notifyEmail)
        {
            try
            {
                Request request = new Request();
                request.Message = new InnerRequest
                {
                    SenderName = senderName,
                    SenderCompany = senderCompany,
                    Subject = subject,
                    Note = note,
                    BillingCode = billing,
                    Priority = priority,
                    ScheduleDate = schedule,
                    Preview = onHold,
                    NotifyOnSuccess = mss,
                    NotifyOnFailure = msf
                };

                request.Message.Trackings.Add(new Models.TrackingInfo
                {
                    Label = "TrackingKey",
                    Value = tracking
                });

                foreach (var rp in recipients)
                {
                    Models.Recipient recipient = new Models.Recipient
                    {
                        IsRawFax = rp.IsRaw,
                        Address = rp.RecipientFax,
                        Company = rp.RecipientCompany,
                        Name = rp.RecipientName,
                        NotifyAddress = notifyEmail
                    };
                    request.Message.Recipients.Add(recipient);
                }

                foreach (var d in documents)
                {
                    Models.Document doc = new Models.Document
                    {
                        Name = d.CoverPageName,
                        Path = d.CoverPagePath,
                        IsMerge = d.IsMergeDoc
                    };

                    request.Message.Documents.Add(doc);
                }

                var response = _fxcManager.SendMessage(request);
                return response.Data?.MessageID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the fax job details to an XML file at path instead of sending them. Here
        /// defaultCP comes before defaultNotification, the reverse of Send's order, so positional
        /// arguments copied from a Send call would swap the two flags.
        /// </summary>
        public void GenerateXml(string path, string uid, string senderName, string senderCompany, string subject,
            string note, string billing, int priority, string schedule, bool isOnHold, bool mss,
            bool msf, bool defaultCP, bool defaultNotification, string coverPage, List<FxRecipient> recipients, string tracking, string notifyEmail, string authToken)
        {
            // Elements are appended to the FaxDetails root in the order of the statements below,
            // so reordering them changes the layout of the written file.
            var faxDetails = new System.Xml.XmlDocument();

            // Doc TITLE
            faxDetails.LoadXml("<FaxDetails></FaxDetails>");

            //authtoken
            System.Xml.XmlElement authTokenXml = faxDetails.CreateElement("AuthToken");
            authTokenXml.InnerText = authToken;
            faxDetails.DocumentElement.AppendChild(authTokenXml);

            //Uid
            System.Xml.XmlElement uidXml = faxDetails.CreateElement("UserID");
            uidXml.InnerText = uid;
            faxDetails.DocumentElement.AppendChild(uidXml);

            //sendername
            System.Xml.XmlElement senderNameXml = faxDetails.CreateElement("SenderName");
            senderNameXml.InnerText = senderName;
            faxDetails.DocumentElement.AppendChild(senderNameXml);

            //sendercompany
            System.Xml.XmlElement senderCompanyXml = faxDetails.CreateElement("SenderCompany");
            senderCompanyXml.InnerText = senderCompany;
            faxDetails.DocumentElement.AppendChild(senderCompanyXml);

            //subject
            System.Xml.XmlElement subjectXml = faxDetails.CreateElement("Subject");
            subjectXml.InnerText = subject;
            faxDetails.DocumentElement.AppendChild(subjectXml);

            //note
            System.Xml.XmlElement noteXml = faxDetails.CreateElement("Notes");
            noteXml.InnerText = note;
            faxDetails.DocumentElement.AppendChild(noteXml);

            //tracking
            System.Xml.XmlElement trackingXml = faxDetails.CreateElement("Tracking");
            trackingXml.InnerText = tracking;
            faxDetails.DocumentElement.AppendChild(trackingXml);

            //billing
            System.Xml.XmlElement billingXml = faxDetails.CreateElement("Billing");
            billingXml.InnerText = billing;
            faxDetails.DocumentElement.AppendChild(billingXml);

            //priority
            System.Xml.XmlElement priorityXml = faxDetails.CreateElement("Priority");
            // The int is written as its digits, so the default priority of 50 becomes the text 50.
            priorityXml.InnerText = priority.ToString();
            faxDetails.DocumentElement.AppendChild(priorityXml);

            //schedule
            System.Xml.XmlElement scheduleXml = faxDetails.CreateElement("Schedule");
            scheduleXml.InnerText = schedule;
            faxDetails.DocumentElement.AppendChild(scheduleXml);

            //onhold
            System.Xml.XmlElement onholdXml = faxDetails.CreateElement("IsOnHold");
            // bool.ToString writes True or False with a capital first letter; the MSS, MSF,
            // DefaultCP, DefaultNotification and IsRaw elements below use the same form.
            onholdXml.InnerText = isOnHold.ToString();
            faxDetails.DocumentElement.AppendChild(onholdXml);

            //mss
            System.Xml.XmlElement mssXml = faxDetails.CreateElement("MSS");
            mssXml.InnerText = mss.ToString();
            faxDetails.DocumentElement.AppendChild(mssXml);

            //msf
            System.Xml.XmlElement msfXml = faxDetails.CreateElement("MSF");
            msfXml.InnerText = msf.ToString();
            faxDetails.DocumentElement.AppendChild(msfXml);

            //DCP
            System.Xml.XmlElement dcpXml = faxDetails.CreateElement("DefaultCP");
            dcpXml.InnerText = defaultCP.ToString();
            faxDetails.DocumentElement.AppendChild(dcpXml);

            //DEFN
            System.Xml.XmlElement defaultNotificationXml = faxDetails.CreateElement("DefaultNotification");
            defaultNotificationXml.InnerText = defaultNotification.ToString();
            faxDetails.DocumentElement.AppendChild(defaultNotificationXml);

            //Cover Page
            System.Xml.XmlElement coverPageXml = faxDetails.CreateElement("CoverPage");
            // Only this single cover page string is written, whereas Send takes a list of
            // AttachDoc documents.
            coverPageXml.InnerText = coverPage;
            faxDetails.DocumentElement.AppendChild(coverPageXml);

            //Notify Email
            System.Xml.XmlElement notifyEmailXml = faxDetails.CreateElement("NotifyEmail");
            notifyEmailXml.InnerText = notifyEmail;
            faxDetails.DocumentElement.AppendChild(notifyEmailXml);

            // Recipients Root
            System.Xml.XmlElement recipientsXml = faxDetails.CreateElement("Recipients");
            // The Recipients element is appended even when the list is empty, leaving it with no
            // children; a null list throws at recipients.Count.
            faxDetails.DocumentElement.AppendChild(recipientsXml);
            // Each recipient becomes one Recp element holding RecpName, RecpComp, FaxNumber and
            // IsRaw in that order; the email fields and AddressID are not written.
            for (int i = 0; i < recipients.Count; i++)
            {
                //Recp

                System.Xml.XmlElement recpXml = faxDetails.CreateElement("Recp");
                // Finds the single Recipients element by XPath; recipientsXml refers to the same node.
                faxDetails.SelectSingleNode("//Recipients").AppendChild(recpXml);

                //Recipient Name
                System.Xml.XmlElement recpName = faxDetails.CreateElement("RecpName");
                recpName.InnerText = recipients[i].RecipientName;
                recpXml.AppendChild(recpName);

                //Recipient Company
                System.Xml.XmlElement recpComp = faxDetails.CreateElement("RecpComp");
                recpComp.InnerText = recipients[i].RecipientCompany;
                recpXml.AppendChild(recpComp);

                //Recipient Fax
                System.Xml.XmlElement fax = faxDetails.CreateElement("FaxNumber");
                fax.InnerText = recipients[i].RecipientFax;
                recpXml.AppendChild(fax);

                System.Xml.XmlElement isRaw = faxDetails.CreateElement("IsRaw");
                isRaw.InnerText = recipients[i].IsRaw.ToString();
                recpXml.AppendChild(isRaw);
            }

            // An XmlTextWriter opened on a file name creates the file or overwrites an existing
            // one, and with a null encoding it writes UTF-8. Indented formatting puts nested
            // elements on their own indented lines.
            using (System.Xml.XmlTextWriter xtwWriter = new System.Xml.XmlTextWriter(path, null))
            {
                xtwWriter.Formatting = System.Xml.Formatting.Indented;
                faxDetails.Save(xtwWriter);
                xtwWriter.Flush();
            }
        }
    }
}
