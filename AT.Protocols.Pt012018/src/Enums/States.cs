namespace AT.Protocols.Pt012018.Enums
{
    public enum States
    {
        Open = 0,
        Closed = 1,

        // Other names the callers use: the jumper is on when its circuit is closed.
        On = Closed,
        OPEN = Open,
        NoStates = Open
    }
}
