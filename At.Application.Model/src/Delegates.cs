using System;
using System.Windows;

namespace At.Application.Model
{
    /// <summary>
    /// Prototyp metody dla powiadomienia o zmianie wartości
    /// </summary>
    public delegate void ObjectEventHanlder(Object o);

    /// <summary>
    /// Prototyp metody pozwalajacej na sekwencyjne zamknięcie aplikacji
    /// </summary>
    public delegate void FinishingHandler(object sender);

    /// <summary>
    /// Protottyp metody informującej, że stan aplikacji uległ zmianie.
    /// </summary>
    /// <param name="state">oznacenie stanu końcowego</param>
    public delegate void StateChangedEventHandler(ApplicationCoreStates state);

    /// <summary>
    /// Prototyp metody informującej, że stan aplikacji będzie za chwilę zmieniony.
    /// </summary>
    /// <param name="oldState">stan pocątkowy</param>
    /// <param name="newState">stan końcowy</param>
    public delegate void StateChangingEventHandler(ApplicationCoreStates oldState, ApplicationCoreStates newState);

    /// <summary>
    /// Prototyp metody informującej o błędzie.
    /// </summary>
    /// <param name="sender">Nadawca</param>
    /// <param name="ex">Wyjątek</param>
    public delegate void ExceptionEventHandler(object sender, Exception ex);
    /// <summary>
    /// Prototyp metody obsługującej żądanie zaominięcia widoku
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="dialogResult">czy proces wykonany przyciskiem OK</param>
    public delegate void ClosingRequestEventHandler(object sender, bool? dialogResult);
    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia komunikatu
    /// </summary>
    /// <param name="message">komunikat</param>
    /// <param name="caption">tytuł</param>
    public delegate void ShowMessageEventHandler(string message, string caption);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia komunikatu
    /// </summary>
    /// <param name="message">komunikat</param>
    /// <param name="caption">tytuł</param>
    /// <param name="buttonsRequired">opcje przycisków</param>
    /// <param name="resultCallback">wynik przycisków</param>
    public delegate void ShowQuestionEventHandler(string message, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia komunikatu
    /// </summary>
    /// <param name="content">treść komunikatu</param>
    /// <param name="caption">tytuł</param>
    public delegate void ShowContentMessageEventHandler(FrameworkElement content, string caption);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia komunikatu
    /// </summary>
    /// <param name="message">komunikat</param>
    /// <param name="caption">tytuł</param>
    /// <param name="buttonsRequired">opcje przycisków</param>
    /// <param name="resultCallback">wynik przycisków</param>
    public delegate void ShowContentQuestionEventHandler(FrameworkElement message, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia komunikatu
    /// </summary>
    /// <param name="message">komunikat</param>
    /// <param name="caption">tytuł</param>
    /// <param name="buttonsText">teksty przycisków</param>
    public delegate int ShowCustomMessageEventHandler(string message, string caption, string[] buttonsText);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia okna dialogowego 
    /// </summary>
    /// <param name="extenstion">rozszerzenie</param>
    /// <param name="pathResultCallback">ścieżką do pliku</param>
    public delegate void OpenFileDialogEventHandler(string extenstion, Action<string> pathResultCallback);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia okna dialogowego 
    /// </summary>
    /// <param name="extenstion">rozszerzenie</param>
    /// <param name="pathResultCallback">ścieżka do pliku</param>
    public delegate void SaveFileDialogEventHandler(string extenstion,string defaultName, Action<string> pathResultCallback);

    /// <summary>
    /// Prototyp metody obsługującej żądanie wyświetlenia okna dialogowego 
    /// </summary>
    /// <param name="pathResultCallback">ścieżka do pliku</param>
    public delegate void ChooseFolderDialogEventHandler(Action<string> pathResultCallback);

    /// <summary>
    /// Prototyp metody obsługującej wyświetlenia okna z wykorzystaniem usługi dialog
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="conten">Przesyłana informacja</param>
    public delegate void ShowSubContentEventHandler(object sender, SubContent conten,bool isExpand=false);
    /// <summary>
    /// Prototyp metody obsługującej wyświetlenia okna z wykorzystaniem usługi dialog
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="conten">Przesyłana informacja</param>
    public delegate void ShowDialogContentEventHandler(object sender, DialogContent conten);
    /// <summary>
    /// Prototyp metody przekazującej token używany do uwierzytelnienia
    /// na serwerze interfejsu API
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="token">Token</param>
    /// <param name="assemblyName">nazwa projektu tokenu</param>
    public delegate void SendTokenEventHandler(object sender, string token, string assemblyName);
    /// <summary>
    /// Prototyp metody prezentującej standardowy komunikat na dolnym pasku aplikacji.
    /// </summary>
    /// <param name="content">Wyświetlana dana.</param>
    /// <param name="closeCallback">Zamyka wiadomość.</param>
    public delegate void ShowContentBottomEventHandler(FrameworkElement content, Action closeCallback);
    /// <summary>
    /// Definiuje prototyp zdarzenia bez parametrów.
    /// </summary>
    public delegate void VoidEventHandler();
    /// <summary>
    /// Definiuje prototyp zdarzenia operujacego na typie wartości Bool.
    /// </summary>
    public delegate void BoolEventHandler(bool b);
    /// <summary>
    /// Definiuje prototyp zdarzenia operujacego na typie wartości Bool, które zwraca wartść true/false.
    /// </summary>
    public delegate bool BoolResultEventHandler();
    /// <summary>
    /// Prototyp metody informującej aplikację, że przesyłany moduł nie jest dostępny w systemie i ze względu na appAppHelper.ModuleIsVisibility(attribute.Value) zostaje zablokowany
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="isVisibility">false - niewidoczny nadający</param>
    public delegate void MenuVisibilityEventHandler(MenuModel sender, bool isVisibility);
    /// <summary>
    /// Prototyp metody informującej aplikację, że przesyłany moduł nie jest dostępny w systemie i ze względu na appAppHelper.ModuleIsVisibility(attribute.Value) zostaje zablokowany
    /// </summary>
    /// <param name="sender">nadający</param>
    /// <param name="isEnabled">false - nieenable nadający</param>
    public delegate void MenuEnabledEventHandler(MenuModel sender, bool isEnabled);
}
