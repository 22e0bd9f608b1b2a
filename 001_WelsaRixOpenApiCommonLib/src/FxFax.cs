using WelsaRix.OpenApi.CommonLib.Managers;
using WelsaRix.OpenApi.CommonLib.Models.MessageSend;
using System;
using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    /// <summary>
    /// Builds a fax message from loose job fields and submits it through an FXCManager.
    /// </summary>
    public class FxFax
    {

        private FXCManager _fxcManager;

        public FxFax()
        {
            _fxcManager = new FXCManager();
        }

        /// <summary>
        /// The token is handed to the FXCManager; the parameterless constructor builds one without
        /// it.
        /// </summary>
        public FxFax(string token)
        {
            _fxcManager = new FXCManager(token);
        }

        /// <summary>
        /// Returns the server message id, or null when the response carries no data. Null
        /// recipients or documents throw before anything is sent.
        /// </summary>
        public string Send(string uid, string senderName, string senderCompany, string subject, string note, string billing, int priority, string schedule, 
            bool onHold, bool mss, bool msf, bool defaultNotification, bool defaultCP, 
            List<AttachDoc> documents, List<FxRecipient> recipients, string tracking)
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

                // One tracking entry is always added, labelled "TrackingKey", even when tracking
                // is null or empty.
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
                        Name = rp.RecipientName
                    };
                    request.Message.Recipients.Add(recipient);
                }

                // Each AttachDoc maps name, path and merge flag into a document; list order is
                // kept.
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
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }
        }


        /// <summary>
        /// Same as the other overload, except every recipient gets notifyEmail as its notify
        /// address, overriding any per-recipient notify email.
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
        /// Writes the job fields to an XML file at path under a FaxDetails root, one child element
        /// per field, with recipients nested under Recipients. An existing file at path is
        /// overwritten.
        /// </summary>
        public void GenerateXml(string path, string uid, string senderName, string senderCompany, string subject,
            string note, string billing, int priority, string schedule, bool isOnHold, bool mss,
            bool msf, bool defaultCP, bool defaultNotification, string coverPage, List<FxRecipient> recipients, string tracking, string notifyEmail, string authToken)
        {
            var display = new System.Xml.XmlDocument();

            // Doc TITLE
            display.LoadXml("<FaxDetails></FaxDetails>");

            //authtoken
            System.Xml.XmlElement atuh = display.CreateElement("AuthToken");
            // The auth token is written in plain text into the file.
            atuh.InnerText = authToken;
            display.DocumentElement.AppendChild(atuh);

            //Uid
            System.Xml.XmlElement uidXml = display.CreateElement("UserID");
            uidXml.InnerText = uid;
            display.DocumentElement.AppendChild(uidXml);

            //sendername
            System.Xml.XmlElement senderNameXml = display.CreateElement("SenderName");
            senderNameXml.InnerText = senderName;
            display.DocumentElement.AppendChild(senderNameXml);

            //sendercompany
            System.Xml.XmlElement senderCompanyXml = display.CreateElement("SenderCompany");
            senderCompanyXml.InnerText = senderCompany;
            display.DocumentElement.AppendChild(senderCompanyXml);

            //subject
            System.Xml.XmlElement subjectXml = display.CreateElement("Subject");
            subjectXml.InnerText = subject;
            display.DocumentElement.AppendChild(subjectXml);

            //note
            System.Xml.XmlElement noteXml = display.CreateElement("Notes");
            noteXml.InnerText = note;
            display.DocumentElement.AppendChild(noteXml);

            //tracking
            System.Xml.XmlElement trackingXml = display.CreateElement("Tracking");
            trackingXml.InnerText = tracking;
            display.DocumentElement.AppendChild(trackingXml);

            //billing
            System.Xml.XmlElement billingXml = display.CreateElement("Billing");
            billingXml.InnerText = billing;
            display.DocumentElement.AppendChild(billingXml);

            //priority
            System.Xml.XmlElement priorityXml = display.CreateElement("Priority");
            // Booleans and priority use ToString, so flags appear as "True" or "False" and
            // priority as a decimal such as "50".
            priorityXml.InnerText = priority.ToString();
            display.DocumentElement.AppendChild(priorityXml);

            //schedule
            System.Xml.XmlElement scheduleXml = display.CreateElement("Schedule");
            scheduleXml.InnerText = schedule;
            display.DocumentElement.AppendChild(scheduleXml);

            //onhold
            System.Xml.XmlElement onholdXml = display.CreateElement("IsOnHold");
            onholdXml.InnerText = isOnHold.ToString();
            display.DocumentElement.AppendChild(onholdXml);

            //mss
            System.Xml.XmlElement mssXml = display.CreateElement("MSS");
            mssXml.InnerText = mss.ToString();
            display.DocumentElement.AppendChild(mssXml);

            //msf
            System.Xml.XmlElement msfXml = display.CreateElement("MSF");
            msfXml.InnerText = msf.ToString();
            display.DocumentElement.AppendChild(msfXml);

            //DCP
            System.Xml.XmlElement dcpXml = display.CreateElement("DefaultCP");
            dcpXml.InnerText = defaultCP.ToString();
            display.DocumentElement.AppendChild(dcpXml);

            //DEFN
            System.Xml.XmlElement defaultNo = display.CreateElement("DefaultNotification");
            defaultNo.InnerText = defaultNotification.ToString();
            display.DocumentElement.AppendChild(defaultNo);

            //Cover Page
            System.Xml.XmlElement covPage = display.CreateElement("CoverPage");
            covPage.InnerText = coverPage;
            display.DocumentElement.AppendChild(covPage);

            //Notify Email
            System.Xml.XmlElement notEmail = display.CreateElement("NotifyEmail");
            notEmail.InnerText = notifyEmail;
            display.DocumentElement.AppendChild(notEmail);

            // Recipients Root
            System.Xml.XmlElement recps = display.CreateElement("Recipients");
            display.DocumentElement.AppendChild(recps);
            // A null recipients list throws here after the scalar fields are built but before the
            // file is opened.
            for (int i = 0; i < recipients.Count; i++)
            {
                //Recp

                System.Xml.XmlElement rep = display.CreateElement("Recp");
                // Finds the single Recipients element by XPath; recps refers to the same node.
                display.SelectSingleNode("//Recipients").AppendChild(rep);

                //Recipient Name
                System.Xml.XmlElement recpName = display.CreateElement("RecpName");
                recpName.InnerText = recipients[i].RecipientName;
                recpName = rep.AppendChild(recpName) as System.Xml.XmlElement;

                //Recipient Company
                System.Xml.XmlElement recpComp = display.CreateElement("RecpComp");
                recpComp.InnerText = recipients[i].RecipientCompany;
                recpComp = rep.AppendChild(recpComp) as System.Xml.XmlElement;

                //Recipient Fax
                System.Xml.XmlElement fax = display.CreateElement("FaxNumber");
                fax.InnerText = recipients[i].RecipientFax;
                fax = rep.AppendChild(fax) as System.Xml.XmlElement;

                System.Xml.XmlElement isRaw = display.CreateElement("IsRaw");
                isRaw.InnerText = recipients[i].IsRaw.ToString();
                isRaw = rep.AppendChild(isRaw) as System.Xml.XmlElement;
            }

            // A null encoding makes the writer use UTF-8 with no explicit encoding declaration.
            using (System.Xml.XmlTextWriter xtwWriter = new System.Xml.XmlTextWriter(path, null))
            {
                xtwWriter.Formatting = System.Xml.Formatting.Indented;
                display.Save(xtwWriter);
                xtwWriter.Flush();
            }
        }
    }
}
