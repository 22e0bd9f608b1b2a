using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WelsaRix.OpenApi.Web.FxApi
{
    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void ActivateUserCompletedEventHandler(object sender, ActivateUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void ActivateUsersCompletedEventHandler(object sender, ActivateUsersCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://welsarixserver/services/")]
    public enum AddressType
    {

        Fax,

        Email,

        FaxRaw,
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void AssignMessageCompletedEventHandler(object sender, AssignMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void AuthenticateUserCompletedEventHandler(object sender, AuthenticateUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void CancelMessageCompletedEventHandler(object sender, CancelMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://welsarixserver/services/")]
    public enum ConditionType
    {

        None,

        BarCode,

        FaxPortNo,

        RoutingDigits,

        RemoteCallerID,

        RemoteCSID,

        ServerName
        
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void CreateInboundRouteCompletedEventHandler(object sender, CreateInboundRouteCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void CreateUser1CompletedEventHandler(object sender, CreateUser1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void CreateUser2CompletedEventHandler(object sender, CreateUser2CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void CreateUserCompletedEventHandler(object sender, CreateUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DeactivateUserCompletedEventHandler(object sender, DeactivateUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DeactivateUsersCompletedEventHandler(object sender, DeactivateUsersCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DelegateMessageCompletedEventHandler(object sender, DelegateMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DeleteMessageCompletedEventHandler(object sender, DeleteMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DisabledInboudRouteCompletedEventHandler(object sender, DisabledInboudRouteCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DownloadMessageByte1CompletedEventHandler(object sender, DownloadMessageByte1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DownloadMessageByte2CompletedEventHandler(object sender, DownloadMessageByte2CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DownloadMessageByte3CompletedEventHandler(object sender, DownloadMessageByte3CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void DownloadMessageByteCompletedEventHandler(object sender, DownloadMessageByteCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void ForwardToUserCompletedEventHandler(object sender, ForwardToUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetDomainListCompletedEventHandler(object sender, GetDomainListCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageDetails1CompletedEventHandler(object sender, GetMessageDetails1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageDetailsCompletedEventHandler(object sender, GetMessageDetailsCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList1CompletedEventHandler(object sender, GetMessageList1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList2CompletedEventHandler(object sender, GetMessageList2CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList3CompletedEventHandler(object sender, GetMessageList3CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList4CompletedEventHandler(object sender, GetMessageList4CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList5CompletedEventHandler(object sender, GetMessageList5CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList6CompletedEventHandler(object sender, GetMessageList6CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageList7CompletedEventHandler(object sender, GetMessageList7CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageListCompletedEventHandler(object sender, GetMessageListCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMessageStatusCompletedEventHandler(object sender, GetMessageStatusCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetMsgFoldersCompletedEventHandler(object sender, GetMsgFoldersCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetTrackRecordsCompletedEventHandler(object sender, GetTrackRecordsCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserDetails1CompletedEventHandler(object sender, GetUserDetails1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserDetailsCompletedEventHandler(object sender, GetUserDetailsCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserFaxSetting1CompletedEventHandler(object sender, GetUserFaxSetting1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserFaxSettingCompletedEventHandler(object sender, GetUserFaxSettingCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserList1CompletedEventHandler(object sender, GetUserList1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void GetUserListCompletedEventHandler(object sender, GetUserListCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void IsMessageDeletedCompletedEventHandler(object sender, IsMessageDeletedCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void IsMessageReadCompletedEventHandler(object sender, IsMessageReadCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void MarkMsgAsDownloadedCompletedEventHandler(object sender, MarkMsgAsDownloadedCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void MarkMsgAsReadCompletedEventHandler(object sender, MarkMsgAsReadCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void MarkMsgAsUnreadCompletedEventHandler(object sender, MarkMsgAsUnreadCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void MoveMessageCompletedEventHandler(object sender, MoveMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void RemoveUserCompletedEventHandler(object sender, RemoveUserCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void RetryFailedCompletedEventHandler(object sender, RetryFailedCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://welsarixserver/services/")]
    public enum Role
    {

        SystemAdmin,

        DomainAdmin,

        SuperUser,

        StandardUser,
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SearchIBRouteRulesCompletedEventHandler(object sender, SearchIBRouteRulesCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SendMessage1CompletedEventHandler(object sender, SendMessage1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SendMessage2CompletedEventHandler(object sender, SendMessage2CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SendMessage3CompletedEventHandler(object sender, SendMessage3CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SendMessageCompletedEventHandler(object sender, SendMessageCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void SendMixedModeCompletedEventHandler(object sender, SendMixedModeCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void ServerStatusCompletedEventHandler(object sender, ServerStatusCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void UpdateTrackRecordCompletedEventHandler(object sender, UpdateTrackRecordCompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void UpdateUser1CompletedEventHandler(object sender, UpdateUser1CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void UpdateUser2CompletedEventHandler(object sender, UpdateUser2CompletedEventArgs e);

    [GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    public delegate void UpdateUserCompletedEventHandler(object sender, UpdateUserCompletedEventArgs e);
}
