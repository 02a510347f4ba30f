/*
 * Empty base class of MIFraming; it holds no state and adds no behaviour.
 */
namespace TALRANIA.ProtocolFraming.MIFrame
{
    public class MICommonFraming
    {

        #region Constructor

        public MICommonFraming()
        {

        }
        #endregion //Constructor

        #region Methods

        #endregion

        #region Properties

        #endregion //Properties
    }
}
