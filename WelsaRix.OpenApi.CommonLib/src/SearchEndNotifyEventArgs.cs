/*
 * Hands the devices found by a search to event handlers; the list given at construction is exposed
 * as the same reference.
 */
using System;
using System.Collections.Generic;

namespace WelsaRix.OpenApi.CommonLib
{
    public delegate void SearchEndNotifyEventHandler(object sender, SearchEndNotifyEventArgs e);

    public class SearchEndNotifyEventArgs : EventArgs
    {
        private readonly List<SearchMfpInfo> mMfpList;
        public List<SearchMfpInfo> MfpList => mMfpList;

        public SearchEndNotifyEventArgs(List<SearchMfpInfo> mfpList)
        {
            mMfpList = mfpList;
        }
    }
}
