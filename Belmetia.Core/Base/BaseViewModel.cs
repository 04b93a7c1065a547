using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Belmetia.Core.Extensions;

namespace Belmetia.Core.Base
{
    /// <summary>
    /// Base of the view models: the model shown, the view model that opened this one, and the
    /// action that closes the view.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        private BaseModel model;

        protected BaseViewModel(BaseModel model, BaseViewModel owner)
        {
            this.model = model;
            ParentViewModel = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public BaseModel Model
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }

        public BaseViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Closes the view of this view model; the view sets it.
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// Runs the work off the UI thread while the waiting view is shown as a dialog. The waiting
        /// view set CloseAction: it closes the view once the work is done, and is then cleared for
        /// the view that comes next. An exception of the work is thrown again here.
        /// </summary>
        public void InvokeAndWait(Action work, BaseView waitingView)
        {
            Task task = Task.Run(work);
            task.ContinueWith(done => waitingView.Dispatcher.BeginInvoke(CloseAction));
            waitingView.ShowDialog();
            CloseAction = null;
            task.Wait();
        }

        /// <summary>
        /// First names: lower case, but for the first letter of each part, e.g. "Jean-Pierre".
        /// </summary>
        protected string firstNameFormat(string firstName)
        {
            if (string.IsNullOrEmpty(firstName))
            {
                return firstName;
            }
            char[] letters = firstName.Trim().ToLower(CultureInfo.InvariantCulture).ToCharArray();
            for (int i = 0; i < letters.Length; i++)
            {
                if (i == 0 || letters[i - 1] == ' ' || letters[i - 1] == '-')
                {
                    letters[i] = char.ToUpperInvariant(letters[i]);
                }
            }
            return new string(letters);
        }

        /// <summary>
        /// Last names: upper case.
        /// </summary>
        protected string lastNameFormat(string lastName)
        {
            return lastName == null ? null : lastName.Trim().ToUpper(string.Empty);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
