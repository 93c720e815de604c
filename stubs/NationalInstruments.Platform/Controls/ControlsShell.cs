// Stand-in for the host platform: NationalInstruments.Controls.Shell's visual factories. A plain
// host program: a factory keeps the settings it is given; nothing is rendered.
using System.Windows.Controls;

namespace NationalInstruments.Controls.Shell
{
    public interface ICommandVisualFactory
    {
    }

    public interface ICommandVisualLayoutFactory : ICommandVisualFactory
    {
    }

    public sealed class TextBoxFactory : ICommandVisualFactory
    {
        public double Height { get; set; }

        public double Width { get; set; }

        public bool IsReadOnly { get; set; }

        public Orientation LabelOrientation { get; set; }
    }

    public sealed class ComboBoxLayoutFactory : ICommandVisualLayoutFactory
    {
    }

    public sealed class ComboBoxItemFactory : ICommandVisualFactory
    {
    }
}
