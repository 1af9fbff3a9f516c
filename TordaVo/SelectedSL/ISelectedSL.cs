namespace TordaVo.SelectedSL {
    /// <summary>
    /// A serial or lot number selected for a COA print header, stored against the header's key.
    /// </summary>
    public interface ISelectedSL {
        int COAPrintHeaderID { get; set; }
        string ItemNumber { get; set; }
        string SerialLotNumber { get; set; }
        bool IsActive { get; set; }
        int RowVersion { get; set; }
    }
}
