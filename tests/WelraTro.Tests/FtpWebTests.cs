using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WelraTro;
using Xunit;

public sealed class FtpServer : IDisposable
{
    public readonly string Address, Home = Directory.CreateTempSubdirectory("wt_ftp").FullName;
    readonly Process server;

    public FtpServer()
    {
        // Port 0 makes the OS pick a free loopback port. The listener is stopped at once so
        // pyftpdlib can bind the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = "127.0.0.1:" + port;
        // pyftpdlib serves Home with write access (-w) for the single login scan/pod. The tests
        // log in with these credentials.
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d {Home} -u scan -P pod") { RedirectStandardError = true });
        // Stderr is redirected, so it has to be drained. Otherwise the server can block once the
        // pipe buffer fills.
        server.ErrorDataReceived += (s, e) => { };
        server.BeginErrorReadLine();
        // Polls every 100 ms until a connection succeeds. The exception filter rethrows once 20 s
        // have passed or the server has exited, so a server that never starts fails the fixture
        // instead of looping forever.
        for (var until = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
        {
            try { using (new TcpClient("127.0.0.1", port)) return; }
            catch (SocketException) when (DateTime.Now < until && !server.HasExited) { }
        }
    }

    public void Dispose()
    {
        // Waits for the server to exit before Home is deleted.
        server.Kill();
        server.WaitForExit();
        Directory.Delete(Home, true);
    }
}

/// <summary>
/// One FTP server is shared by every test in this class. Each test gets its own local temp folder,
/// removed in Dispose.
/// </summary>
public class FtpWebTests : IClassFixture<FtpServer>, IDisposable
{
    readonly FtpServer ftp;
    readonly string local = Directory.CreateTempSubdirectory("wt_send").FullName;

    public FtpWebTests(FtpServer ftp) { this.ftp = ftp; }

    public void Dispose() { Directory.Delete(local, true); }

    string MakeFile(string dir, string name, int size)
    {
        var bytes = new byte[size];
        // Seeding with the size makes the content repeatable, and files of different sizes get
        // different bytes.
        new Random(size).NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(dir, name), bytes);
        return Path.Combine(dir, name);
    }

    static void Send(FtpWeb aa, string file)
    {
        Assert.True(aa.Upload(file));
        // UploadComplete is polled in a tight loop. A transfer that never finishes fails after 30
        // s instead of hanging the run.
        var until = DateTime.Now.AddSeconds(30);
        while (!aa.UploadComplete())
            Assert.True(DateTime.Now < until, "upload hangs");
        aa.ReleaseUpLoad();
    }

    [Fact]
    public void FileArrivesWholeAndProgressReaches100()
    {
        string file = MakeFile(local, "left foot.stl", 300000);
        var aa = new FtpWeb(ftp.Address, null, "scan", "pod");
        // PercentComplete is measured against this total, so it has to be set before uploading.
        aa.nAllContentLength = new FileInfo(file).Length;
        Send(aa, file);
        Assert.False(aa.UploadFailed());
        Assert.Equal(100, aa.PercentComplete);
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(ftp.Home, "left foot.stl")));
    }

    [Fact]
    public void FolderFilesArriveInTheirFolderAndProgressCountsAll()
    {
        string dir = Directory.CreateDirectory(Path.Combine(local, "Patient01")).FullName;
        var files = new[] { MakeFile(dir, "a.stl", 70000), MakeFile(dir, "b.stl", 5000), MakeFile(dir, "c.ini", 120) };
        var aa = new FtpWeb(ftp.Address, null, "scan", "pod");
        aa.MakeDir("Patient01");
        aa.GotoDirectory("Patient01", false);
        aa.nAllContentLength = files.Sum(f => new FileInfo(f).Length);
        Send(aa, files[0]);
        // a.stl is 70000 of 75120 bytes in total, about 93 %, so progress must not reach 100 until
        // the other two files are sent.
        Assert.True(aa.PercentComplete > 90 && aa.PercentComplete < 100);
        Send(aa, files[1]);
        Send(aa, files[2]);
        Assert.Equal(100, aa.PercentComplete);
        foreach (var f in files)
            Assert.Equal(File.ReadAllBytes(f), File.ReadAllBytes(Path.Combine(ftp.Home, "Patient01", Path.GetFileName(f))));

        // After this, the file is expected in the FTP home root rather than in Patient01.
        aa.GotoDirectory(null, true);
        aa.nAllContentLength = 10;
        Send(aa, MakeFile(local, "after.txt", 10));
        Assert.True(File.Exists(Path.Combine(ftp.Home, "after.txt")));
    }

    [Fact]
    public void WrongPasswordEndsAsFailedWithoutHanging()
    {
        string file = MakeFile(local, "right foot.stl", 50000);
        var aa = new FtpWeb(ftp.Address, null, "scan", "wrong");
        aa.nAllContentLength = new FileInfo(file).Length;
        // Upload still has to return true with a wrong password. The failure shows only through
        // UploadFailed, with progress left at 0.
        Send(aa, file);
        Assert.True(aa.UploadFailed());
        Assert.Equal(0, aa.PercentComplete);
        Assert.False(File.Exists(Path.Combine(ftp.Home, "right foot.stl")));
    }
}
