/*
 * Carries an operation's outcome as a success flag and an error message, each exposed through a
 * plain property over a private field without validation.
 */
namespace WelsaRix.OpenApi.CommonLib
{
    public class StatusInfo
    {
        #region |***宣告***|
        private bool mResult;
        private string mErrorInfo;
        #endregion

        public bool Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        /// <summary>
        /// 错误讯息
        /// </summary>
        public string ErrorInfo
        {
            get { return mErrorInfo; }
            set { mErrorInfo = value; }
        }
    }
}
