/*
 * Holds one evaluation criterion: an operator string, a decimal value and a defect label, all set
 * by the constructor and replaceable through the three properties.
 */
namespace TordaVo.CriteriaProcessing
{
    public class CriteriaEvaluationItem
    {
        private string mOperator;
        private decimal mValue;
        private int mId;
        private string mDefect;

        /// <summary>
        /// Arguments are stored as given, with no check for null or empty strings.
        /// </summary>
        public CriteriaEvaluationItem(int id, string operation, decimal value, string Defect) {
            mId = id;
            mOperator = operation;
            mValue = value;
            mDefect = Defect;
        }

        public string Operation {
            get { return mOperator; }
            set { mOperator = value; }
        }

        public decimal Value {
            get { return mValue; }
            set { mValue = value; }
        }

        public string Defect {
            get { return mDefect; }
            set { mDefect = value; }
        }
    }
}
