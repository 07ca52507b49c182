/*
 * Loads serial-operation items from a user-chosen .csv file into an observable collection of item
 * view models for binding. The load command asks for a file through DialogManager, stores the path
 * in FilePath, reads typed items through the generic repository, numbers the non-null items from 1
 * in read order, and wraps each one through the subclass's GetItem. If loading throws, the
 * collection is replaced by an empty one, the exception is logged, and an alert shows its message;
 * argument errors other than null arguments get a file-error title.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Panel.SerialOperations.DataAccess;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Interfaces;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components
{
    /// <summary>
    /// Provides base implementation for managing serial operation items view models
    /// </summary>
    public abstract class ChangeItemsViewModel<T, TM> : ViewModelBase where T : SerialOperationItemBaseViewModel where TM : ISerialOperationItem, new()
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and reused for every load of this view model.
        /// </summary>
        private readonly SerialOperationsRepositoryGeneric<TM> _repository;

        private string _filePath;
        private ObservableCollection<T> _viewModelItemsCollection;

        #endregion

        #region Constructor

        protected ChangeItemsViewModel()
        {
            _repository = new SerialOperationsRepositoryGeneric<TM>();
        }

        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets path to the file with items for changing from the .csv file
        /// </summary>
        public string FilePath
        {
            get => _filePath;
            set
            {
                if (value == _filePath)
                    return;

                _filePath = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets collection of the item view models
        /// </summary>
        public ObservableCollection<T> ViewModelItemsCollection
        {
            get => _viewModelItemsCollection;
            private set
            {
                if (ReferenceEquals(value, _viewModelItemsCollection))
                    return;

                _viewModelItemsCollection = value;

                RaisePropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Gets command which loads and maps the items from the csv file
        /// </summary>
        public ICommand LoadItemsCommand
        {
            // A new RelayCommand is built on each get; it has no CanExecute, so it is always
            // enabled.
            get => new RelayCommand(OnLoadItems);
        }

        #endregion

        #region Methods

        #region Private

        private void OnLoadItems()
        {
            var path = GetFilePath();

            // An empty path, as when no file is chosen, ends the load and leaves the previous
            // collection and FilePath unchanged.
            if (!CheckFilePath(path)) return;

            try
            {
                uint numerator = 0;

                // The collection is replaced before reading, so a bound view shows an empty list
                // even if reading then fails; each catch block replaces it again with an empty
                // one.
                ViewModelItemsCollection = new ObservableCollection<T>();

                var items = _repository.ReadData(path);

                foreach (var item in items)
                {
                    // Null items are skipped without using up a number, so for read items [a,
                    // null, b] the ordinal numbers are 1 and 2.
                    if (item is null) continue;

                    numerator += 1;

                    item.OrdinalNumber = numerator;

                    // Items are added to the collection that is already assigned, so the view is
                    // updated through CollectionChanged for each item.
                    ViewModelItemsCollection.Add(GetItem(item));
                }
            }
            catch (ArgumentNullException ex)
            {
                // ArgumentNullException derives from ArgumentException, so it must be caught
                // first; it gets the general error title instead of the file-error title.
                ViewModelItemsCollection = new ObservableCollection<T>();

                LogManager.Current.OnExeptionLogSend(this, ex);
                DialogManager.Current.OnShowAlert(ex.Message, Languages.LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
            catch (ArgumentException ex)
            {
                ViewModelItemsCollection = new ObservableCollection<T>();

                LogManager.Current.OnExeptionLogSend(this, ex);
                // Other argument errors from reading use the file-error header as the alert title.
                DialogManager.Current.OnShowAlert(ex.Message, Languages.LanguageManager.Current.GetString("Valid_FileErrorHeader"));
            }
            catch (FileNotFoundException ex)
            {
                ViewModelItemsCollection = new ObservableCollection<T>();

                LogManager.Current.OnExeptionLogSend(this, ex);
                DialogManager.Current.OnShowAlert(ex.Message, Languages.LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
            catch (Exception ex)
            {
                ViewModelItemsCollection = new ObservableCollection<T>();

                LogManager.Current.OnExeptionLogSend(this, ex);
                DialogManager.Current.OnShowAlert(ex.Message, Languages.LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        private static string GetFilePath()
        {
            var newPath = string.Empty;

            // newPath is read right after this call, so a path is returned only if the callback
            // runs before OnOpenFileDialog returns.
            DialogManager.Current.OnOpenFileDialog("csv", (s) => { newPath = s; });

            return newPath;
        }

        private bool CheckFilePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;

            // Set before reading, so FilePath shows the chosen file even if the read then fails.
            FilePath = path;

            return true;
        }

        /// <summary>
        /// Subclasses supply the view model that wraps each item read from the file.
        /// </summary>
        protected abstract T GetItem(TM item);

        #endregion

        #endregion
    }
}
