/*
 * Error for an imported column that is on the excluded list; its note names the column to remove.
 */
namespace TordaVo.Validation.ValidationErrors
{
    public class NotAllowedColumnValidationError : ValidationError
    {
        public NotAllowedColumnValidationError(int row, string keyId, string column) : base(row, keyId, column,
            "030, Column Not allowed to be imported",
            $"Remove {column} column from the grid")
        {
        }
    }
}
