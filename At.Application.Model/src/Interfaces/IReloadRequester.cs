namespace At.Application.Model.Interfaces
{
    /// <summary>
    /// Definiuje zdarzenie  przywrócenia kontekstu widoku do początkowego stanu.
    /// </summary>
    public interface IReloadRequester
    {
        void Reload();
    }
}
