// Stand-in for the host platform: the commands of NationalInstruments.Shell. A plain host program:
// commands keep their handlers and labels and hand them back; there is no menu machinery.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NationalInstruments.Composition;

namespace NationalInstruments.Shell
{
    public interface ICommandEx
    {
        string UniqueId { get; }

        string LabelTitle { get; }

        PlatformImage SmallImageSource { get; }

        bool CanExecute(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site);

        void Execute(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site);
    }

    public interface ICommandSourceEx
    {
        ICommandEx Command { get; }
    }

    public interface ICommandParameter
    {
        object Parameter { get; }

        CommandVisual AssociatedVisual { get; }
    }

    public interface ICheckableCommandParameter
    {
        bool IsChecked { get; set; }
    }

    /// <summary>The visual a command was invoked from.</summary>
    public sealed class CommandVisual
    {
        public CommandVisual(object commandTarget)
        {
            CommandTarget = commandTarget;
        }

        public object CommandTarget { get; }
    }

    /// <summary>What the host hands to a command's handlers.</summary>
    public sealed class CommandParameter : ICommandParameter, ICheckableCommandParameter
    {
        public CommandParameter(object parameter, CommandVisual associatedVisual)
        {
            Parameter = parameter;
            AssociatedVisual = associatedVisual;
        }

        public object Parameter { get; }

        public CommandVisual AssociatedVisual { get; }

        public bool IsChecked { get; set; }

        public string Text { get; set; }
    }

    public static class TextCommandParameter
    {
        public static void SetText(ICommandParameter parameter, string text)
        {
            if (parameter is CommandParameter commandParameter)
            {
                commandParameter.Text = text;
            }
        }
    }

    public sealed class ShellRelayCommand : ICommandEx
    {
        private readonly ExecuteHandler _execute;
        private readonly CanExecuteHandler _canExecute;

        public ShellRelayCommand()
        {
        }

        public ShellRelayCommand(ExecuteHandler execute, CanExecuteHandler canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public delegate void ExecuteHandler(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site);

        public delegate bool CanExecuteHandler(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site);

        public string UniqueId { get; set; }

        public string LabelTitle { get; set; }

        public PlatformImage SmallImageSource { get; set; }

        public object Parameter { get; set; }

        public bool CanExecute(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site) => _canExecute?.Invoke(parameter, host, site) ?? true;

        public void Execute(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site) => _execute?.Invoke(parameter, host, site);
    }

    /// <summary>A command together with the parameter it is offered with.</summary>
    public sealed class ShellCommandInstance : ICommandSourceEx
    {
        public ShellCommandInstance(ICommandEx command)
            : this(command, null)
        {
        }

        public ShellCommandInstance(ICommandEx command, object parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        public ICommandEx Command { get; }

        public object Parameter { get; }
    }

    public static class ShellCommandInstanceExtensions
    {
        /// <summary>Gives the command its parameter in place and returns it.</summary>
        public static ICommandEx SetParameter(this ShellRelayCommand command, object parameter)
        {
            command.Parameter = parameter;
            return command;
        }
    }

    public static class CommandHelpers
    {
        public static readonly ICommandEx SeparatorItem = new ShellRelayCommand { UniqueId = "Separator" };

        public static bool AreEqual(ICommandEx command, ICommandEx other) =>
            ReferenceEquals(command, other) || (command?.UniqueId != null && command.UniqueId == other?.UniqueId);
    }

    public static class ShellDocumentCommandHelpers
    {
        public static void HandleNoop(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
        }
    }

    /// <summary>An image for a command, kept as the image source it was made from.</summary>
    public sealed class PlatformImage
    {
        public PlatformImage(ImageSource imageSource)
        {
            ImageSource = imageSource;
        }

        public ImageSource ImageSource { get; }

        public static implicit operator PlatformImage(ImageSource imageSource) => new PlatformImage(imageSource);
    }

    public interface IProvideCommandContent
    {
        string EditingContext { get; }

        void CreateCommandContent(ICommandPresentationContext context);
    }

    public interface IChainedService
    {
        bool GetHandled<T>();
    }

    public interface IWeightedService
    {
        double GetWeight<T>();
    }

    public interface ICommandSourceLocator
    {
        ICommandSourceEx FindCommandSource(ICommandEx command, DocumentEditSite editSite, bool show);
    }
}
