/*
 * Loads a list of serial-operation rows from a user-chosen CSV file and exposes them as view
 * models for binding. The load command asks for a path through the dialog manager, stores it in
 * FilePath, reads rows of model type TM from a repository, numbers them and converts each through
 * the abstract GetItem that subclasses supply. An exception during reading leaves an empty list
 * and is logged and shown as an alert.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.SerialOperations.DataAccess;
using At.Application.Elf2Serwis.SerialOperations.Model.Interfaces;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;

namespace At.Application.Elf2Serwis.SerialOperations.Views.Components
{
    public abstract class ChangeItemsViewModel<T, TM> : ViewModelBase
        where T : SerialOperationItemBaseViewModel
        where TM : ISerialOperationItem, new()
    {
        #region Members

        /// <summary>
        /// One repository per view model, created in the constructor and reused for every load.
        /// </summary>
        private readonly SerialOperationsReposytoryGeneric<TM> _reposytory;
        private string _filePath;
        private ObservableCollection<T> _viewModelItemsCollection;

        #endregion Members

        #region Constructors

        protected ChangeItemsViewModel()
        {
            _reposytory = new SerialOperationsReposytoryGeneric<TM>();
        }

        #endregion Constructors

        #region Properties

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (value == _filePath) return;

                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        public ObservableCollection<T> ViewModelItemsCollection
        {
            get { return _viewModelItemsCollection; }
            private set
            {
                // Reference comparison: assigning a new collection, even an empty one, notifies
                // the view, which is how each load replaces the displayed list.
                if (value == _viewModelItemsCollection) 
                    return;

                _viewModelItemsCollection = value;
                RaisePropertyChanged("ViewModelItemsCollection");
            }
        }

        #region Commands

        public ICommand LoadItemsCommand
        {
            // A new RelayCommand is built on each get; it has no can-execute check, so loading is
            // always enabled.
            get { return new RelayCommand(OnLoadItems); }
        }

        #endregion Commands

        #endregion Properties

        #region Methods

        private void OnLoadItems()
        {
            string path = GetFilePath();
            // A cancelled dialog yields an empty path, so nothing is loaded and the current list
            // and FilePath stay as they are.
            if (CheckFilePath(path))
            {
                try
                {
                    // Ordinal numbers start at 1 and count only non-null rows: rows null, A, null,
                    // B get numbers 1 and 2.
                    uint i = 0;
                    // The list is replaced before reading starts, so the previous file's rows are
                    // dropped even if this read then fails.
                    ViewModelItemsCollection = new ObservableCollection<T>();
                    foreach (var item in _reposytory.ReadData(path, true))
                        if (item != null)
                        {
                            ++i;
                            item.OrdinalNumber = i;
                            ViewModelItemsCollection.Add(GetItem(item));
                        }
                }
                catch (ArgumentNullException argNullEx)
                {
                    // ArgumentNullException must be caught before ArgumentException, from which it
                    // derives; each handler resets the list to empty, logs the exception and shows
                    // its message.
                    ViewModelItemsCollection = new ObservableCollection<T>();
                    LogManager.Current.OnExeptionLogSend(this, argNullEx);
                    DialogManager.Current.OnShowAlert(argNullEx.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                catch (ArgumentException argEx)
                {
                    // Only this case uses the file-error heading as the alert title; the other
                    // handlers use the generic error title.
                    ViewModelItemsCollection = new ObservableCollection<T>();
                    LogManager.Current.OnExeptionLogSend(this, argEx);
                    DialogManager.Current.OnShowAlert(argEx.Message, LanguageManager.Current.GetString("Valid_FileErrorHeader"));
                }
                catch (FileNotFoundException fileNotFoundEx)
                {
                    ViewModelItemsCollection = new ObservableCollection<T>();
                    LogManager.Current.OnExeptionLogSend(this, fileNotFoundEx);
                    DialogManager.Current.OnShowAlert(fileNotFoundEx.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                catch (Exception ex)
                {
                    ViewModelItemsCollection = new ObservableCollection<T>();
                    LogManager.Current.OnExeptionLogSend(this, ex);
                    DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
            }
        }

        private String GetFilePath()
        {
            string newPath = string.Empty;
            // Returns whatever the callback stored by the time OnOpenFileDialog returns; if it was
            // not called, the empty default comes back and loading is skipped.
            DialogManager.Current.OnOpenFileDialog("csv", (s => newPath = s));
            return newPath;
        }

        private Boolean CheckFilePath(string path)
        {
            if (String.IsNullOrEmpty(path)) return false;
            FilePath = path;
            return true;
        }

        /// <summary>
        /// Subclasses pick the wrapper view model for one model row; called once per non-null row
        /// after its OrdinalNumber is set.
        /// </summary>
        protected abstract T GetItem(TM item);

        #endregion Methods
    }
}
