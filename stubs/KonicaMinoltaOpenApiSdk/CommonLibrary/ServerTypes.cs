// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Values the stand-in listening servers share between the Scan and Pull Print libraries: how an
// application authenticates (from SessionBegin) and a job's status (JobStatusNotify).
namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public enum ApplicationAuthenticationType { NoAuthentication, Authentication }

    /// <summary>Completed and Interrupted end a job; Processing is any status before that.</summary>
    public enum JobStatusType { Processing, Completed, Interrupted }
}
