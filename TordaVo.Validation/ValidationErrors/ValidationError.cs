namespace TordaVo.Validation.ValidationErrors
{
    /// <summary>
    /// One failed check on one cell; Row is the table row index.
    /// </summary>
    public class ValidationError
    {
        public ValidationError(int row, string keyId, string column, string error, string note = null)
        {
            Row = row;
            KeyId = keyId;
            Column = column;
            Error = error;
            // Without a note, the hint names the column, e.g. "Fix the 'Operator' value".
            Note = note ?? $"Fix the '{column}' value";
        }

        public int Row { get; }
        public string KeyId { get; }
        public string Column { get; }
        public string Error { get; }
        public string Note { get; }
    }
}
