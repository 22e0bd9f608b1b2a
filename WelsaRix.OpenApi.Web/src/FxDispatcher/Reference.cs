using System;
using System.Runtime.Serialization;

namespace WelsaRix.OpenApi.Web.FxDispatcher
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocTypes", Namespace="http://schemas.datacontract.org/2004/07/FXC3.Entity.Msg")]
    public enum DocTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="1")]
        _1 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="2")]
        _2 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="3")]
        _3 = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecvType", Namespace="http://schemas.datacontract.org/2004/07/FXC3.Entity.Msg")]
    public enum RecvType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CC = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BCC = 2,
    }
}

namespace WelsaRix.OpenApi.Web.FxDispatcher
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://welsarixserver/services/wf/", ConfigurationName="FxDispatcher.wfDispatcher")]
    public interface wfDispatcher {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/ServerStatus", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/ServerStatusResponse")]
        string ServerStatus();

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://welsarixserver/services/wf/wfDispatcher/InvokeGateway")]
        void InvokeGateway(string agentID, string licStatus, string evalInfo, string plkGW);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/QuerySchedule", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/QueryScheduleResponse")]
        string QuerySchedule();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetEmailQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetEmailQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetEmailQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetFtpQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetFtpQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetFtpQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetHttpQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetHttpQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetHttpQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetFileQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetFileQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetFileQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetPrintQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetPrintQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetPrintQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/GetInternalQueue", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/GetInternalQueueResponse")]
        WelsaRix.OpenApi.Web.FxDispatcher.QJob GetInternalQueue();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessage", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessageResponse")]
        bool DispatcherSendMessage(WelsaRix.OpenApi.Web.FxDispatcher.QJob qjob, int type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/FilterGateway", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/FilterGatewayResponse")]
        bool FilterGateway(int gType, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/AuthenticateGateway", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/AuthenticateGatewayResponse")]
        long AuthenticateGateway(int gType, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/SendFax", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/SendFaxResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackCfg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.QJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.DocTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OriOBMsg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.RecvType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec))]
        string SendFax(long userID, string senderName, string subject, string note, int priority, bool isRawFax, string[] recpName, string[] recpAddress, string[] documentName, object[] documentBytes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/SendMessage", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/SendMessageResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackCfg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.QJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.DocTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OriOBMsg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.RecvType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec))]
        string SendMessage(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool useDefaultCP, string[] trackLabels, string[] trackValues, string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, bool[] recpEmail, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn, string[] docNames, string[] docPaths, object[] docBytes, bool[] docIsMerges);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/Send", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/SendResponse")]
        string Send(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, int priority, string scheduleDate, bool isOnHold, bool mss, bool msf, bool useDefaultNotify, bool useDefaultCP, WelsaRix.OpenApi.Web.FxDispatcher.OBDocument[] documents, WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient[] recipients, WelsaRix.OpenApi.Web.FxDispatcher.TrackRec[] trackings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/SendEmail", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/SendEmailResponse")]
        string SendEmail(string userID, string senderEmail, string recpEmail, string subject, string note);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/PurgeItems", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/PurgeItemsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackCfg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.QJob))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBDocument))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.DocTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OriOBMsg))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBRecipient))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.OBNotify))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.RecvType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WelsaRix.OpenApi.Web.FxDispatcher.TrackRec))]
        object[] PurgeItems(string ID, bool debug);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/AutoSync", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/AutoSyncResponse")]
        void AutoSync(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/UploadAttBegin", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/UploadAttBeginResponse")]
        string UploadAttBegin(int fileSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/UploadAttEnd", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/UploadAttEndResponse")]
        string UploadAttEnd();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://welsarixserver/services/wf/wfDispatcher/UploadAtt", ReplyAction="http://welsarixserver/services/wf/wfDispatcher/UploadAttResponse")]
        string UploadAtt(byte[] buffer, int length);
    }
}
