// Stand-in for the host platform: NationalInstruments.SourceModel.Envoys' storage prompts.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using NationalInstruments.Shell;

namespace NationalInstruments.SourceModel.Envoys
{
    public sealed class FileStreamInfo
    {
        public FileStreamInfo(string storageName)
        {
            StorageName = storageName;
        }

        public string StorageName { get; }
    }

    public sealed class PromptForStorageNameOptions
    {
        public PromptForStorageNameOptions(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public string InitialFileName { get; set; }

        public string Pattern { get; set; }

        public bool MultiSelect { get; set; }

        public bool PromptForOpen { get; set; }

        public IStorageManager TargetStorageManager { get; set; }
    }

    /// <summary>Asks the user for storage names; the callback gets the chosen names, none if cancelled.</summary>
    public interface IStorageManager
    {
        void PromptForStorageName(PromptForStorageNameOptions options, PlatformDispatcher dispatcher, Action<IEnumerable<FileStreamInfo>, Exception> completed);
    }

    /// <summary>Asks for file names with the standard open and save dialogs.</summary>
    public sealed class FileDialogStorageManager : IStorageManager
    {
        public void PromptForStorageName(PromptForStorageNameOptions options, PlatformDispatcher dispatcher, Action<IEnumerable<FileStreamInfo>, Exception> completed)
        {
            FileDialog dialog = options.PromptForOpen
                ? new OpenFileDialog { Multiselect = options.MultiSelect }
                : new SaveFileDialog();
            dialog.Title = options.Title;
            dialog.InitialDirectory = options.InitialDirectory;
            dialog.FileName = options.InitialFileName;
            dialog.Filter = options.Pattern;
            var chosen = dialog.ShowDialog() == true ? dialog.FileNames : Array.Empty<string>();
            completed(chosen.Select(fileName => new FileStreamInfo(fileName)).ToList(), null);
        }
    }
}
