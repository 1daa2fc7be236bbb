using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;


namespace LorraRio.Models
{
    /// <summary>
    /// Class for store all Agenda items, implemented for get the right count agenda item on the Desktop application.
    /// </summary>

    public class MainPageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for PageContentTextList. Changes inside the collection do not raise this
        /// class's PropertyChanged.
        /// </summary>
        ObservableCollection<Agenda> _lstPageContentText = new ObservableCollection<Agenda>();

       /// <summary>
       /// Event Creator
       /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property event invoker
        /// </summary>
        protected void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Event Collection
        /// </summary>
        public ObservableCollection<Agenda> PageContentTextList
        {
            get { return _lstPageContentText; }
            // The event is raised only when the whole collection is replaced.
            set { _lstPageContentText = value; FirePropertyChanged("PageContentTextList"); }
        }


        /// <summary>
        /// The constructor is private, so no outside code can create this class.
        /// </summary>
        private MainPageViewModel()
        {
        }


    }
}
