// Stand-in for Intersoft ClientUI (commercial, not available here): the file upload control, posting the picked files over HTTP to its ServiceUrl.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Intersoft.Client.UI.Controls
{
    public class UXFileUpload : ContentControl
    {
        readonly ObservableCollection<string> files = new ObservableCollection<string>();
        readonly TextBlock status = new TextBlock { Margin = new Thickness(2) };
        readonly Button browse = new Button { Content = "Browse...", Margin = new Thickness(2) };
        readonly Button upload = new Button { Content = "Upload", Margin = new Thickness(2) };

        public UXFileUpload()
        {
            ResourceOverride = new FileUploadResource(ShowStatus);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Children = { browse, upload } };
            var panel = new DockPanel { Children = { buttons, status, new ListBox { ItemsSource = files } } };
            DockPanel.SetDock(buttons, Dock.Top);
            DockPanel.SetDock(status, Dock.Bottom);
            Content = panel;
            browse.Click += (s, e) => Browse();
            upload.Click += async (s, e) => await Upload();
            ShowStatus();
        }

        public string ServiceUrl { get; set; }
        public string TargetFolder { get; set; }
        public FileUploadResource ResourceOverride { get; }

        void ShowStatus() => status.Text = files.Count == 0 ? ResourceOverride.EmptyFilesStatus : files.Count + " file(s) to upload";

        void Browse()
        {
            var dialog = new OpenFileDialog { Multiselect = true };
            if (dialog.ShowDialog() != true)
                return;
            foreach (var file in dialog.FileNames)
                if (!files.Contains(file))
                    files.Add(file);
            ShowStatus();
        }

        async Task Upload()
        {
            browse.IsEnabled = upload.IsEnabled = false;
            try
            {
                while (files.Count > 0)
                {
                    status.Text = "Uploading " + Path.GetFileName(files[0]);
                    using (var client = new WebClient())
                    {
                        client.QueryString["TargetFolder"] = TargetFolder ?? "";
                        await client.UploadFileTaskAsync(new Uri(ServiceUrl), files[0]);
                    }
                    files.RemoveAt(0);
                }
                ShowStatus();
            }
            catch (Exception ex)
            {
                status.Text = ex.Message;
            }
            finally
            {
                browse.IsEnabled = upload.IsEnabled = true;
            }
        }
    }

    public class FileUploadResource
    {
        readonly Action changed;
        string emptyFilesStatus = "No files selected";

        public FileUploadResource(Action changed) { this.changed = changed; }

        public string EmptyFilesStatus { get => emptyFilesStatus; set { emptyFilesStatus = value; changed(); } }
    }
}
