namespace At.Application.Elf2Serwis.Enums
{
    /// <summary>The pulse-input type list of the entry-impulses panel: the two units (as Unit), then off.</summary>
    public enum EntryImpulsType : byte
    {
        M3 = 0,
        KwH = 1,
        InActiv = 2
    }
}
