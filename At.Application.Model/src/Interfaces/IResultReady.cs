namespace At.Application.Model.Interfaces
{
    /// <summary>
    /// Prototyp metody obsługującej zatwierdzenie  kontekstu widoku
    /// </summary>
    /// <param name="ready">true : zatwierdzenie operacji</param>
    public delegate void ResultReadyChanged(bool? ready);

    /// <summary>
    /// Definiuje zdarzenie zatwierdzenia kontekstu widoku.
    /// </summary>
    public interface IResultReady
    {
        #region Public Events

        event ResultReadyChanged ResultReadyChange;

        #endregion
    }
}
