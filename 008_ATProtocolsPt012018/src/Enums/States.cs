namespace AT.Protocols.Pt012018.Enums
{
    public enum States
    {
        Open = 0,
        Closed = 1
    }
}
