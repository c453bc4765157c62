using System;
using System.IO;
using System.Net;
using System.Threading;

namespace WelraTro
{
    /// <summary>
    /// Uploads one file at a time on a background thread. Callers poll UploadComplete and
    /// UploadFailed, then call ReleaseUpLoad to join the thread.
    /// </summary>
    public class FtpWeb
    {
        string ftpServerIP;
        string ftpRemotePath;
        string ftpUserID;
        string ftpPassword;
        Thread upThread;
        volatile bool bComplete;
        volatile bool bFailed;

        public long nAllContentLength;
        public double _TotalByte;
        public double PercentComplete;

        public FtpWeb(string FtpServerIP, string FtpRemotePath, string FtpUserID, string FtpPassword)
        {
            ftpServerIP = FtpServerIP;
            ftpRemotePath = FtpRemotePath;
            ftpUserID = FtpUserID;
            ftpPassword = FtpPassword;
        }

        string FtpURI
        {
            get { return "ftp://" + ftpServerIP + "/" + (ftpRemotePath == null ? "" : ftpRemotePath + "/"); }
        }

        FtpWebRequest Connect(string uri, string method)
        {
            FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(uri));
            reqFTP.Method = method;
            reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            reqFTP.UseBinary = true;
            // KeepAlive is off, so each request closes its connection after its response.
            reqFTP.KeepAlive = false;
            return reqFTP;
        }

        public void MakeDir(string dirName)
        {
            try
            {
                // Any WebException is swallowed, including the one for an existing directory, so
                // the caller gets no result either way.
                Connect(FtpURI + dirName, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
            }
            catch (WebException)
            {
            }
        }

        public void GotoDirectory(string DirectoryName, bool IsRoot)
        {
            // IsRoot replaces the path. Otherwise one segment is appended, so "a" then "b" gives
            // "a/b".
            if (IsRoot || ftpRemotePath == null)
                ftpRemotePath = DirectoryName;
            else
                ftpRemotePath += "/" + DirectoryName;
        }

        public bool Upload(string filename)
        {
            FileStream fs = null;
            FtpWebRequest reqFTP;
            try
            {
                fs = File.OpenRead(filename);
                // Only the file name part is used remotely; local folders are dropped.
                reqFTP = Connect(FtpURI + Path.GetFileName(filename), WebRequestMethods.Ftp.UploadFile);
            }
            catch (Exception)
            {
                // The stream may already be open when Connect throws, so it is closed here.
                if (fs != null)
                    fs.Close();
                return false;
            }
            reqFTP.ContentLength = fs.Length;
            bComplete = false;
            bFailed = false;
            // From here the worker thread owns fs and closes it in its finally block.
            upThread = new Thread(() => UploadProcess(reqFTP, fs));
            upThread.IsBackground = true;
            upThread.Start();
            return true;
        }

        void UploadProcess(FtpWebRequest reqFTP, FileStream fs)
        {
            try
            {
                byte[] buff = new byte[2048];
                using (Stream strm = reqFTP.GetRequestStream())
                {
                    int contentLen;
                    while ((contentLen = fs.Read(buff, 0, buff.Length)) > 0)
                    {
                        strm.Write(buff, 0, contentLen);
                        _TotalByte += contentLen;
                        // With 1024 bytes sent of 4096 this gives 25. When nAllContentLength is 0
                        // or less, it reports 100.
                        PercentComplete = nAllContentLength > 0 ? _TotalByte * 100 / nAllContentLength : 100;
                    }
                }
                // The upload counts as done only once the server response arrives; an error here
                // sets bFailed.
                reqFTP.GetResponse().Close();
            }
            catch (Exception)
            {
                bFailed = true;
            }
            finally
            {
                fs.Close();
                // bComplete is written last, after bFailed, so a poller that sees completion also
                // sees the final failure state.
                bComplete = true;
            }
        }

        public bool UploadComplete()
        {
            return bComplete;
        }

        public bool UploadFailed()
        {
            return bFailed;
        }

        public void ReleaseUpLoad()
        {
            // Blocks until the upload thread has finished.
            if (upThread != null)
                upThread.Join();
            upThread = null;
        }
    }
}
