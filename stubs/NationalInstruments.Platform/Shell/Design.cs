// Stand-in for the host platform: NationalInstruments.Design's view models. A plain host program:
// a view model creates its view once, through the handler it is given.
using System;
using System.ComponentModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Design
{
    public interface IViewModel
    {
        object View { get; }
    }

    public abstract class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        private object _view;

        public event PropertyChangedEventHandler PropertyChanged;

        public Func<object> CreateViewHandler { get; protected set; }

        public object View => _view ?? (_view = CreateViewHandler?.Invoke());

        protected void NotifyPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>The view model of one model element.</summary>
    public abstract class ElementViewModel : ViewModelBase
    {
        protected ElementViewModel(Element element)
        {
            Element = element;
        }

        public Element Element { get; }

        public virtual void CreateCommandContent(ICommandPresentationContext context)
        {
        }
    }
}
