/*
 * Checks that values saved through glblSaveValueDerived read back through glblValueDerived for
 * each data type, using a connected test store; the save returns the stored number, and the read
 * gives display text or, with false, the raw value.
 */
using System;
using TordaVo.SELVOZODev;
using Xunit;
using static TordaVo.HQMS_MConstants.CriteriaTestDataTypes;
using static TordaVo.ValueDerived_Logic;

namespace TordaVo.Tests
{
    /// <summary>
    /// Classes sharing this xUnit collection never run in parallel, so tests that use the store
    /// don't interleave.
    /// </summary>
    [Collection("store")]
    public class ValueDerivedTests
    {
        [Fact]
        public void SavedTextAndDateValuesReadBackThroughTheirRecords()
        {
            var uow = TestStore.Connect();
            Assert.Equal(7m, glblSaveValueDerived(TextCollectionSID, "blue", uow, 7));
            var when = new DateTime(2026, 3, 4, 5, 6, 0);
            Assert.Equal(8m, glblSaveValueDerived(DateTimeSID, when, uow, 8));
            // Commit so the saved records are visible to the reads below.
            uow.CommitChanges();

            Assert.Equal("blue", glblValueDerived(TextCollectionSID, 7m, uow, true));
            Assert.Equal(when.ToShortDateString(), glblValueDerived(DateSID, 8m, uow, true));
            // Date and time types read the same record 8, each rendering only its own part.
            Assert.Equal(when.ToShortTimeString(), glblValueDerived(TimeSID, 8m, uow, true));

            Assert.Equal(7m, glblSaveValueDerived(RangedSID, "green", uow, 7));
            uow.CommitChanges();
            Assert.Equal("green", glblValueDerived(RangedSID, 7m, uow, true));
            // Nothing was saved under 9, so the display falls back to empty text.
            Assert.Equal(string.Empty, glblValueDerived(DateSID, 9m, uow, true));
        }

        [Fact]
        public void YesNoCodesAndNumbersConvertBothWays()
        {
            var uow = TestStore.Connect();
            Assert.Equal(1m, glblSaveValueDerived(YesNoSID, "Yes", uow, 0));
            // Matching is case-sensitive: lowercase "yes" stores 0.
            Assert.Equal(0m, glblSaveValueDerived(YesNoSID, "yes", uow, 0));
            Assert.Equal(1m, glblSaveValueDerived(YesNoSID, "1.0", uow, 0));
            Assert.Null(glblSaveValueDerived(NumericDecimalSID, "", uow, 0));
            Assert.Equal("Yes", glblValueDerived(YesNoSID, 1m, uow, true));
            Assert.Equal(string.Empty, glblValueDerived(YesNoSID, null, uow, true));
            // Null displays as empty text but reads back raw as null.
            Assert.Null(glblValueDerived(YesNoSID, null, uow, false));
            Assert.Equal("Receiving", glblValueDerived(SysCodeCollectionSID, 1001m, uow, true));
            Assert.Equal(1001m, glblValueDerived(SysCodeCollectionSID, 1001m, uow, false));
            Assert.Null(glblSaveValueDerived(SysCodeCollectionSID, null, uow, 0));
            Assert.Equal("N/A", glblValueDerived(null, 1m, uow, true));
        }
    }
}
