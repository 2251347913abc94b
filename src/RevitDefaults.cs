/*
 * Default sizes and slopes for sidewalk, curb, gutter, street, retaining, parking and soft-terrain
 * constraints, held as compile-time constants in a sealed class. Names ending in _ENG are lengths
 * in feet, and inch defaults are written as inches over 12. Slopes are plain rise-over-run ratios,
 * so 0.02 means 1:50.
 */
namespace DraviLix
{
   /// <summary>
   /// This object houses all the Revit defaults for the EPC plugins.
   /// </summary>
   public sealed class RevitDefaults
   {
      #region Revit 2011/2012 Constants

      // Revit 2011/2012
      // Realtime Engineering constraint defaults:
      // Sidewalk Constraints
      public const double SIDEWALK_CUT_FILL_SLOPE = 0.01;            // (1:100)     
      /// <summary>
      /// Dividing the inch count by 12 stores the value in feet: 48.0 / 12.0 gives 4.0, and 3.0 /
      /// 12.0 below gives 0.25.
      /// </summary>
      public const double SIDEWALK_WIDTH_ENG = 48.0 / 12.0;          // 4.0'        
      public const double SIDEWALK_DEPTH_ENG = 3.0 / 12.0;           // 0 - 3"      
      public const double SIDEWALK_BASE_ENG = 2.0 / 12.0;            // 0 - 2"      
      /// <summary>
      /// A zero subbase, so this evaluates to 0.0 feet.
      /// </summary>
      public const double SIDEWALK_SUBBASE_ENG = 0.0 / 12.0;         // 0 - 0"      
      // Curb Constraints
      public const double CURB_HEIGHT_ENG = 6.0 / 12.0;         // 0 - 6"      
      public const double CURB_WIDTH_ENG = 5.0 / 12.0;          // 0 - 5"      
      public const double CURB_OFFSET_ENG = 1.0 / 12.0;         // 0 - 1"      
      public const double CURB_BASE_ENG = 2.0 / 12.0;           // 0 - 2"      
      public const double CURB_SUBBASE_ENG = 12.0 / 12.0;       // 0 - 12"     
      // Gutter Constraints
      public const double GUTTER_SLOPE = 0.03;              // (3:100)     
      /// <summary>
      /// Gutter sizes are whole feet given directly rather than inches over 12.
      /// </summary>
      public const double GUTTER_HEIGHT_ENG = 1;            // 0 -  1'     
      public const double GUTTER_WIDTH_ENG = 2;             // 0 -  2'     
      // Street Constraints
      public const int STREET_LANES = 2;               // 2           
      public const double STREET_SLOPE = 0.02;              // (1:50)      
      /// <summary>
      /// 0.333 is a rounded third, so a 1:3 slope built from it is slightly flatter than 1/3.
      /// </summary>
      public const double STREET_CUT_FILL_SLOPE = 0.333;     // (1 : 3)     
      /// <summary>
      /// Lane width and boulevard are already in feet, so 7.5 below means seven and a half feet.
      /// </summary>
      public const double STREET_LANE_WIDTH_ENG = 15.0;     // 0 - 15'     
      public const double STREET_BOULEVARD_ENG = 7.5;	    // 0 - 7.5'    
      public const double STREET_PAVEMENT_ENG = 6.0 / 12.0;      // 0 -  6"     
      public const double STREET_BASE_ENG = 8.0 / 12.0;          // 0 -  8"     
      public const double STREET_SUBBASE_ENG = 12.0 / 12.0;      // 0 - 12"     
      // Retaining Constraints
      public const double RETAINING_CUT_FILL_SLOPE = 0.01;           // (1 : 100)
      public const double RETAINING_WIDTH_ENG = 8.0 / 12.0;          // 0 -  8"       
      /// <summary>
      /// Retaining height is given in whole feet, unlike the inch-based retaining values around it.
      /// </summary>
      public const double RETAINING_HEIGHT_ENG = 10;			    // 0 -  10'
      public const double RETAINING_BASE_ENG = 8.0 / 12.0;           // 0 -  8"
      public const double RETAINING_SUBBASE_ENG = 12.0 / 12.0;       // 0 - 12"
      // Parking Constraints
      public const double PARKING_DEPTH_ENG = 6.0 / 12.0;           // 0 -  6"      
      public const double PARKING_BASE_ENG = 8.0 / 12.0;            // 0 -  8"      
      public const double PARKING_SUBBASE_ENG = 12.0 / 12.0;        // 0 - 12"
      // Soft Terrain
      public const double SOFTTERRAIN_CUT_FILL_SLOPE = 1;       // (1 : 1)
      /// <summary>
      /// Soft-terrain width is 4 feet, and its slope of 1 above means rise equals run.
      /// </summary>
      public const double SOFTTERRAIN_WIDTH_ENG = 4.0;		  // 0 -  4'
      #endregion
   }// public class RevitDefaults
} // namespace
