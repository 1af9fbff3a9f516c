namespace TordaVo.SELVOZODev
{
    /// <summary>
    /// Non-persistent index that edit forms give to records created but not yet saved.
    /// </summary>
    public interface INewRecordTracker
    {
        int NewRecordIndex { get; set; }
    }
}
