/*
 * Holds a server address, user name and password as one serializable value.
 */
using System;

namespace WelraTro
{
    [Serializable]
    internal struct SITEINFO
    {
        public string ServerIP;
        public string UserName;
        public string PassWord;
    }
}
