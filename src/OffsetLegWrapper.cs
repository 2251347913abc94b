/*
 * Holds a pair of legs together with a side flag, two station values and an extra offset width;
 * each one is a property that stores and returns its value unchanged, with no logic linking them.
 */
namespace DraviLix
{
    public class OffsetLegWrapper
    {
        private bool m_bIsLeft;
        /// <summary>
        /// Nothing here keeps this at or after Station, so callers must keep the order themselves.
        /// </summary>
        private double m_dEndingStation;
        private double m_dStation;
        /// <summary>
        /// Stored as given, with no sign or range check, so a negative width passes through
        /// unchanged.
        /// </summary>
        private double m_dAdditionalOffsetWidth;
        private Eps_Leg m_OffsetLeg;        //偏移的Leg
        private Eps_Leg m_OriginalLeg;      //原始的道路Leg

        /// <summary>
        /// Starts with IsLeft false, every number at zero and both legs null, so readers of
        /// OffsetLeg or OriginalLeg must handle null until a caller assigns them.
        /// </summary>
        public OffsetLegWrapper()
        {
            m_bIsLeft = false;
            m_dStation = 0;
            m_dEndingStation = 0;
            m_dAdditionalOffsetWidth = 0;
            m_OffsetLeg = null;
            m_OriginalLeg = null;
        }
        public bool IsLeft
        {
            get
            {
                return m_bIsLeft;
            }
            set
            {
                m_bIsLeft = value;
            }
        }

        public double EndingStation
        {
            get
            {
                return m_dEndingStation;
            }
            set
            {
                m_dEndingStation = value;
            }
        }

        public double Station
        {
            get
            {
                return m_dStation;
            }
            set
            {
                m_dStation = value;
            }
        }

        public double AdditionalOffsetWidth
        {
            get
            {
                return m_dAdditionalOffsetWidth;
            }
            set
            {
                m_dAdditionalOffsetWidth = value;
            }
        }

        public Eps_Leg OffsetLeg
        {
            get
            {
                return m_OffsetLeg;
            }
            set
            {
                m_OffsetLeg = value;
            }
        }

        public Eps_Leg OriginalLeg
        {
            get
            {
                return m_OriginalLeg;
            }
            set
            {
                m_OriginalLeg = value;
            }
        }

    }
}
