/*
 * Holds the parking layout options that placement code reads: family types for accessible stalls,
 * islands and bumpers, stall, stripe, bumper, island and aisle dimensions, area row values, on/off
 * choices, and requested versus current stall counts. The class only stores values and computes
 * nothing; every property reads or writes its own backing field. The constructor sets all 35
 * fields to null, zero or false, so a new instance has no family types and zero sizes until a
 * caller fills them in. StallCount and ADAStallCount are the only setters that change what they
 * are given, clamping negatives to zero. PlacementSettings.Parking creates one of these on first
 * read and keeps it.
 */
namespace DraviLix
{
    public class ParkingPlacementSettings
    {
        /// <summary>
        /// Family types are held by reference only: nothing in this class checks them for null or
        /// activates them, so an unassigned symbol stays null until a caller sets it.
        /// </summary>
        private Autodesk.Revit.DB.FamilySymbol m_ADAStallSymbol;
        private Autodesk.Revit.DB.FamilySymbol m_IslandSymbol;
        private Autodesk.Revit.DB.FamilySymbol m_BumperSymbol;
        /// <summary>
        /// Dimension fields are stored exactly as assigned because no setter checks sign or range.
        /// The constructor gives every one of them zero, so zero is also what a caller reads for
        /// any size it never set.
        /// </summary>
        private double m_dStallAdjustWidth;
        private double m_dADAStallWidth;
        private double m_dADAStallAdjustWidth;
        private double m_dBumperHeight;
        private double m_dBumperWidth;
        private double m_dBumperOffset;
        private double m_dBumperSetback;
        private double m_dIslandHeight;
        private double m_dIslandWidth;
        private double m_dStallLength;
        private double m_dStripeLength;
        private double m_dAdjustAisleWidth;
        private double m_dADAStallAisleAdjustWidth;
        private double m_dADAStallAdjustWidthNoAisleWidth;
        private double m_dAreaDistanceBetweenCenterlines;
        private double m_dAreaAisleWidth;
        /// <summary>
        /// Each flag starts false, so every optional behaviour these flags select is off until a
        /// caller turns it on.
        /// </summary>
        private bool m_bPlaceIsland;
        private bool m_bPlaceBumper;
        private bool m_bSidesOnIsland;
        private bool m_bCenterIsland;
        private bool m_bOptimizeParking;
        private bool m_bAreaBiDirectionalAisles;
        private bool m_bGetAisleWidthAdjustment;
        private bool m_bPromptForDirection;
        private bool m_bMiddleStallPlacement;
        private bool m_bADAStallSharedAccessibleAisle;
        /// <summary>
        /// Requested counts (StallCount, ADAStallCount) and current counts are separate fields.
        /// Only the requested ones pass through a clamping setter, so current counts keep whatever
        /// value they are given, negative values included.
        /// </summary>
        private int m_nCurrentStallCount;
        private int m_nStallCount;
        private int m_nCurrentADAStallCount;
        private int m_nADAStallCount;
        /// <summary>
        /// The area row values are plain ints with no range check, and the constructor starts both
        /// at zero.
        /// </summary>
        private int m_nAreaRowCount;
        private int m_nAreaRowSpacingOptions;

        /// <summary>
        /// Every field is assigned here, and each value equals the C# default for its type, so
        /// removing a line would not change the starting state.
        /// </summary>
        public ParkingPlacementSettings()
        {
            this.m_ADAStallSymbol = null;
            this.m_IslandSymbol = null;
            this.m_BumperSymbol = null;
            this.m_dADAStallWidth = 0;
            this.m_dBumperHeight = 0;
            this.m_dBumperWidth = 0;
            this.m_dBumperOffset = 0;
            this.m_dBumperSetback = 0;
            this.m_dIslandHeight = 0;
            this.m_dIslandWidth = 0;
            this.m_dStallLength = 0;
            this.m_dAreaDistanceBetweenCenterlines = 0;
            this.m_dAreaAisleWidth = 0;
            this.m_bPlaceIsland = false;
            this.m_bPlaceBumper = false;
            this.m_bOptimizeParking = false;
            this.m_bAreaBiDirectionalAisles = false;
            this.m_bPromptForDirection = false;
            this.m_bADAStallSharedAccessibleAisle = false;
            this.m_nStallCount = 0;
            this.m_nADAStallCount = 0;
            this.m_nAreaRowCount = 0;
            this.m_nAreaRowSpacingOptions = 0;
            this.m_bMiddleStallPlacement = false;
            this.m_bSidesOnIsland = false;
            this.m_bCenterIsland = false;
            this.m_bGetAisleWidthAdjustment = false;
            this.m_dStripeLength = 0;
            this.m_dADAStallAdjustWidth = 0;
            this.m_dADAStallAisleAdjustWidth = 0;
            this.m_dStallAdjustWidth = 0;
            this.m_nCurrentStallCount = 0;
            this.m_nCurrentADAStallCount = 0;
            this.m_dAdjustAisleWidth = 0;
            this.m_dADAStallAdjustWidthNoAisleWidth = 0;
        }

        /// <summary>
        /// Assigning null clears the type, and the getter hands back the same stored reference, so
        /// a caller reading it must handle null.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol ADAStallSymbol
        {
            get { return m_ADAStallSymbol; }
            set { this.m_ADAStallSymbol = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol IslandSymbol
        {
            get { return m_IslandSymbol; }
            set { this.m_IslandSymbol = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol BumperSymbol
        {
            get { return this.m_BumperSymbol; }
            set { this.m_BumperSymbol = value; }
        }

        public double ADAStallWidth
        {
            get { return this.m_dADAStallWidth; }
            set { this.m_dADAStallWidth = value; }
        }

        public double BumperHeight
        {
            get { return this.m_dBumperHeight; }
            set { this.m_dBumperHeight = value; }
        }

        public double BumperWidth
        {
            get { return this.m_dBumperWidth; }
            set { this.m_dBumperWidth = value; }
        }

        public double BumperOffset
        {
            get { return this.m_dBumperOffset; }
            set { this.m_dBumperOffset = value; }
        }

        public double BumperSetback
        {
            get { return this.m_dBumperSetback; }
            set { this.m_dBumperSetback = value; }
        }

        public double IslandHeight
        {
            get { return this.m_dIslandHeight; }
            set { this.m_dIslandHeight = value; }
        }

        public double IslandWidth
        {
            get { return this.m_dIslandWidth; }
            set { this.m_dIslandWidth = value; }
        }

        public double StallLength
        {
            get { return this.m_dStallLength; }
            set { this.m_dStallLength = value; }
        }

        public double AreaDistanceBetweenCenterlines
        {
            get { return this.m_dAreaDistanceBetweenCenterlines; }
            set { this.m_dAreaDistanceBetweenCenterlines = value; }
        }

        public double AreaAisleWidth
        {
            get { return this.m_dAreaAisleWidth; }
            set { this.m_dAreaAisleWidth = value; }
        }

        public bool PlaceIsland
        {
            get { return this.m_bPlaceIsland; }
            set { this.m_bPlaceIsland = value; }
        }

        public bool PlaceBumper
        {
            get { return this.m_bPlaceBumper; }
            set { this.m_bPlaceBumper = value; }
        }

        public bool OptimizeParking
        {
            get { return this.m_bOptimizeParking; }
            set { this.m_bOptimizeParking = value; }
        }

        public bool AreaBiDirectionalAisles
        {
            get { return this.m_bAreaBiDirectionalAisles; }
            set { this.m_bAreaBiDirectionalAisles = value; }
        }

        public bool PromptForDirection
        {
            get { return this.m_bPromptForDirection; }
            set { this.m_bPromptForDirection = value; }
        }

        public bool ADAStallSharedAccessibleAisle
        {
            get { return this.m_bADAStallSharedAccessibleAisle; }
            set { this.m_bADAStallSharedAccessibleAisle = value; }
        }

        /// <summary>
        /// Negative input is clamped. Setting -3 stores 0, and a later read returns 0, not -3;
        /// setting 12 stores 12. Zero is accepted as is, so through this setter the count can be
        /// zero but never negative.
        /// </summary>
        public int StallCount
        {
            get { return this.m_nStallCount; }
            set
            {
                if (value < 0)
                {
                    this.m_nStallCount = 0;
                }
                else
                {
                    this.m_nStallCount = value;
                }
            }
        }

        /// <summary>
        /// This is the same clamp as StallCount, applied to accessible stalls: assigning -1 stores
        /// 0, and any value of zero or more is stored unchanged.
        /// </summary>
        public int ADAStallCount
        {
            get { return this.m_nADAStallCount; }
            set
            {
                if (value < 0)
                {
                    this.m_nADAStallCount = 0;
                }
                else
                {
                    this.m_nADAStallCount = value;
                }
            }
        }

        /// <summary>
        /// Unlike the stall counts, this setter has no clamp, so a negative row count is stored and
        /// returned as given.
        /// </summary>
        public int AreaRowCount
        {
            get { return this.m_nAreaRowCount; }
            set { this.m_nAreaRowCount = value; }
        }

        /// <summary>
        /// The int is stored as given; this class attaches no meaning or range to its values.
        /// </summary>
        public int AreaRowSpacingOptions
        {
            get { return this.m_nAreaRowSpacingOptions; }
            set { m_nAreaRowSpacingOptions = value; }
        }

        public bool MiddleStallPlacement
        {
            get { return this.m_bMiddleStallPlacement; }
            set { this.m_bMiddleStallPlacement = value; }
        }

        public bool SidesOnIsland
        {
            get { return this.m_bSidesOnIsland; }
            set { this.m_bSidesOnIsland = value; }
        }

        public bool CenterIsland
        {
            get { return this.m_bCenterIsland; }
            set { this.m_bCenterIsland = value; }
        }

        public bool GetAisleWidthAdjustment
        {
            get { return this.m_bGetAisleWidthAdjustment; }
            set { this.m_bGetAisleWidthAdjustment = value; }
        }

        public double StallAdjustWidth
        {
            get { return this.m_dStallAdjustWidth; }
            set { this.m_dStallAdjustWidth = value; }
        }

        public double ADAStallAdjustWidth
        {
            get { return this.m_dADAStallAdjustWidth; }
            set { this.m_dADAStallAdjustWidth = value; }
        }

        public double StripeLength
        {
            get { return this.m_dStripeLength; }
            set { this.m_dStripeLength = value; }
        }

        /// <summary>
        /// This count is kept apart from StallCount, so writing one never changes the other. Its
        /// setter has no clamp and accepts negative values.
        /// </summary>
        public int CurrentStallCount
        {
            get { return this.m_nCurrentStallCount; }
            set { this.m_nCurrentStallCount = value; }
        }

        public int CurrentADAStallCount
        {
            get { return this.m_nCurrentADAStallCount; }
            set { this.m_nCurrentADAStallCount = value; }
        }

        /// <summary>
        /// Like the other doubles, the adjustment widths are plain storage: they start at zero, and
        /// a negative value is kept as given.
        /// </summary>
        public double AdjustAisleWidth
        {
            get { return this.m_dAdjustAisleWidth; }
            set { this.m_dAdjustAisleWidth = value; }
        }

        public double ADAStallAisleAdjustWidth
        {
            get { return this.m_dADAStallAisleAdjustWidth; }
            set { this.m_dADAStallAisleAdjustWidth = value; }
        }
        /// <summary>
        /// This value is stored separately from ADAStallAdjustWidth and ADAStallAisleAdjustWidth,
        /// and setting one of the three never updates the others.
        /// </summary>
        public double ADAStallAdjustWidthNoAisleWidth
        {
            get { return this.m_dADAStallAdjustWidthNoAisleWidth; }
            set { this.m_dADAStallAdjustWidthNoAisleWidth = value; }
        }
    }
}
