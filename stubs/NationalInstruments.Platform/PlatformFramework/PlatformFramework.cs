// Stand-in for the host platform: NationalInstruments.PlatformFramework's strings and
// NationalInstruments.ResourceHelpers' image loading.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NationalInstruments.PlatformFramework.Resources
{
    public static class LocalizedStrings
    {
        public static string DocumentCommands_Undo => "Undo";

        public static string DocumentCommands_Redo => "Redo";
    }
}

namespace NationalInstruments
{
    public static class ResourceHelpers
    {
        /// <summary>The image at the path inside the assembly of the type, through a pack URI.</summary>
        public static ImageSource LoadImage(Type type, string relativePath) =>
            LoadImage(new Uri($"pack://application:,,,/{type.Assembly.GetName().Name};component/{relativePath}", UriKind.Absolute));

        /// <summary>The image is decoded when it is first shown.</summary>
        public static ImageSource LoadImage(Uri uri)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.CreateOptions = BitmapCreateOptions.DelayCreation;
            image.UriSource = uri;
            image.EndInit();
            return image;
        }
    }
}
