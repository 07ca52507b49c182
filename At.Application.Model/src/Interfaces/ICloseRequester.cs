namespace At.Application.Model.Interfaces
{
    /// <summary>
    /// Prototyp metody obsługującej żądanie zamknięcia okna.
    /// </summary>
    /// <param name="result">true : poprawne wykonanie operacji, false : niepoprawne wykonanie operacji, null : wycofanie z wykonania operacji.</param>
    public delegate void CloseRequestedHandler(bool? result);

    /// <summary>
    /// Definiuje interfejs żądania zamknięcia okna.
    /// </summary>
    public interface ICloseRequester
    {        
        /// <summary>
        /// Wystąpi w momencie zakończenia pracy bloku ViewModel.
        /// </summary>
        event CloseRequestedHandler CloseRequested;
    }
}
