namespace AT.Procedures
{
    /// <summary>
    /// interface proxy result for proceder
    /// </summary>
    internal interface IProcedureResult
    {
        ResultTypes Result { get; set; }
    }
}
